/*
 * Mirrors local changes to a LUNAR's evacuation, par-check and team onto the service bus as
 * high-priority commands, and applies incoming Location messages to the matching observed device.
 * The base class reports property changes, and the overrides route them by comparing names.
 * Changes marked as coming from deserialization are skipped, so state that arrived from the bus is
 * not sent back out. Team changes are handled on the changing event, while both the old and new
 * team ids are still available to look up names from Telemetry.Teams.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Telemetry.Observer.BaseStationObserver
{
    public class NetworkingRemoteLunarObserver : ConnectedDeviceBaseStationObserverBase<ILunar>
    {
        /// <summary>
        /// Property names are cached once through nameof, so the routing compares against strings
        /// that stay in step with renames of ILunar members.
        /// </summary>
        private readonly string EvacuationPropertyName;
        private readonly string ParCheckPropertyName;
        private readonly string TeamIdPropertyName;

        public NetworkingRemoteLunarObserver()
        {
            EvacuationPropertyName = nameof(ILunar.Evacuation);
            ParCheckPropertyName = nameof(ILunar.ParCheck);
            TeamIdPropertyName = nameof(ILunar.TeamId);
        }

        protected override void Dispose(bool disposing)
        {
            if (ServiceBus != null)
            {
                ServiceBus.Dispose();
                ServiceBus = null;
            }
            base.Dispose(disposing);
        }

        protected override void SubscribeServiceBus()
        {
            base.SubscribeServiceBus();
            // Location handling is added on top of whatever the base class subscribes, which is
            // why the base call comes first.
            ServiceBus.Subscribe<Location>(HandleLocation);
        }

        protected override void OnPropertyChanging(ILunar sender, PropertyChangingEventArgs e)
        {
            // The team is the only property handled before it changes.
            if (e.PropertyName.Equals(TeamIdPropertyName)) OnTeamIdChanging(sender, e);
        }

        protected override void OnPropertyChanged(ILunar sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(EvacuationPropertyName))
                OnEvacuationChanged(sender, e);
            else if (e.PropertyName.Equals(ParCheckPropertyName)) OnParCheckChanged(sender, e);
        }

        private void OnEvacuationChanged(ILunar lunar, PropertyChangedEventArgs e)
        {
            if (!IsActive) return;

            // The send is suppressed only when the args carry a data source; plain
            // PropertyChangedEventArgs still send a command.
            if (e is PropertyChangedWithDataSourceEventArgs<TelemetryStateLunarEvacuation> args &&
                args.DataSource == TelemetryDataSource.ByDeserialization)
                return;

            var message = CreateEvacMessage(lunar);
            if (message != null) SendCommand(message);
        }

        private void OnParCheckChanged(ILunar lunar, PropertyChangedEventArgs e)
        {
            if (!IsActive) return;

            if (e is PropertyChangedWithDataSourceEventArgs<TelemetryStateLunarParCheck> args &&
                args.DataSource == TelemetryDataSource.ByDeserialization)
                return;

            var message = CreateParCheckMessage(lunar);
            if (message != null) SendCommand(message);
        }

        private void OnTeamIdChanging(ILunar lunar, PropertyChangingEventArgs e)
        {
            // Unlike evacuation and par check, plain args without a data source are ignored here,
            // because the old and new values are only available on the typed args.
            if (e is not PropertyChangingWithDataSourceEventArgs<Guid?> args ||
                args.DataSource == TelemetryDataSource.ByDeserialization) return;
            // The teams are copied to a list once, so both lookups below use the same snapshot.
            var teams = Telemetry.Teams.ToSyncEnumerable().ToList();

            // A null id, or an id with no matching team, gives a null team, so both the id and the
            // name in the event become null.
            var oldTeam = args.OldValue is { }
                ? teams.FirstOrDefault(team => team.Id == args.OldValue.Value)
                : null;
            var newTeam = args.NewValue is { }
                ? teams.FirstOrDefault(team => team.Id == args.NewValue.Value)
                : null;

            var message = CommandLunarChange.Of(lunar);
            message.events.Add(CommandLunarChangeEvent.AsTeamChanged(oldTeam?.Id, oldTeam?.Name, newTeam?.Id,
                newTeam?.Name));

            SendCommand(message);
        }

        private void HandleLocation(IMessageArgs args, Location message)
        {
            // A device matches when the serial string in the message ends with the hex form of its
            // serial number; if several devices match, the first one wins.
            var lunar = ObservedObjects.FirstOrDefault(item =>
                message.DeviceSerialNumber.EndsWith(item.SerialNumber.ToHex()));
            if (lunar is null) return;
            Logger.Trace(FormatLogText(lunar, $"received location message for LUNAR {message.DeviceSerialNumber}"));

            // The first message creates and attaches a Location; later messages update that same
            // instance in place.
            if (lunar.Location is null)
            {
                var location = new Devices.Location(lunar.SerialNumber);
                location.FromProtoBuf(message);
                lunar.Location = location;
            }
            else
            {
                lunar.Location.FromProtoBuf(message);
            }
        }

        private string FormatLogText(ILunar lunar, string text)
        {
            return $"Lunar [{lunar}]: {text}";
        }

        private object CreateEvacMessage(ILunar lunar)
        {
            // Evacuation states other than the three listed return null, and the caller then sends
            // nothing.
            switch (lunar.Evacuation)
            {
                case TelemetryStateLunarEvacuation.LUNAR_NONE:
                    Logger.Debug(FormatLogText(lunar, "sending message evacuation reset"));
                    return new CommandLunarResetEvacuation { serialnumber = lunar.SerialNumber };
                case TelemetryStateLunarEvacuation.LUNAR_REQUESTED:
                    Logger.Debug(FormatLogText(lunar, "sending message evacuation request"));
                    return new CommandLunarEvacuate { serialnumber = lunar.SerialNumber };
                case TelemetryStateLunarEvacuation.LUNAR_CONFIRMED:
                    Logger.Debug(FormatLogText(lunar, "sending message evacuation confirmed"));
                    return new CommandLunarConfirmEvacuation { serialnumber = lunar.SerialNumber };
                default:
                    return null;
            }
        }

        private object CreateParCheckMessage(ILunar lunar)
        {
            // Only the requested and cleared states produce a message; any other par-check state
            // returns null.
            switch (lunar.ParCheck)
            {
                case TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_REQUESTED:
                    Logger.Debug(FormatLogText(lunar, "sending message par check request"));
                    return new CommandLunarRequestParCheck { serialnumber = lunar.SerialNumber };
                case TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_CLEARED:
                    Logger.Debug(FormatLogText(lunar, "sending message par check cleared"));
                    return new CommandLunarClearParCheck { serialnumber = lunar.SerialNumber };
                default:
                    return null;
            }
        }

        private void SendCommand(object command)
        {
            // Every LUNAR command from this observer goes out with High priority.
            ServiceBus.Send(command, Priority.High);
        }
    }
}

/*
 * Turns local changes to ICM properties into service bus commands. OnPropertyChanged dispatches on
 * the property name to one handler per property, and every handler does nothing while IsActive is
 * false. Evacuation and PAR check changes marked as coming from deserialization are not sent.
 * Those commands are also suppressed for ICMs whose base station is an ILunar, and when sent they
 * go out with high priority. ProcessIcm limits base processing to ICMs that have lost link or are
 * scout companions with a manually attached cylinder.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Elronex.AlphaService.Messages.Helper;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.ServiceBus;
using NLog;
using IBackgroundTimer = Elronex.Library.Threading.IBackgroundTimer;

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    public class NetworkingRemoteIcmObserver : ConnectedDeviceIcmObserver
    {
        public NetworkingRemoteIcmObserver(IBackgroundTimer backgroundTimer)
            : base(backgroundTimer)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The null check together with resetting the property makes a repeated Dispose skip
            // the bus. The bus is released before base.Dispose runs.
            if (ServiceBus != null)
            {
                ServiceBus.Dispose();
                ServiceBus = null;
            }
            base.Dispose(disposing);
        }

        protected override void OnPropertyChanged(IIcm sender, PropertyChangedEventArgs e)
        {
            // Property names not listed here are ignored. The strings must match exactly the names
            // raised in the change events.
            switch (e.PropertyName)
            {
                case "Evacuation":
                    OnEvacuationChanged(sender, e);
                    break;
                case "ParCheck":
                    OnParCheckChanged(sender, e);
                    break;
                case "FirefighterName":
                    OnFirefighterNameChanged(sender);
                    break;
                // StartedAt matters only for virtual ICMs, and StartBreathingRecognizedAt only for
                // scout companions with a manually attached cylinder. Both routes lead to the same
                // handler, which reads the matching timestamp.
                case "StartedAt":
                    if (sender is IVirtualIcm)
                    {
                        OnStartedManualPressureCalculation(sender);
                    }
                    break;
                case "StartBreathingRecognizedAt":
                    if (sender is IAlphaScout && ((IAlphaScout)sender).IsCompanionWithManuallyAttachedCylinder)
                    {
                        OnStartedManualPressureCalculation(sender);
                    }
                    break;
                case "IncidentState":
                    OnIncidentStateChanged(sender);
                    break;
                case "HasEscape":
                    // Each Has* value is a nullable DateTime and is passed on as the time the
                    // addable device changed.
                    OnAdditionalDeviceChanged(sender, IcmAddableDevices.Escape, sender.HasEscape);
                    break;
                case "HasPortable":
                    OnAdditionalDeviceChanged(sender, IcmAddableDevices.Portable, sender.HasPortable);
                    break;
                case "HasSecondman":
                    OnAdditionalDeviceChanged(sender, IcmAddableDevices.Secondman, sender.HasSecondman);
                    break;
                case "HasTic":
                    OnAdditionalDeviceChanged(sender, IcmAddableDevices.Tic, sender.HasTic);
                    break;
            }
        }

        protected override void ProcessIcm(IIcm icm)
        {
            try
            {
                // Only ICMs with a lost link or scout companions with a manually attached cylinder
                // reach the base processing. Other ICMs are skipped, and exceptions from the base
                // call do not leave this method.
                if (icm.HasLostLink || (icm is IAlphaScout && ((IAlphaScout)icm).IsCompanionWithManuallyAttachedCylinder))
                {
                    base.ProcessIcm(icm);
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnIncidentStateChanged(IIcm icm)
        {
            if (!IsActive)
            {
                return;
            }
            IAlphaScout alphaScout = icm as IAlphaScout;
            // The extra check covers only companion scouts whose physical device reports an
            // incident state. For them the combined condition returns exactly when the state is
            // OnWayBack, so that state is never sent. All other ICMs and states fall through to
            // the send.
            if (alphaScout != null && alphaScout.IsCompanionWithManuallyAttachedCylinder && alphaScout.IncidentStatePhysicalDevice.HasValue)
            {
                Logger.Info(FormatLogText(icm, "OnIncidentStateChanged - incident state: {0}", icm.IncidentState));
                if (icm.IncidentState != IcmIncidentState.OnLocation && icm.IncidentState == IcmIncidentState.OnWayBack)
                {
                    return;
                }
            }
            Logger.Debug(FormatLogText(icm, "sending message incident state change [new state: {0}]", icm.IncidentState));
            ServiceBus.Send(new CommandIcmChangeIncidentState
            {
                id = icm.Id.ToByteArray(),
                IncidentState = icm.IncidentState
            });
        }

        private void OnAdditionalDeviceChanged(IIcm icm, IcmAddableDevices device, DateTime? when)
        {
            if (!IsActive)
            {
                return;
            }
            // The cast to AddableDevice maps by underlying numeric value. A null time converts
            // through ToProtoBuf as null.
            ServiceBus.Send(new CommandIcmChangeAddableDeviceState
            {
                id = icm.Id.ToByteArray(),
                addable_device = (AddableDevice)device,
                when = when.ToProtoBuf()
            });
        }

        private void OnFirefighterNameChanged(IIcm icm)
        {
            if (!IsActive)
            {
                return;
            }
            Logger.Debug(FormatLogText(icm, "sending message firefightername change [new name: {0}]", icm.FirefighterName));
            ServiceBus.Send(new CommandIcmRename
            {
                id = icm.Id.ToByteArray(),
                name = icm.FirefighterName
            });
        }

        private void OnEvacuationChanged(IIcm icm, PropertyChangedEventArgs e)
        {
            if (!IsActive)
            {
                return;
            }
            PropertyChangedWithDataSourceEventArgs<TelemetryStateIcmEvacuation> propertyChangedWithDataSourceEventArgs = e as PropertyChangedWithDataSourceEventArgs<TelemetryStateIcmEvacuation>;
            // A change that came from deserialization is not echoed back out as a command. Args of
            // any other type, or with another data source, continue.
            if (propertyChangedWithDataSourceEventArgs != null && propertyChangedWithDataSourceEventArgs.DataSource == TelemetryDataSource.ByDeserialization)
            {
                return;
            }
            // Searches all nodes for the one whose base stations contain this ICM, then finds the
            // station within that node. If no node holds the ICM, both are null and the command
            // goes out with a null ParentNode.
            ITelemetryNode nodeOfIcm = Telemetry.Nodes.FirstOrDefault((ITelemetryNode n) => n.BaseStations.SelectMany((IBaseStation b) => b.Icms).Contains(icm));
            IBaseStation baseStation = nodeOfIcm?.BaseStations.FirstOrDefault((IBaseStation bs) => bs.Icms.Contains(icm));
            if (baseStation != null && baseStation is ILunar)
            {
                Logger.Trace($"Evacuation command to ICM ({icm.Id}) behind LUNAR ({baseStation.Id}) not allowed -> skip sending command");
                return;
            }
            // Returns null for evacuation values outside the handled cases, in which case nothing
            // is sent.
            object message = CreateEvacMessage(nodeOfIcm, icm);
            if (message != null)
            {
                ServiceBus.Send(message, Priority.High);
            }
        }

        private void OnParCheckChanged(IIcm icm, PropertyChangedEventArgs e)
        {
            if (!IsActive)
            {
                return;
            }
            PropertyChangedWithDataSourceEventArgs<TelemetryStateIcmParCheck> propertyChangedWithDataSourceEventArgs = e as PropertyChangedWithDataSourceEventArgs<TelemetryStateIcmParCheck>;
            // The same deserialization filter as for evacuation, applied to the PAR check type.
            if (propertyChangedWithDataSourceEventArgs != null && propertyChangedWithDataSourceEventArgs.DataSource == TelemetryDataSource.ByDeserialization)
            {
                return;
            }
            ITelemetryNode nodeOfIcm = Telemetry.Nodes.FirstOrDefault((ITelemetryNode n) => n.BaseStations.SelectMany((IBaseStation b) => b.Icms).Contains(icm));
            IBaseStation baseStation = nodeOfIcm?.BaseStations.FirstOrDefault((IBaseStation bs) => bs.Icms.Contains(icm));
            if (baseStation != null && baseStation is ILunar)
            {
                Logger.Trace($"PAR check command to ICM ({icm.Id}) behind LUNAR ({baseStation.Id}) not allowed -> skip sending command");
                return;
            }
            object message = CreateParCheckMessage(nodeOfIcm, icm);
            if (message != null)
            {
                ServiceBus.Send(message, Priority.High);
            }
        }

        private void OnStartedManualPressureCalculation(IIcm icm)
        {
            if (!IsActive)
            {
                return;
            }
            IAlphaScout alphaScout = icm as IAlphaScout;
            // Non-scout ICMs use StartedAt and companion scouts use StartBreathingRecognizedAt.
            // Scouts that are not companions stop here.
            if (alphaScout != null && !alphaScout.IsCompanionWithManuallyAttachedCylinder)
            {
                return;
            }
            DateTime? dateTime = ((alphaScout == null) ? icm.StartedAt : icm.StartBreathingRecognizedAt);
            Logger.Debug(FormatLogText(icm, "using {0} property for ", dateTime));
            // A timestamp that is present starts the calculation from that time. A cleared (null)
            // timestamp sends the stop command instead. For example, setting StartedAt to null on
            // a virtual ICM sends CommandIcmStopManualPressureCalculation.
            if (dateTime.HasValue)
            {
                Logger.Debug(FormatLogText(icm, "sending message manual pressure calculation started at {0}", dateTime));
                ServiceBus.Send(new CommandIcmStartManualPressureCalculation
                {
                    id = icm.Id.ToByteArray(),
                    started_at = dateTime.Value.ToProtoBuf()
                });
            }
            else
            {
                Logger.Debug(FormatLogText(icm, "sending message manual pressure calculation stopped"));
                ServiceBus.Send(new CommandIcmStopManualPressureCalculation
                {
                    id = icm.Id.ToByteArray()
                });
            }
        }

        private object CreateEvacMessage(ITelemetryNode nodeOfIcm, IIcm icm)
        {
            // Stays null when the ICM was not found under any node.
            Guid? parentNode = nodeOfIcm?.Id;
            switch (icm.Evacuation)
            {
                case TelemetryStateIcmEvacuation.NONE:
                    Logger.Debug(FormatLogText(icm, "sending message evacuation reset"));
                    return new CommandIcmResetEvacuation
                    {
                        id = icm.Id.ToByteArray(),
                        ParentNode = parentNode
                    };
                case TelemetryStateIcmEvacuation.REQUESTED:
                    Logger.Debug(FormatLogText(icm, "sending message evacuation request"));
                    return new CommandIcmEvacuate
                    {
                        id = icm.Id.ToByteArray(),
                        ParentNode = parentNode
                    };
                case TelemetryStateIcmEvacuation.CONFIRMED:
                    Logger.Debug(FormatLogText(icm, "sending message evacuation confirmed"));
                    return new CommandIcmConfirmEvacuation
                    {
                        id = icm.Id.ToByteArray(),
                        ParentNode = parentNode
                    };
                default:
                    return null;
            }
        }

        private object CreateParCheckMessage(ITelemetryNode nodeOfIcm, IIcm icm)
        {
            Guid? parentNode = nodeOfIcm?.Id;
            switch (icm.ParCheck)
            {
                // Both NONE and CLEARED map to the same clear command, so returning to either
                // state clears the PAR check on the device.
                case TelemetryStateIcmParCheck.PAR_CHECK_NONE:
                case TelemetryStateIcmParCheck.PAR_CHECK_CLEARED:
                    Logger.Debug(FormatLogText(icm, "sending message PAR check clear"));
                    return new CommandIcmClearParCheck
                    {
                        id = icm.Id.ToByteArray(),
                        ParentNode = parentNode
                    };
                case TelemetryStateIcmParCheck.PAR_CHECK_REQUESTED:
                    Logger.Debug(FormatLogText(icm, "sending message PAR check request"));
                    return new CommandIcmRequestParCheck
                    {
                        id = icm.Id.ToByteArray(),
                        ParentNode = parentNode
                    };
                case TelemetryStateIcmParCheck.PAR_CHECK_CONFIRMED:
                    Logger.Debug(FormatLogText(icm, "sending message PAR check confirmed"));
                    return new CommandIcmConfirmParCheck
                    {
                        id = icm.Id.ToByteArray(),
                        ParentNode = parentNode
                    };
                case TelemetryStateIcmParCheck.PAR_CHECK_RECEIVED:
                    Logger.Debug(FormatLogText(icm, "sending message PAR check received"));
                    return new CommandIcmReceivedParCheck
                    {
                        id = icm.Id.ToByteArray(),
                        ParentNode = parentNode
                    };
                default:
                    return null;
            }
        }
    }
}

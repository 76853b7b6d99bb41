/*
 * Applies command messages from the service bus to the ICM devices this observer tracks.
 * SubscribeServiceBus registers one handler per command type. Each handler turns the message id
 * into a Guid and looks for the matching device in ObservedObjects. If no device matches, the
 * command is dropped without logging. Otherwise the handler changes that device's state:
 * evacuation, PAR check, name, pressure, cylinder, incident state, breathing timing, pass alarm or
 * addable device timestamps. Dispose releases the service bus before the base class disposes.
 */
using System;
using System.Linq;
using Elronex.AlphaService.Core.ServiceBus;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using Elronex.ServiceBus;
using Elronex.AlphaService.Messages.Helper;

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    public class NetworkingLocalIcmObserver : ConnectedDeviceIcmObserverBase<IIcm>
    {
        public NetworkingLocalIcmObserver(IBackgroundTimer backgroundTimer)
        {
        }

        /// <summary>
        /// Setting the property to null after disposing means a repeated Dispose call finds null
        /// and does not dispose the bus twice. The base Dispose runs last, after the bus has been
        /// released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (ServiceBus != null)
            {
                ServiceBus.Dispose();
                ServiceBus = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Each Subscribe call returns the bus, which lets the registrations chain.
        /// CommandIcmPassAlarmAcknowledged is routed to HandleCommandIcmManualPassConfirmation, so
        /// the handler name does not match the message name.
        /// </summary>
        protected override void SubscribeServiceBus()
        {
            ServiceBus
                .Subscribe<CommandIcmResetEvacuation>(HandleCommandIcmResetEvacuation)
                .Subscribe<CommandIcmEvacuate>(HandleCommandIcmEvacuate)
                .Subscribe<CommandIcmConfirmEvacuation>(HandleCommandIcmConfirmEvacuation)
                .Subscribe<CommandIcmRename>(HandleCommandIcmRename)
                .Subscribe<CommandIcmChangePressure>(HandleCommandIcmChangePressure)
                .Subscribe<CommandIcmChangeCylinder>(HandleCommandIcmChangeCylinder)
                .Subscribe<CommandIcmChangeIncidentState>(HandleCommandIcmChangeIncidentState)
                .Subscribe<CommandIcmStartManualPressureCalculation>(HandleCommandIcmStartManualPressureCalculation)
                .Subscribe<CommandIcmStopManualPressureCalculation>(HandleCommandIcmStopManualPressureCalculation)
                .Subscribe<CommandIcmPassAlarmAcknowledged>(HandleCommandIcmManualPassConfirmation)
                .Subscribe<CommandIcmChangeAddableDeviceState>(HandleCommandIcmChangeAddableDeviceState)
                .Subscribe<CommandIcmClearParCheck>(HandleCommandIcmClearParCheck)
                .Subscribe<CommandIcmRequestParCheck>(HandleCommandIcmRequestParCheck)
                .Subscribe<CommandIcmReceivedParCheck>(HandleCommandIcmReceivedParCheck)
                .Subscribe<CommandIcmConfirmParCheck>(HandleCommandIcmConfirmParCheck);
        }

        /// <summary>
        /// Replaces the device's cylinder peripheral. The old cylinder is removed before the null
        /// check, so a message without a cylinder simply detaches the current one. Only the first
        /// ICylinder found is removed.
        /// </summary>
        private void HandleCommandIcmChangeCylinder(IMessageArgs args, CommandIcmChangeCylinder message)
        {
            // new Guid throws on an id it cannot parse, so a malformed id ends the handler with an
            // exception rather than the quiet not-found return below.
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);
            if (icm == null)
            {
                return;
            }

            var cylinder = icm.Peripherals.FirstOfTypeOrNull<ICylinder>();
            if (cylinder != null)
            {
                icm.Peripherals.Remove(cylinder);
            }

            if (message.cylinder == null)
            {
                return;
            }

            // The replacement is always a VirtualCylinder filled from the message's protobuf data,
            // whatever kind of cylinder was removed.
            var newCylinder = new VirtualCylinder();
            newCylinder.FromProtoBuf(message.cylinder);
            icm.Peripherals.Add(newCylinder);
        }

        private void HandleCommandIcmChangeIncidentState(IMessageArgs args, CommandIcmChangeIncidentState message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);
            if (icm == null)
            {
                return;
            }

            // Scouts with a manually attached cylinder keep their own physical incident state.
            // Other virtual ICMs take the value directly. Any other device type ignores the
            // command.
            if (icm is IAlphaScout alphaScout && alphaScout.IsCompanionWithManuallyAttachedCylinder)
            {
                // The physical state is saved only while it is empty. If it were overwritten each
                // time, a second command would store the first command's override in place of the
                // device's real state.
                if (!alphaScout.IncidentStatePhysicalDevice.HasValue)
                {
                    alphaScout.IncidentStatePhysicalDevice = alphaScout.IncidentState;
                }

                alphaScout.SetIncidentState(message.IncidentState);
            }
            else if (icm is IVirtualIcm virtualAlphaScout)
            {
                virtualAlphaScout.IncidentState = message.IncidentState;
            }
        }

        private void HandleCommandIcmChangePressure(IMessageArgs args, CommandIcmChangePressure message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);
            if (icm == null)
            {
                return;
            }
            // Without a cylinder there is nothing to hold the pressure, so the command is dropped
            // and PressureCalculatedAt stays unchanged.
            var cylinder = icm.Peripherals.FirstOfTypeOrNull<ICylinder>();
            if (cylinder == null)
            {
                return;
            }
            // The calculation time is taken from Settings.Now at receipt, not from the message,
            // and is stamped before the new PSI value is written.
            icm.PressureCalculatedAt = Settings.Now;
            cylinder.CurrentPressure.Psi = message.current_pressure_psi;
        }

        private void HandleCommandIcmRename(IMessageArgs args, CommandIcmRename message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);
            if (icm != null)
            {
                // A blank or whitespace-only name, such as "  ", is stored as null, which clears
                // the name instead of storing empty text.
                icm.FirefighterName = string.IsNullOrWhiteSpace(message.name) ? null : message.name;
            }
        }

        private void HandleCommandIcmConfirmEvacuation(IMessageArgs args, CommandIcmConfirmEvacuation message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);
            if (icm == null)
            {
                return;
            }
            // The message is logged before the state changes, so the log entry appears even if the
            // property setter throws.
            Logger.Debug(FormatLogText(icm, "received message evacuation confirmed"));
            // Sets the state without checking the current one, so a confirmation is accepted even
            // if no request came first.
            icm.Evacuation = TelemetryStateIcmEvacuation.CONFIRMED;
        }

        private void HandleCommandIcmEvacuate(IMessageArgs args, CommandIcmEvacuate message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);

            if (icm == null)
            {
                return;
            }

            Logger.Debug(FormatLogText(icm, "received message evacuation request"));
            // An evacuation request overwrites whatever evacuation state the device had, including
            // CONFIRMED.
            icm.Evacuation = TelemetryStateIcmEvacuation.REQUESTED;
        }

        private void HandleCommandIcmResetEvacuation(IMessageArgs args, CommandIcmResetEvacuation message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);

            if (icm == null)
            {
                return;
            }
            Logger.Debug(FormatLogText(icm, "received message evacuation reset"));
            // Resetting returns the evacuation state to NONE, the same value used when no
            // evacuation is active.
            icm.Evacuation = TelemetryStateIcmEvacuation.NONE;
        }

        private void HandleCommandIcmStartManualPressureCalculation(IMessageArgs args, CommandIcmStartManualPressureCalculation message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);

            if (icm == null)
            {
                return;
            }
            // The start time comes from the message's timestamp, converted with ToDateTime, not
            // from the local clock.
            icm.StartBreathing(message.started_at.ToDateTime());
        }

        private void HandleCommandIcmStopManualPressureCalculation(IMessageArgs args, CommandIcmStopManualPressureCalculation message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);

            if (icm == null)
            {
                return;
            }
            // Stopping needs no data from the message beyond the device id.
            icm.StopBreathing();
        }

        private void HandleCommandIcmManualPassConfirmation(IMessageArgs args, CommandIcmPassAlarmAcknowledged message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);

            if (icm == null)
            {
                return;
            }
            // Sets the pass alarm to ACKNOWLEDGED without regard to its current value.
            icm.PassAlarm = TelemetryStateIcmPassAlarm.ACKNOWLEDGED;
        }

        private void HandleCommandIcmChangeAddableDeviceState(IMessageArgs args, CommandIcmChangeAddableDeviceState message)
        {
            var receivedGuid = new Guid(message.id);
            // The cast to Icm means a matching device of any other concrete type is handled like a
            // missing one, and the command is ignored.
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid) as Icm;
            if (icm == null)
            {
                return;
            }

            // The addable device fields hold a nullable time instead of a flag. A message with no
            // time clears the device, and a time marks when it was added.
            var value = message.@when.ToNullableDateTime();
            // An addable_device value outside the four cases below matches no branch, and nothing
            // changes.
            switch ((IcmAddableDevices)message.addable_device)
            {
                case IcmAddableDevices.Tic:
                    icm.HasTic = value;
                    break;

                case IcmAddableDevices.Portable:
                    icm.HasPortable = value;
                    break;

                case IcmAddableDevices.Escape:
                    icm.HasEscape = value;
                    break;

                case IcmAddableDevices.Secondman:
                    icm.HasSecondman = value;
                    break;
            }
        }

        /// <summary>
        /// The four PAR check handlers each set their state unconditionally. The last command
        /// received decides the state, whatever order the commands arrive in.
        /// </summary>
        private void HandleCommandIcmConfirmParCheck(IMessageArgs args, CommandIcmConfirmParCheck message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);
            if (icm == null)
            {
                return;
            }
            Logger.Debug(FormatLogText(icm, "received message PAR check confirmed"));
            icm.ParCheck = TelemetryStateIcmParCheck.PAR_CHECK_CONFIRMED;
        }

        private void HandleCommandIcmRequestParCheck(IMessageArgs args, CommandIcmRequestParCheck message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);
            if (icm == null)
            {
                return;
            }
            Logger.Debug(FormatLogText(icm, "received message PAR check request"));
            // A request sets PAR_CHECK_REQUESTED even over a confirmed or received check.
            icm.ParCheck = TelemetryStateIcmParCheck.PAR_CHECK_REQUESTED;
        }

        private void HandleCommandIcmReceivedParCheck(IMessageArgs args, CommandIcmReceivedParCheck message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);
            if (icm == null)
            {
                return;
            }
            Logger.Debug(FormatLogText(icm, "received message PAR check received"));
            // PAR_CHECK_RECEIVED is set here without any check that a request came first.
            icm.ParCheck = TelemetryStateIcmParCheck.PAR_CHECK_RECEIVED;
        }

        private void HandleCommandIcmClearParCheck(IMessageArgs args, CommandIcmClearParCheck message)
        {
            var receivedGuid = new Guid(message.id);
            var icm = ObservedObjects.FirstOrDefault(item => item.Id == receivedGuid);
            if (icm == null)
            {
                return;
            }
            Logger.Debug(FormatLogText(icm, "received message PAR check clear"));
            // Clearing sets PAR_CHECK_NONE, which the other PAR commands can then replace.
            icm.ParCheck = TelemetryStateIcmParCheck.PAR_CHECK_NONE;
        }
    }
}

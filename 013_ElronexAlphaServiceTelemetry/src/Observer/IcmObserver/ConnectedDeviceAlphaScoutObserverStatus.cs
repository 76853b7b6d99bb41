/*
 * Handles status messages that handheld devices send over the service bus. Each message is matched
 * to an observed device by its number (the source number when relayed), acknowledged, and copied
 * onto that device. Along the way the handler completes a pending logon, creates or updates the
 * transmitter and cylinder peripherals, and adds or removes withdrawal-alarm events while
 * recording cylinder pressures in their history. A pending evacuation request is resent on every
 * status, and a TelemetryIcmStatusReceived message is sent last. The order matters: the
 * transmitter step runs first because the pressure step needs a connected transmitter, and event
 * handling then reads the pressure just written.
 */
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using System;
using System.Linq;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Messages.Internal;

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    public class ConnectedDeviceAlphaScoutObserverStatus : ConnectedDeviceIcmObserverBase<IAlphaScout>
    {
        /// <summary>
        /// Window after StartedAt during which a higher reading raises the cylinder's start
        /// pressure. For example, a status 45 s after StartedAt reading 300 psi over a 280 psi
        /// start makes 300 the start pressure, while a status 70 s after StartedAt leaves the start
        /// pressure unchanged.
        /// </summary>
        private static readonly TimeSpan RecognizeStartPressureInterval = TimeSpan.FromSeconds(60);

        protected override void SubscribeServiceBus()
        {
            var listeningEndpointName = GetListeningEndpointName();
            ServiceBus.Subscribe<IcmStatus>(listeningEndpointName, HandleIcmStatus);
        }

        private void HandleIcmStatus(IMessageArgs arguments, IcmStatus message)
        {
            IAlphaScout icm;
            // Relayed messages name the originating device in vcn_source rather than vcn. A number
            // with no observed device drops the message without sending an acknowledgement.
            if (message.is_relayed)
            {
                icm = GetIcmByVcn(message.vcn_source);
                if (icm == null)
                {
                    return;
                }
            }
            else
            {
                icm = GetIcmByVcn(message.vcn);
                if (icm == null)
                {
                    return;
                }
            }

            Logger.Trace(FormatLogText(icm, "receiving message status"));
            ServiceBus.Reply(message.CreateAck());

            // This is set before StartedAt, so on the first status the two values are equal. The
            // breathing recognizer compares them to decide whether to backdate a candidate to
            // StartedAt.
            icm.CurrentStatusReceivedAt = Settings.Now;
            // A status implies the device has logged on. If the state is not completed it is set
            // directly. If only the sequence lags, Logon() is called instead.
            if (icm.LogonState != TelemetryStateIcmLogonState.COMPLETED ||
                icm.LogonSequence != AlphaScoutLogonSequence.Completed)
            {
                Logger.Warn(FormatLogText(icm, "accepting message status without completing logon sequence (state: {0}, sequence: {1})", icm.LogonState, icm.LogonSequence));
                if (icm.LogonState != TelemetryStateIcmLogonState.COMPLETED)
                {
                    icm.LogonState = TelemetryStateIcmLogonState.COMPLETED;
                }
                else
                {
                    Logger.Info("trigger OnLogonStateChanged by calling Logon for icm:" + icm);
                    icm.Logon();
                }
            }

            icm.State = TelemetryStateIcmState.CONNECTED;
            // StartedAt is set only by the first status. Later statuses never move it.
            if (icm.StartedAt == null)
            {
                icm.StartedAt = icm.CurrentStatusReceivedAt;
            }
            icm.SinceLogon = TimeSpan.FromMinutes(message.minutes_after_logon);
            icm.Temperature = message.temperature_raw;
            icm.Battery = message.battery_raw;
            icm.MessageId = message.message_id;

            ApplyIcmStatusAlphaMitterValues(icm, message);
            ApplyIcmStatusPressureValues(icm, message);
            ApplyIcmEventValues(icm, message);

            // For a companion with a manually attached cylinder, the message's remaining minutes
            // are ignored and the existing value is kept.
            if (!icm.IsCompanionWithManuallyAttachedCylinder)
            {
                icm.RemainingTime = TimeSpan.FromMinutes(message.minutes_remaining);
            }
            icm.DeviceStatus = message.AlarmStatus;

            // Runs on every status, so the evacuation request is resent each time until Evacuation
            // leaves REQUESTED.
            HandleLostEvacuationRequest(icm);

            ServiceBus.Send(new TelemetryIcmStatusReceived {IcmId = icm.Id});
        }

        private void ApplyIcmStatusAlphaMitterValues(IAlphaScout icm, IcmStatus message)
        {
            // Only the NORMAL function gets a transmitter peripheral; a transmitter is
            // created only once a status arrives without a disturbed connection.
            if (icm.Function == TelemetryStateIcmFunction.NORMAL)
            {
                var alphaMitter = icm.Peripherals.FirstOfTypeOrNull<IAlphaMitter>();
                // A disturbed connection only marks an existing transmitter disconnected. It never
                // removes one and never creates one.
                if (message.AlarmStatus.Contains(IcmStatusFlag.AlphaMitterConnectionDisturbed))
                {
                    if (alphaMitter != null)
                    {
                        alphaMitter.IsConnected = false;
                    }
                }
                else
                {
                    if (alphaMitter == null)
                    {
                        alphaMitter = new AlphaMitter(icm.PairedAlphaMitterId);
                        icm.Peripherals.Add(alphaMitter);
                    }
                    alphaMitter.IsConnected = true;
                }
            }
        }

        /// <summary>
        /// Pressure is taken only for a NORMAL, non-companion-linked device with at least one
        /// connected transmitter. If no cylinder exists yet, a low-pressure cylinder is created.
        /// </summary>
        private void ApplyIcmStatusPressureValues(IAlphaScout icm, IcmStatus message)
        {
            if (icm.Function == TelemetryStateIcmFunction.NORMAL && !icm.IsCompanionLinked &&
                icm.Peripherals.Any<IAlphaMitter>(peripheral => peripheral.IsConnected))
            {
                var cylinder = icm.Peripherals.FirstOfTypeOrNull<ICylinder>();
                if (cylinder == null)
                {
                    cylinder = Cylinder.CreateLowPressure();
                    icm.Peripherals.Add(cylinder);
                }
                cylinder.CurrentPressure.Psi = message.Pressure.Psi;
                // A null StartedAt becomes DateTime.MinValue, which makes the difference far
                // larger than the window, so the start pressure is not raised. The start pressure
                // only ever rises; clearing StartBreathingRecognizedAt lets recognition restart
                // against the new start.
                if (Settings.Now - icm.StartedAt.GetValueOrDefault(DateTime.MinValue) <= RecognizeStartPressureInterval)
                {
                    if (cylinder.CurrentPressure.Psi > cylinder.StartPressure.Psi)
                    {
                        cylinder.StartPressure.Psi = cylinder.CurrentPressure.Psi;
                        icm.StartBreathingRecognizedAt = null;
                    }
                }
            }
        }

        private void ApplyIcmEventValues(IAlphaScout icm, IcmStatus message)
        {
            if (icm == null)
            {
                return;
            }

            // Each alarm flag maps to its own event type and its own cylinder-history setter.
            var hasWithDrawalAlarm = message.AlarmStatus.Contains(IcmStatusFlag.AlarmPressureReached);
            var hasWithDrawalAckAlarm = message.AlarmStatus.Contains(IcmStatusFlag.AcknowledgedAlarmPressureReached);

            HandleIcmEvent(icm, IcmEventType.WithdrawalAlarm, hasWithDrawalAlarm, SetCylinderHistoryWithdrawalAlarm);
            HandleIcmEvent(icm, IcmEventType.WithdrawalAlarmAcknowledged, hasWithDrawalAckAlarm,
                SetCylinderHistoryWithdrawalAckAlarm);
        }

        private void HandleLostEvacuationRequest(IAlphaScout icm)
        {
            if (icm == null || icm.Evacuation != TelemetryStateIcmEvacuation.REQUESTED)
            {
                return;
            }
            
            Logger.Debug(FormatLogText(icm, "forcing resend of message evacuation request"));
            ServiceBus.Send(new IcmEvacuate {vcn = icm.Vcn});
        }

        /// <summary>
        /// Events are edge-triggered. An event is added once when its flag appears and removed when
        /// the flag clears, so repeated statuses carrying the same flag change nothing. The setter
        /// receives true on add and false on removal.
        /// </summary>
        private void HandleIcmEvent(IAlphaScout icm,
            IcmEventType eventType,
            bool hasEvent,
            Action<IIcm, bool> setPressure)
        {
            var icmEvent = icm.Events.FirstOrDefault(e => e.EventType.Equals(eventType));

            if (hasEvent && icmEvent == null)
            {
                Logger.Trace(FormatLogText(icm, $"Adding icm event '{eventType}'"));
                icm.Events.Add(new Devices.Handhelds.IcmEvent
                {
                    EventType = eventType,
                    EventTime = DateTime.Now
                });
                setPressure?.Invoke(icm, true);
                
            }
            else if (!hasEvent && icmEvent != null)
            {
                Logger.Trace(FormatLogText(icm, $"Removing icm event '{eventType}'"));
                icm.Events.Remove(icmEvent);

                setPressure?.Invoke(icm, false);
            }
        }

        private void SetCylinderHistoryWithdrawalAlarm(IIcm icm, bool setToCurrentValue)
        {
            var cylinder = GetAttachedCylinder(icm);
            if (cylinder == null)
            {
                return;
            }

            // Records the current pressure at alarm onset and resets the value to 0.0 when the
            // alarm clears.
            cylinder.History.WithdrawalPressure.Psi = setToCurrentValue ? cylinder.CurrentPressure.Psi : 0.0;
        }

        private void SetCylinderHistoryWithdrawalAckAlarm(IIcm icm, bool setToCurrentValue)
        {
            var cylinder = GetAttachedCylinder(icm);
            if (cylinder == null)
            {
                return;
            }

            cylinder.History.WithdrawalAckPressure.Psi = setToCurrentValue ? cylinder.CurrentPressure.Psi : 0.0;
        }

        /// <summary>
        /// For an AlphaScout, no cylinder is returned unless some transmitter exists, connected or
        /// not. Other device types return their first cylinder, or null.
        /// </summary>
        private ICylinder GetAttachedCylinder(IIcm icm)
        {
            if (icm is IAlphaScout)
            {
                if (!icm.Peripherals.Any<IAlphaMitter>())
                {
                    return null;
                }
            }
            return icm.Peripherals.FirstOfTypeOrNull<ICylinder>();
        }

        /// <summary>
        /// Linear search over the observed devices. It returns the first match if numbers repeat,
        /// and null if none matches.
        /// </summary>
        public IAlphaScout GetIcmByVcn(int vcn)
        {
            return ObservedObjects.FirstOrDefault(icm => icm.Vcn == vcn);
        }
    }
}

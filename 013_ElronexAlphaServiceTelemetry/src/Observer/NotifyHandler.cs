/*
 * Publishes firefighter and device state changes as NotifyEvent messages on a service bus. Each
 * public Send method picks a NotifyMessageType and an optional value, then calls one of the
 * CreateNotifyEvent overloads. Those overloads turn the value into bytes and end in the byte-array
 * overload, which stamps a Guid, local time, the telemetry node's sequence number and this
 * handler's own notify counter. SendToServiceBus then logs and sends the event, or drops it while
 * IsEnabled is false. The handler keeps the telemetry, bus and serializer given to its
 * constructor, and disposing it disposes the bus and clears all three.
 */
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Text;

namespace Elronex.AlphaService.Telemetry.Observer
{
    public class NotifyHandler : INotifyHandler
    {
        // ---------------------
        // Fields
        // ---------------------
        private Logger _logger;
        /// <summary>
        /// Counter behind NextSequentialNumber; it starts at 0 and belongs to this instance, so two
        /// handlers number their events independently.
        /// </summary>
        private int sequentialNumber = 0;

        protected bool _disposed = false;

        // ---------------------
        // Properties
        // ---------------------

        protected Logger Logger { get { return _logger ?? (_logger = NLogManager.GetLogger(GetType())); } }

        /// <summary>
        /// Defaults to false, so nothing is sent until a caller sets it. Events built while
        /// disabled still use up a notify sequence number, because CreateNotifyEvent runs before
        /// SendToServiceBus checks this flag.
        /// </summary>
        public bool IsEnabled { get; set; }

        public ITelemetry Telemetry { get; set; }

        public IServiceBus ServiceBus { get; set; }

        public ISerializer Serializer { get; set; }

        /// <summary>
        /// Reads through Telemetry.LocalNode on every event, so Telemetry must be set and have a
        /// local node; after Dispose it is null and event creation fails here.
        /// </summary>
        public ulong TelemetrySequentialStateNumber { get { return this.Telemetry.LocalNode.SequentialStateNumber; } }

        /// <summary>
        /// Reading this property advances the counter: the post-increment returns the old value, so
        /// the first event gets 0 and the next gets 1. Read it only when building an event, since
        /// any other read skips a number.
        /// </summary>
        public int NextSequentialNumber { get { return sequentialNumber++; } }

        // ---------------------
        // additional fields and properties
        // ---------------------

        private readonly IDictionary<IcmIncidentState, NotifyMessageType> _incidentStateToNotifyType
            = new Dictionary<IcmIncidentState, NotifyMessageType>
        {
            { IcmIncidentState.None, NotifyMessageType.NOTIFY_INCIDENT_STATE_NONE },
            { IcmIncidentState.OnLocation, NotifyMessageType.NOTIFY_INCIDENT_STATE_ON_LOCATION },
            { IcmIncidentState.OnWayBack, NotifyMessageType.NOTIFY_INCIDENT_STATE_ON_WAY_BACK }
        };

        /// <summary>
        /// Covers four evacuation states. SendEvacuation indexes this map without a guard, so any
        /// other value throws KeyNotFoundException, whereas the incident-state map above is checked
        /// with ContainsKey and unmapped states are skipped.
        /// </summary>
        private readonly IDictionary<TelemetryStateIcmEvacuation, NotifyMessageType> _evacuationToNotifyType
            = new Dictionary<TelemetryStateIcmEvacuation, NotifyMessageType>
        {
            { TelemetryStateIcmEvacuation.NONE, NotifyMessageType.NOTIFY_EVACUATION_NONE },
            { TelemetryStateIcmEvacuation.CONFIRMED, NotifyMessageType.NOTIFY_EVACUATION_CONFIRMED },
            { TelemetryStateIcmEvacuation.RECEIVED, NotifyMessageType.NOTIFY_EVACUATION_RECEIVED },
            { TelemetryStateIcmEvacuation.REQUESTED, NotifyMessageType.NOTIFY_EVACUATION_REQUESTED }
        };

        // ---------------------
        // Constructor and Destructor
        // ---------------------

        public NotifyHandler(ITelemetry telemetry, IServiceBus serviceBus, ISerializer serializer)
        {
            // None of the three collaborators is checked for null here; a null one shows up only
            // when an event is built or sent.
            this.Telemetry = telemetry;
            this.ServiceBus = serviceBus;
            this.Serializer = serializer;
        }
        /// <summary>
        /// The finalizer path runs Dispose(false), which takes the same steps as Dispose(),
        /// including disposing the service bus.
        /// </summary>
        ~NotifyHandler()
        {
            this.Dispose(false);
        }

        // ---------------------
        // Disposing
        // ---------------------

        #region Dispose

        protected virtual void Dispose(bool disposing)
        {
            // The finally block marks the handler disposed even when ServiceBus.Dispose throws;
            // the exception still propagates, and Telemetry and Serializer are then left set.
            try
            {
                if (this.ServiceBus != null)
                {
                    // Setting the bus to null afterwards makes a repeated Dispose call skip this
                    // step.
                    this.ServiceBus.Dispose();
                    this.ServiceBus = null;
                }
                this.Telemetry = null;
                this.Serializer = null;
            }
            finally
            {
                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running Dispose(false) again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        #endregion

        // ---------------------
        // public methods
        // ---------------------

        public void SendDeviceNew(int serialNumber, string firefighterName, IIcm icm)
        {
            IIcm clone = icm.Clone(CloneType.Shallow);

            // Only IAlphaScout and IVirtualIcm clones produce a payload; any other ICM kind leaves
            // protobuf null.
            IExtensible protobuf = null;
            if (clone is IAlphaScout)
            {
                protobuf = ((IAlphaScout)clone).ToProtoBuf();
            }
            else if (clone is IVirtualIcm)
            {
                protobuf = ((IVirtualIcm)clone).ToProtoBuf();
            }

            // With a null protobuf, the IExtensible overload passes null bytes, so the event
            // carries no value.
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_DEVICE_NEW, serialNumber, firefighterName, protobuf);

            SendToServiceBus(message);
        }

        public void SendDeviceRemove(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_DEVICE_REMOVE, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendTeamChange(int serialNumber, string firefighterName, ITeam team)
        {
            // A null team is allowed and yields an event with no value.
            var clone = team != null ? team.Clone(CloneType.Shallow) : null;
            var protobuf = clone == null ? null : clone.ToProtoBuf();

            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_TEAM_CHANGE, serialNumber, firefighterName, protobuf);

            SendToServiceBus(message);
        }

        public void SendNameChange(int serialNumber, string firefighterName, string name)
        {
            // The new name goes through the string overload as UTF-8 bytes; a null name makes
            // Encoding.UTF8.GetBytes throw ArgumentNullException.
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_NAME_CHANGE, serialNumber, firefighterName, name);

            SendToServiceBus(message);
        }

        public void SendPressureChange(int serialNumber, string firefighterName, double newPressureInPsi)
        {
            // The pressure travels as the 8 bytes from BitConverter.GetBytes in the machine's byte
            // order, so for example 4500.0 psi becomes an 8-byte array that a receiver must decode
            // with the same order.
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_PRESSURE_CHANGE, serialNumber,
                firefighterName, newPressureInPsi);

            SendToServiceBus(message);
        }

        public void SendPressureAlarmNone(int serialNumber, string firefighterName, double newPressureInPsi)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_PRESSURE_ALARM_NONE, serialNumber,
                firefighterName, newPressureInPsi);

            SendToServiceBus(message);
        }

        public void SendPressureAlarm(int serialNumber, string firefighterName, double newPressureInPsi)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_PRESSURE_ALARM, serialNumber,
                firefighterName, newPressureInPsi);

            SendToServiceBus(message);
        }

        public void SendAlarmMandown(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_ALARM_MANDOWN, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendAlarmMandownReset(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_ALARM_MANDOWN_RESET, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendAlarmManual(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_ALARM_MANUAL, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendAlarmManualReset(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_ALARM_MANUAL_RESET, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendAlarmBattery(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_ALARM_BATTERY, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendAlarmRemainingTime(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_ALARM_REMAINING_TIME, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendBatteryChange(int serialNumber, string firefighterName, byte newBatteryLevel)
        {
            // The byte overload wraps the level in a one-element array, so a battery level of 80
            // is sent as {80}.
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_BATTERY_CHANGE, serialNumber, firefighterName, newBatteryLevel);

            SendToServiceBus(message);
        }

        public void SendLinkLostRadio(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_LINK_LOST_RADIO, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendLinkLostRadioReset(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_LINK_LOST_RADIO_RESET, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendStartBreathing(int serialNumber, string firefighterName, double pressureInPsi)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_START_BREATHING, serialNumber, firefighterName, pressureInPsi);

            SendToServiceBus(message);
        }
        
        public void SendIncidentState(int serialNumber, string firefighterName, IcmIncidentState incidentState)
        {
            // Incident states outside the three mapped ones return here without building an event,
            // so they use up no notify sequence number.
            if (!_incidentStateToNotifyType.ContainsKey(incidentState)) return;

            var message = CreateNotifyEvent(_incidentStateToNotifyType[incidentState], serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendEvacuation(int serialNumber, string firefighterName, TelemetryStateIcmEvacuation evacuation)
        {

            // Evacuation events carry no value; the state is expressed only by the chosen message
            // type.
            var message = CreateNotifyEvent(_evacuationToNotifyType[evacuation], serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendRelayed(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_RELAYED, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendRelayedReset(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_RELAYED_RESET, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendTimeRemainingChange(int serialNumber, string firefighterName, byte timeRemaining)
        {
            // Sent as a single byte like the battery level, so only values 0 to 255 fit.
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_TIME_REMAINING_CHANGE, serialNumber,
                firefighterName, timeRemaining);

            SendToServiceBus(message);
        }

        public void SendWithdrawalNone(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_WITHDRAWAL_NONE, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendWithdrawalAlarm(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_WITHDRAWAL_ALARM, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        public void SendWithdrawalAcknowledged(int serialNumber, string firefighterName)
        {
            var message = CreateNotifyEvent(NotifyMessageType.NOTIFY_WITHDRAWAL_ACKNOWLEDGED, serialNumber, firefighterName);

            SendToServiceBus(message);
        }

        // ---------------------
        // private methods
        // ---------------------

        private NotifyEvent CreateNotifyEvent(NotifyMessageType notifyMessageType, int serialNumber,
            string firefighterName, byte value, Guid? guid = null)
        {
            // Routes a single byte through the byte-array overload as a one-element array.
            return CreateNotifyEvent(notifyMessageType, serialNumber, firefighterName,
                new[] {value}, guid);
        }

        private NotifyEvent CreateNotifyEvent(NotifyMessageType notifyMessageType, int serialNumber,
            string firefighterName, double value, Guid? guid = null)
        {
            // Routes a double through the byte-array overload as its 8-byte BitConverter form.
            return CreateNotifyEvent(notifyMessageType, serialNumber, firefighterName,
                BitConverter.GetBytes(value), guid);
        }

        private NotifyEvent CreateNotifyEvent(NotifyMessageType notifyMessageType, int serialNumber,
            string firefighterName, IExtensible value, Guid? guid = null)
        {
            // The payload is serialized with its runtime type from value.GetType(), not the
            // IExtensible interface, and a null value becomes a null byte array.
            return CreateNotifyEvent(notifyMessageType, serialNumber, firefighterName,
                value == null ? null : Serializer.SerializePayload(value.GetType(), value), guid);
        }

        private NotifyEvent CreateNotifyEvent(NotifyMessageType notifyMessageType, int serialNumber,
            string firefighterName, byte[] value = null, Guid? guid = null)
        {
            // No caller here passes guid, so each event gets a fresh Guid. Timestamp is local time
            // from DateTime.Now. The ulong telemetry sequence is cast to int, which in an
            // unchecked context keeps only the low 32 bits, so 4294967297 becomes 1.
            return new NotifyEvent
            {
                Guid = guid.HasValue ? guid.Value : Guid.NewGuid(),
                notify_type = notifyMessageType,
                firefighter_name = firefighterName,
                serial_number = serialNumber,
                Timestamp = DateTime.Now,
                sequential_number_telemetry_state = (int)this.TelemetrySequentialStateNumber,
                sequential_number_notify = this.NextSequentialNumber,
                value = value,
            };
        }

        private NotifyEvent CreateNotifyEvent(NotifyMessageType notifyMessageType, int serialNumber,
            string firefighterName, string value, Guid? guid = null)
        {
            // Routes a string through the byte-array overload as UTF-8 bytes; a null string throws
            // before an event is built.
            return CreateNotifyEvent(notifyMessageType, serialNumber, firefighterName,
                Encoding.UTF8.GetBytes(value), guid);
        }

        private void SendToServiceBus(NotifyEvent message)
        {
            // Disabled handlers drop the event without logging it.
            if (!IsEnabled) return;

            Logger.Info(string.Format("Sending out notify event '{0}' for serial {1} [telemetry sequential: {2} / notify sequential: {3}]",
                message.notify_type, message.serial_number, message.sequential_number_telemetry_state, message.sequential_number_notify));
            // The log line is written before Send, so it appears even if sending then throws.
            this.ServiceBus.Send(message);
        }
    }
}

using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Services;
using Elronex.AlphaService.Telemetry.Helper;
using ProtoBuf;
using static Elronex.Device.AlphaBase.Messages.IcmStatus;
using Elronex.AlphaService.Messages.Helper;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.ServiceBus;
using System;
using System.Linq;


namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
    /// <summary>
    /// Altair monitor device (peripheral) incl. console module
    /// </summary>
    public class Altair : DeviceBase, IAltair
    {
        private int _serialId;
        private AltairDeviceAlarm _alarmStatus;
        private AltairStatus _deviceStatus;
        private bool _isConnected = true;
        public Altair()
        {
            Sensors = ThreadSafeObservableCollection<IAltairSensor>.WithoutDispatcher(Lock);
            Notifications = ThreadSafeObservableCollection<INotification>.WithoutDispatcher(Lock);
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the serial id.
        /// </summary>
        /// <value>
        /// The serial id.
        /// </value>
        public int SerialId
        {
            get { using (ReadLock.Acquire()) return _serialId; }
            set { SetPropertyIfChanged(() => SerialId, ref _serialId, value); }
        }

        /// <summary>
        /// Gets or sets the device status.
        /// </summary>
        /// <value>
        /// The device status.
        /// </value>
        public AltairStatus DeviceStatus
        {
            get { using (ReadLock.Acquire()) return _deviceStatus; }
            set { SetPropertyIfChanged(() => DeviceStatus, ref _deviceStatus, value); }
        }

        /// <summary>
        /// Gets or sets the status of the alarm.
        /// </summary>
        /// <value>
        /// The status of the alarm.
        /// </value>
        public AltairDeviceAlarm AlarmStatus
        {
            get { using (ReadLock.Acquire()) return _alarmStatus; }
            set
            {
                using (WriteLock.Acquire())
                {
                    if (_alarmStatus != value)
                    {
                        OnPropertyChanging(() => AlarmStatus, _alarmStatus, value);
                        _alarmStatus = value;
                        OnPropertyChanged(() => AlarmStatus, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnected
        {
            get { using (ReadLock.Acquire()) return _isConnected; }
            set { SetPropertyIfChanged(() => IsConnected, ref _isConnected, value); }
        }

        /// <summary>
        /// Gets the sensors.
        /// </summary>
        /// <value>
        /// The sensors.
        /// </value>
        public ThreadSafeObservableCollection<IAltairSensor> Sensors { get; private set; }

        public ThreadSafeObservableCollection<INotification> Notifications { get; private set; }

        #endregion

        /// <summary>
        /// Fills this instance with message data.
        /// </summary>
        /// <param name="protoBuf">Message data</param>
        public void FromProtoBuf(IExtensible protoBuf)
        {
            FromProtoBuf((TelemetryStateAltair)protoBuf);
        }

        /// <summary>
        /// Creates a message with the data contained in this instance.
        /// </summary>
        /// <returns>
        /// Message containing the instance's data
        /// </returns>
        IExtensible IPeripheral.ToProtoBuf()
        {
            return ToProtoBuf();
        }

        /// <summary>
        /// Fills the instance with message data.
        /// </summary>
        /// <param name="protoBuf">The proto buffering message.</param>
        public void FromProtoBuf(TelemetryStateAltair protoBuf)
        {
            // The write lock spans the whole update so that readers never observe a half-applied
            // message.
            using (WriteLock.Acquire())
            {
                SerialId = protoBuf.serial_id;
                IsConnected = protoBuf.is_connected;
                DeviceStatus = (AltairStatus)protoBuf.device_status;
                AlarmStatus = (AltairDeviceAlarm)protoBuf.alarm_status;

                // Surplus sensors are trimmed from the end, and the remaining ones are updated in
                // place by index. This keeps existing sensor instances and their observers alive
                // across updates.
                while (Sensors.Count > protoBuf.sensors.Count)
                {
                    Sensors.RemoveAt(Sensors.Count - 1);
                }

                for (int i = 0; i < protoBuf.sensors.Count; i++)
                {
                    // An index beyond the local list means the message carries an extra sensor, so
                    // a new one is created and appended only after it has been filled.
                    var newSensor = Sensors.Count <= i;
                    var sensor = !newSensor ? Sensors[i] : new AltairSensor();
                    sensor.FromProtoBuf(protoBuf.sensors[i]);

                    if (newSensor)
                    {
                        Sensors.Add(sensor);
                    }
                }

                // Notifications are matched by Guid rather than by position: local items missing
                // from the message are removed, matching items are refreshed, and unknown ones are
                // added.
                ReadNotificationsFromProtoBuf(protoBuf);
            }
        }

        public TelemetryStateAltair ToProtoBuf()
        {
            using (ReadLock.Acquire())
            {
                var result = new TelemetryStateAltair
                    {
                        serial_id = this.SerialId,
                        is_connected = this.IsConnected,
                        device_status = (TelemetryStateAltairStatus)this.DeviceStatus,
                        alarm_status = (int)this.AlarmStatus
                    };
                // Null sensors are skipped, so the sensor positions in the message can shift
                // relative to the local list.
                result.sensors.AddRange(this.Sensors.Where(sensor => sensor != null).Select(sensor => sensor.ToProtoBuf()).Cast<TelemetryStateAltair.TelemetryStateAltairSensor>());
                // Only AltairNotification items are serialized; other notification types in the
                // collection are left out of the message.
                result.notifications.AddRange(Notifications.OfType<AltairNotification>().Select(item => item.ToProtoBuf()));
                return result;
            }
        }

        private void ReadNotificationsFromProtoBuf(TelemetryStateAltair protoBuf)
        {
            (Notifications.Any() ? Notifications.Where(localItem => protoBuf.notifications.All(remoteItem => localItem.Id != remoteItem.Guid)).ToList() : Notifications.ToList()).ForEach(removedItem =>
            {
                Notifications.Remove(removedItem);
            });

            Notifications.ForEach(localItem =>
            {
                // First cannot fail here, because every local item without a matching Guid was
                // removed in the step above.
                var matchingItem = protoBuf.notifications.First(remoteItem => localItem.Id == remoteItem.Guid);
                // This cast assumes every notification in the collection is an AltairNotification.
                // Because the collection is reconciled from the message, it only ever holds items
                // created here.
                var notification = (AltairNotification)localItem;
                notification.FromProtoBuf(matchingItem);
            });

            protoBuf.notifications.Where(remoteItem => Notifications.All(localItem => localItem.Id != remoteItem.Guid)).ForEach(remoteItem =>
            {
                var notification = new AltairNotification();
                notification.FromProtoBuf(remoteItem);
                Notifications.Add(notification);
            });
        }
    }
}

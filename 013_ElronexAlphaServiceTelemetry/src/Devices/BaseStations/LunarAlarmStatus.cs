/*
 * Holds the alarm status reported for a LUNAR device: minutes since the alarm started, the alarm
 * types, a time per alarm type and a collection of searcher entries. Each LunarSearchStatus
 * describes one searcher by serial number, firefighter name and search minutes, and derives a
 * display Name from the first two. Scalar properties are read under the read lock and written
 * through SetPropertyIfChanged. HashCodeForCheck folds the alarm state into a single int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{

    /// <summary>
    /// Notify alarm state from the LUNAR BLE device. 
    /// When it is detecting an alarm.
    /// </summary>
    public class LunarAlarmStatus : SynchonizedNotifyPropertyChangedBase, ILunarAlarmStatus
    {
        /// <summary>
        /// Searchers exposes this collection directly. Dispose disposes each entry but leaves it in
        /// the collection.
        /// </summary>
        private readonly ThreadSafeObservableCollection<ILunarSearchStatus> _searchers = new ThreadSafeObservableCollection<ILunarSearchStatus>();
        /*
         * Alarm Times
         */
        private readonly Dictionary<LunarAlarmType, DateTime?> _alarmDetails = new Dictionary<LunarAlarmType, DateTime?>
        {
            { LunarAlarmType.ManualAlarm, null },
            { LunarAlarmType.MotionAlarm, null },
            { LunarAlarmType.Error, null },
            { LunarAlarmType.Prealarm, null },
            { LunarAlarmType.BatteryLow, null },
        };
        private int _alarmTimeInMinutes;
        private LunarAlarmType _alarmTypes;
        /// <summary>
        /// Detaches property-changed handlers first, then disposes every searcher.
        /// </summary>
        public void Dispose()
        {
            ClearPropertyChanged();
            _searchers.ForEach(item => item.Dispose());
            return;
        }
        #region Properties
        /// <summary>
        /// unit: [min]
        /// Time since alarm started
        /// </summary>
        public int AlarmTimeInMinutes
        {
            get { using (ReadLock.Acquire()) return _alarmTimeInMinutes; }
            set { this.SetPropertyIfChanged(() => AlarmTimeInMinutes, ref _alarmTimeInMinutes, value); }
        }
        /// <summary>
        /// Alarm types(a unique list)
        /// </summary>
        public LunarAlarmType AlarmTypes
        {
            get { using (ReadLock.Acquire()) return _alarmTypes; }
            set { this.SetPropertyIfChanged(() => AlarmTypes, ref _alarmTypes, value); }
        }
        public ThreadSafeObservableCollection<ILunarSearchStatus> Searchers
        {
            get { return _searchers; }
        }
        public Dictionary<LunarAlarmType,DateTime?> AlarmDetails
        {
            get { return _alarmDetails; }
        }

        #endregion
        /// <summary>
        /// Combines the fields with a multiply-and-add pattern that relies on int wraparound in an
        /// unchecked context. Searchers are hashed in collection order, so the same searchers in a
        /// different order generally give a different result. Dictionary does not override
        /// GetHashCode, so the default comparer hashes the instance rather than its contents.
        /// Because the field is readonly, that term stays the same for the object's lifetime.
        /// </summary>
        public int HashCodeForCheck()
        {
            int hashCode = -1903597008;
            hashCode = hashCode * -1521134295 + _alarmTimeInMinutes;
            hashCode = hashCode * -1521134295 + (int)_alarmTypes;
            _searchers.ForEach(s => {
                hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<ILunarSearchStatus>.Default.GetHashCode(s);
                return;
            });
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.Dictionary<LunarAlarmType, System.Nullable<System.DateTime>>>.Default.GetHashCode(_alarmDetails);
            return hashCode;

        }
    }


    /// <summary>
    /// Notify searching state from the LUNAR BLE device. 
    /// When it is searching, it notify every 30 seconds.
    /// </summary>
    public class LunarSearchStatus : SynchonizedNotifyPropertyChangedBase, ILunarSearchStatus
    {
        private long _serialNumber;
        private string _firefighterName;
        private int _searchTimeInMinutes;
        public void Dispose()
        {
            ClearPropertyChanged();
        }
        /// <summary>
        /// Name of firefighter with fallback to serial number as 16-char hex-value
        /// </summary>
        public string Name
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    // The serial stays empty when it is zero, so a zero serial never shows as
                    // sixteen zeros. Non-zero hex text is left-padded with '0' to 16 characters,
                    // e.g. "1A2B" becomes "0000000000001A2B".
                    var serial = string.Empty;
                    if (_serialNumber != 0)
                    {
                        serial = _serialNumber.ToHex();
                        while (serial.Length < 16) serial = "0" + serial;
                    }
                    // The firefighter name wins unless it is null or whitespace. If both values
                    // are blank, FirstOrDefault returns null, so Name and ToString can return
                    // null.
                    return new[] { _firefighterName, serial }.FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));
                }
            }
        }
        public override string ToString()
        {
            return Name;
        }
        #region Properties
        /// <summary>
        /// Device serial number
        /// </summary>
        public long SerialNumber
        {
            get { using (ReadLock.Acquire()) return _serialNumber; }
            set
            {
                // Name is derived from this value, so a real change also raises a notification for
                // Name; FirefighterName does the same below.
                if (this.SetPropertyIfChanged(() => SerialNumber, ref _serialNumber, value))
                {
                    OnPropertyChanged(nameof(Name));
                }
            }
        }
        /// <summary>
        /// Name of firefighter as received and persisted in BaseStation, empty of not available
        /// </summary>
        public string FirefighterName
        {
            get { using (ReadLock.Acquire()) return _firefighterName; }
            set
            {
                if (this.SetPropertyIfChanged(() => FirefighterName, ref _firefighterName, value))
                {
                    OnPropertyChanged(nameof(Name));
                }
            }
        }
        /// <summary>
        /// Time since the alarm started
        /// </summary>
        public int SearchTimeInMinutes
        {
            get { using (ReadLock.Acquire()) return _searchTimeInMinutes; }
            set { this.SetPropertyIfChanged(() => SearchTimeInMinutes, ref _searchTimeInMinutes, value); }
        }
        #endregion
    }
}

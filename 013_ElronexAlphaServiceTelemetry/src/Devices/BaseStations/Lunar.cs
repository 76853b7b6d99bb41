/*
 * Keeps the live state of one Lunar base station (identity, battery and signal, location, search
 * and alarm status, evacuation and PAR check state with their histories) and converts it to and
 * from the TelemetryStateBaseStationLunar protobuf message. FromProtoBuf takes the write lock and
 * pushes each message field through the property setters, so change notifications and disposal of
 * replaced objects follow the same path as local edits. ToProtoBuf takes the read lock and builds
 * a new message. Existing location, search and alarm objects are reused and filled in place.
 * Evacuation and PAR check values that arrive by deserialization pass a timeout filter that can
 * keep a recent local change from being overwritten, and each state change is recorded in a
 * history list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Messages.Helper;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.AlphaService.Telemetry.Messages;
using NLog;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
    public class Lunar : BaseStation, ILunar
    {
        #region Methods

        public Lunar()
        {
            // The PAR check starts explicitly at NONE, so the first real request counts as a
            // change and opens a history entry.
            _parCheck = TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_NONE;
            // Both history collections are built on the same Lock member, without a dispatcher.
            EvacuationHistory = ThreadSafeObservableCollection<IEvacuationHistory>.WithoutDispatcher(Lock);
            ParCheckHistory = ThreadSafeObservableCollection<IParCheckHistory>.WithoutDispatcher(Lock);
        }

        #endregion
        
        #region Fields

        /// <summary>
        /// Created lazily on first use and named after the runtime type, so subclasses log under
        /// their own name.
        /// </summary>
        protected NLog.Logger Logger => _logger ?? (_logger = NLogManager.GetLogger(GetType()));

        private NLog.Logger _logger;

        private long _serialNumber;
        private string _firefighterName;
        private string _teamName;
        private string _displayedName;
        private int _seat;
        private byte _batteryStatus;
        private byte _lteSignalStrength;
        private ILocation _location;
        private ILunarSearchStatus _searchTargetStatus;
        private ILunarAlarmStatus _alarmStatus;
        /// <summary>
        /// Starts as an empty Version rather than null, so LocationFromProtoBuf can compare it
        /// before any message has set it.
        /// </summary>
        private Version _systemVersion = new Version();
        private TelemetryStateLunarEvacuation _evacuation;
        private TelemetryStateLunarParCheck _parCheck;
        private Guid? _teamId;

        #endregion

        #region Properties
        #region IBaseStation members

        /// <summary>
        /// Falls back in order: the base name, then the firefighter name, then the serial number as
        /// hex left-padded with zeros to 16 characters. A serial of 0 yields an empty string, and
        /// whitespace-only candidates are skipped; if all three are blank the result is null. For
        /// example, a two-character hex string gets fourteen leading zeros.
        /// </summary>
        public override string Name
        {
            get { using (ReadLock.Acquire())
            {
                var serialNumberHex = _serialNumber.ToHex();
                while (serialNumberHex.Length < 16)
                    serialNumberHex = "0" + serialNumberHex;
                    return
                        new[] { base.Name, _firefighterName, _serialNumber == 0 ? string.Empty : serialNumberHex }.FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));
                }
            }
        }

        public long SerialNumber
        {
            get { using (ReadLock.Acquire()) { return _serialNumber; } }
            // Name is derived from the serial number, so a reported change also raises a change
            // notification for Name.
            set { if (SetPropertyIfChanged(() => SerialNumber, ref _serialNumber, value)) OnPropertyChanged("Name"); }
        }

        public string FirefighterName
        {
            get { using (ReadLock.Acquire()) { return _firefighterName; } }
            // Raises Name as well, because the firefighter name is the second fallback in Name.
            set { if (SetPropertyIfChanged(() => FirefighterName, ref _firefighterName, value)) OnPropertyChanged("Name"); }
        }

        public string TeamName
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _teamName;
                }
            }
            set { SetPropertyIfChanged(() => TeamName, ref _teamName, value); }
        }

        public Guid? TeamId
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _teamId;
                }
            }
            // Routed through SetTeamId and tagged ByProperty, so local edits and other sources
            // share one path.
            set { SetTeamId(value, TelemetryDataSource.ByProperty); }
        }

        public string DisplayedName
        {
            get { using (ReadLock.Acquire()) { return _displayedName; } }
            set { SetPropertyIfChanged(() => DisplayedName, ref _displayedName, value); }
        }

        public int Seat
        {
            get { using (ReadLock.Acquire()) { return _seat; } }
            set { SetPropertyIfChanged(() => Seat, ref _seat, value); }
        }

        public byte BatteryStatus
        {
            get { using (ReadLock.Acquire()) { return _batteryStatus; } }
            set { SetPropertyIfChanged(() => BatteryStatus, ref _batteryStatus, value); }
        }

        public byte LteSignalStrength
        {
            get { using (ReadLock.Acquire()) { return _lteSignalStrength; } }
            set { SetPropertyIfChanged(() => LteSignalStrength, ref _lteSignalStrength, value); }
        }

        public ILocation Location
        {
            get { using (ReadLock.Acquire()) { return _location; } }
            // The previous object is disposed only when a different reference replaces it.
            // ApplyLocation passes back the same instance it just updated, so that path never
            // disposes the live location.
            set { var oldValue = _location; SetPropertyIfChanged(() => Location, ref _location, value); if (!ReferenceEquals(oldValue, _location)) oldValue?.Dispose(); }
        }

        public ILunarSearchStatus SearchTargetStatus
        {
            get { using (ReadLock.Acquire()) { return _searchTargetStatus; } }
            // Same replace-and-dispose rule as Location; FromProtoBuf reuses the current instance,
            // so updating it in place disposes nothing.
            set { var oldValue = _searchTargetStatus; SetPropertyIfChanged(() => SearchTargetStatus, ref _searchTargetStatus, value); if (!ReferenceEquals(oldValue, _searchTargetStatus)) oldValue?.Dispose(); }
        }

        /// <summary>
        /// HashCodeForCheck result of the AlarmStatus value at its last accepted set; null when
        /// that value was null.
        /// </summary>
        private int? oldHashCode;

        public ILunarAlarmStatus AlarmStatus
        {
            get { using (ReadLock.Acquire()) { return _alarmStatus; } }
            // Change is detected by HashCodeForCheck rather than by reference, because
            // FromProtoBuf mutates the same instance and a reference check would see no change.
            // When the hash matches, the field keeps its previous object, and the passed object is
            // neither stored nor disposed. When it differs, the new value is stored and the old
            // object is disposed if it was a different reference.
            set { var oldValue = _alarmStatus; 
                int? valueHashCode = value?.HashCodeForCheck();
                if (valueHashCode != oldHashCode)
                {
                    SetProperty(() => AlarmStatus, ref _alarmStatus, value);
                    oldHashCode = valueHashCode;
                }
                if (!ReferenceEquals(oldValue, _alarmStatus)) oldValue?.Dispose(); }
        }

        public DateTime? LostLinkRecognizedAt { get; protected set; }

        /// <summary>
        /// True as soon as the last message carried a lost-link time; FromProtoBuf clears it again
        /// when the message has none.
        /// </summary>
        public bool HasLostLink => LostLinkRecognizedAt.HasValue;

        public Version SystemVersion
        {
            get { using (ReadLock.Acquire()) { return _systemVersion; } }
            set
            {
                SetPropertyIfChanged(() => SystemVersion, ref _systemVersion, value);
            }
        }
        #endregion

        public TelemetryStateLunarEvacuation Evacuation
        {
            get { using (ReadLock.Acquire()) { return _evacuation; } }
            // Local sets bypass the timeout filter applied to deserialized values, and they start
            // that filter's window.
            set { SetEvacuationFromSource(value, TelemetryDataSource.ByProperty); }
        }

        public TelemetryStateLunarParCheck ParCheck
        {
            get { using (ReadLock.Acquire()) { return _parCheck; } }
            // As with Evacuation, a set through the property is always applied and restarts the
            // PAR check timeout window.
            set { SetParCheckFromSource(value, TelemetryDataSource.ByProperty); }
        }

        public ThreadSafeObservableCollection<IEvacuationHistory> EvacuationHistory { get; private set; }
        public ThreadSafeObservableCollection<IParCheckHistory> ParCheckHistory { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Passes the data source on, so change handling can tell where the new team id came from.
        /// </summary>
        public void SetTeamId(Guid? newTeamId, TelemetryDataSource dataSource)
        {
            SetPropertyIfChanged(() => TeamId, ref _teamId, newTeamId, dataSource);
        }

        #region FromProtoBuf

        /// <summary>
        /// Runs entirely under the write lock. Order matters: SystemVersion must be set before
        /// LocationFromProtoBuf, which chooses its rules by version, and SerialNumber must be set
        /// before a new Location is created from it. Evacuation and PAR check are applied before
        /// their histories, so any entry stamped by a state change here is then overwritten by the
        /// history carried in the message.
        /// </summary>
        public void FromProtoBuf(TelemetryStateBaseStationLunar protoBuf)
        {
            using (WriteLock.Acquire())
            {
                base.FromProtoBuf(protoBuf.base_station);

                SystemVersion = new Version(protoBuf.software_version_major, protoBuf.software_version_minor);

                SerialNumber = protoBuf.serial_number;
                FirefighterName = protoBuf.firefighter_name;
                TeamName = protoBuf.team_name;
                DisplayedName = protoBuf.displayed_name;
                Seat = protoBuf.seat;
                SetEvacuationWithTimeoutCheck(protoBuf.evacuation_state, TelemetryDataSource.ByDeserialization);
                SetParCheckWithTimeoutCheck(protoBuf.par_check_state, TelemetryDataSource.ByDeserialization);
                BatteryStatus = (byte)protoBuf.battery_status;
                LteSignalStrength = (byte)protoBuf.lte_signal_strength;

                LocationFromProtoBuf(protoBuf.location);

                // A missing search target clears the property, and the setter disposes the old
                // object; otherwise the existing instance is refilled or a new one is created.
                if (protoBuf.search_target_status == null)
                    SearchTargetStatus = null;
                else
                {
                    var searchTargetStatus = _searchTargetStatus ?? new LunarSearchStatus();
                    SearchStatusFromProtoBuf(searchTargetStatus, protoBuf.search_target_status);
                    SearchTargetStatus = searchTargetStatus;
                }

                // The alarm status is rebuilt on the existing instance so that the AlarmStatus
                // setter's hash check decides whether a change is reported.
                if (protoBuf.alarm_status == null)
                    AlarmStatus = null;
                else
                {
                    var status = _alarmStatus ?? new LunarAlarmStatus();
                    status.AlarmTypes = AlarmTypesToEnum(protoBuf.alarm_status.alarms_active);
                    status.AlarmTimeInMinutes = protoBuf.alarm_status.alarm_time;
                    ReadAlarmDetailsFromProtoBuf(status, protoBuf);
                    ReadSearchStatusFromProtoBuf(status, protoBuf);
                    AlarmStatus = status;
                }

                ReadEvacuationHistoryFromProtoBuf(protoBuf);
                ReadParCheckHistoryFromProtoBuf(protoBuf);

                LostLinkRecognizedAt = protoBuf.lost_link_recognized_at.ToNullableDateTime();
            }
        }

        #endregion

        #region ToProtoBuf

        /// <summary>
        /// Runs under the read lock. Scalar fields are copied directly, nested objects are
        /// converted only when present, and a null location, search target or alarm status is sent
        /// as null.
        /// </summary>
        public TelemetryStateBaseStationLunar ToProtoBuf()
        {
            using (ReadLock.Acquire())
            {
                var protoBuf = new TelemetryStateBaseStationLunar
                {
                    base_station = base.ToProtoBuf(),
                    software_version_major = _systemVersion.Major,
                    software_version_minor = _systemVersion.Minor,
                    serial_number = _serialNumber,
                    firefighter_name = _firefighterName,
                    seat = _seat,
                    team_name = _teamName,
                    displayed_name = _displayedName,
                    evacuation_state = _evacuation,
                    par_check_state = _parCheck,
                    battery_status = BatteryStatus,
                    lte_signal_strength = LteSignalStrength
                };
                protoBuf.location = _location == null ? null : _location.ToProtoBuf();
                protoBuf.search_target_status = _searchTargetStatus == null
                    ? null
                    : SearchStatusToProtoBuf(_searchTargetStatus);
                protoBuf.alarm_status = AlarmStatus == null ? null : AlarmStatusToProtoBuf();

                protoBuf.lost_link_recognized_at = LostLinkRecognizedAt.ToProtoBuf();

                // OfType keeps only entries of the concrete EvacuationHistory class; other
                // IEvacuationHistory implementations are left out of the message.
                protoBuf.evacuation_history.AddRange(
                    EvacuationHistory.OfType<EvacuationHistory>().Select(item => ToProtoBuf(item)));
                protoBuf.par_check_history.AddRange(
                    ParCheckHistory.OfType<ParCheckHistory>().Select(item => ToProtoBuf(item)));

                return protoBuf;
            }
        }

        /// <summary>
        /// Each nullable timestamp is converted with ToProtoBuf, so an unset stage stays unset in
        /// the message.
        /// </summary>
        public virtual TelemetryStateLunarEvacuationHistory ToProtoBuf(EvacuationHistory history)
        {
            using (ReadLock.Acquire())
            {
                return new TelemetryStateLunarEvacuationHistory
                {
                    requested_at = history.RequestedAt.ToProtoBuf(),
                    received_at = history.ReceivedAt.ToProtoBuf(),
                    confirmed_at = history.ConfirmedAt.ToProtoBuf(),
                    reset_at = history.ResetAt.ToProtoBuf()
                };
            }
        }

        /// <summary>
        /// Overwrites all four stamps, so a stage missing in the message becomes null locally
        /// rather than keeping its old value.
        /// </summary>
        public virtual void FromProtoBuf(EvacuationHistory history, TelemetryStateLunarEvacuationHistory protoBuf)
        {
            using (WriteLock.Acquire())
            {
                history.RequestedAt = protoBuf.requested_at.ToNullableDateTime();
                history.ReceivedAt = protoBuf.received_at.ToNullableDateTime();
                history.ConfirmedAt = protoBuf.confirmed_at.ToNullableDateTime();
                history.ResetAt = protoBuf.reset_at.ToNullableDateTime();
            }
        }

        /// <summary>
        /// The PAR check entry has five stages; NoResponseAt has no counterpart in the evacuation
        /// history.
        /// </summary>
        public virtual TelemetryStateLunarParCheckHistory ToProtoBuf(ParCheckHistory history)
        {
            using (ReadLock.Acquire())
            {
                return new TelemetryStateLunarParCheckHistory
                {
                    requested_at = history.RequestedAt.ToProtoBuf(),
                    received_at = history.ReceivedAt.ToProtoBuf(),
                    confirmed_at = history.ConfirmedAt.ToProtoBuf(),
                    cleared_at = history.ClearedAt.ToProtoBuf(),
                    no_response_at = history.NoResponseAt.ToProtoBuf()
                };
            }
        }

        /// <summary>
        /// Like the evacuation variant, every stamp is replaced, including ones the message leaves
        /// empty.
        /// </summary>
        public virtual void FromProtoBuf(ParCheckHistory history, TelemetryStateLunarParCheckHistory protoBuf)
        {
            using (WriteLock.Acquire())
            {
                history.RequestedAt = protoBuf.requested_at.ToNullableDateTime();
                history.ReceivedAt = protoBuf.received_at.ToNullableDateTime();
                history.ConfirmedAt = protoBuf.confirmed_at.ToNullableDateTime();
                history.ClearedAt = protoBuf.cleared_at.ToNullableDateTime();
                history.NoResponseAt = protoBuf.no_response_at.ToNullableDateTime();
            }
        }

        /// <summary>
        /// Stations below version 3.3 apply any non-null location. From 3.3 on, the message's valid
        /// flag must also be set. In both cases a rejected location leaves the current one in
        /// place.
        /// </summary>
        private void LocationFromProtoBuf(Messages.Location location)
        {
            if (SystemVersion < LocationNewTopicVersion)
            {
                LocationFromProtoBufWithoutNewTopic(location);
                return;
            }

            LocationFromProtoBufWithNewTopic(location);
        }

        private void LocationFromProtoBufWithoutNewTopic(Messages.Location location)
        {
            if (location == null)
                return;

            ApplyLocation(location);
        }

        private void LocationFromProtoBufWithNewTopic(Messages.Location location)
        {
            if (location == null || !location.valid)
                return;

            ApplyLocation(location);
        }

        private void ApplyLocation(Messages.Location location)
        {
            // Reuses the current location object when there is one, so the Location setter sees
            // the same reference and disposes nothing.
            var loc = _location != null ? _location : new Location(SerialNumber);
            loc.FromProtoBuf(location);
            Location = loc;
        }

        /// <summary>
        /// Version from which the valid flag on a location is honoured; for example, a station
        /// reporting 3.2 ignores the flag.
        /// </summary>
        private static System.Version LocationNewTopicVersion = new System.Version(3, 3);

        /// <summary>
        /// Copies the three search fields into an existing status object; used both for the search
        /// target and for each searcher in the alarm status.
        /// </summary>
        private void SearchStatusFromProtoBuf(ILunarSearchStatus status,
            TelemetryStateBaseStationLunarSearchStatus protoBuf)
        {
            status.FirefighterName = protoBuf.firefighter_name;
            status.SearchTimeInMinutes = protoBuf.search_time;
            status.SerialNumber = protoBuf.serial_number;
        }
        #endregion

        #region ToProtoBuff

        /// <summary>
        /// Two-way mapping between the five protobuf alarm types and LunarAlarmType. Any type
        /// without an entry, such as LunarAlarmType.None, is dropped in both directions.
        /// </summary>
        private readonly Tuple<TelemetryStateBaseStationLunarAlarmTypes, LunarAlarmType>[] _alarmTypesDictionary =
        {
            new Tuple<TelemetryStateBaseStationLunarAlarmTypes, LunarAlarmType>(TelemetryStateBaseStationLunarAlarmTypes.LUNAR_ALARM_TYPES_MANUAL, LunarAlarmType.ManualAlarm),
            new Tuple<TelemetryStateBaseStationLunarAlarmTypes, LunarAlarmType>(TelemetryStateBaseStationLunarAlarmTypes.LUNAR_ALARM_TYPES_MOTION, LunarAlarmType.MotionAlarm),
            new Tuple<TelemetryStateBaseStationLunarAlarmTypes, LunarAlarmType>(TelemetryStateBaseStationLunarAlarmTypes.LUNAR_ALARM_TYPES_ERROR, LunarAlarmType.Error),
            new Tuple<TelemetryStateBaseStationLunarAlarmTypes, LunarAlarmType>(TelemetryStateBaseStationLunarAlarmTypes.LUNAR_ALARM_TYPES_PREALARM, LunarAlarmType.Prealarm),
            new Tuple<TelemetryStateBaseStationLunarAlarmTypes, LunarAlarmType>(TelemetryStateBaseStationLunarAlarmTypes.LUNAR_ALARM_TYPES_BATTERY_WARNING, LunarAlarmType.BatteryLow)
        };

        private TelemetryStateBaseStationLunarSearchStatus SearchStatusToProtoBuf(ILunarSearchStatus status)
        {
            return new TelemetryStateBaseStationLunarSearchStatus
            {
                firefighter_name = status.FirefighterName,
                search_time = status.SearchTimeInMinutes,
                serial_number = status.SerialNumber
            };
        }

        /// <summary>
        /// The alarm type must have an entry in the mapping table; otherwise the lookup yields null
        /// and Value throws InvalidOperationException.
        /// </summary>
        private TelemetryStateBaseStationLunarAlarmDetail AlarmDetailToProtoBuf(LunarAlarmType alarmType, DateTime createdAt)
        {
            var telemetryStateBaseStationLunarAlarmType =
                _alarmTypesDictionary.FirstOrDefault(i => i.Item2.Equals(alarmType))?.Item1;
            return new TelemetryStateBaseStationLunarAlarmDetail
            {
                alarm = telemetryStateBaseStationLunarAlarmType.Value,
                created_at = createdAt.ToProtoBuf()
            };
        }
        #endregion

        #region Doers

        /// <summary>
        /// Reads AlarmStatus, so it is only called when that value is non-null, from within
        /// ToProtoBuf's read lock.
        /// </summary>
        private TelemetryStateBaseStationLunarAlarmStatus AlarmStatusToProtoBuf()
        {
            var protoBuf = new TelemetryStateBaseStationLunarAlarmStatus();
            protoBuf.alarms_active.AddRange(AlarmTypesToList());
            protoBuf.alarms_active_details.AddRange(AlarmDetailsToList());
            protoBuf.alarm_time = AlarmStatus.AlarmTimeInMinutes;
            protoBuf.searcher_status.AddRange(SearchStatusToList());
            return protoBuf;
        }

        /// <summary>
        /// Combines the mapped flags with Add and skips protobuf values that have no table entry.
        /// An empty list gives None. For example, MANUAL and BATTERY_WARNING combine into
        /// ManualAlarm and BatteryLow.
        /// </summary>
        private LunarAlarmType AlarmTypesToEnum(IEnumerable<TelemetryStateBaseStationLunarAlarmTypes> alarmTypes)
        {
            var result = LunarAlarmType.None;
            alarmTypes.ForEach(alarm =>
            {
                var alarmType = _alarmTypesDictionary.FirstOrDefault(i => i.Item1.Equals(alarm));
                if (alarmType != null)
                    result = result.Add(alarmType.Item2);
            });
            return result;
        }

        /// <summary>
        /// Walks the LunarAlarmType values, keeps those contained in the current AlarmTypes, and
        /// emits the mapped protobuf value for each one found in the table.
        /// </summary>
        private IEnumerable<TelemetryStateBaseStationLunarAlarmTypes> AlarmTypesToList()
        {
            var result = new List<TelemetryStateBaseStationLunarAlarmTypes>();
            EnumExtensions.ForEach<LunarAlarmType>(alarmType =>
            {
                if (AlarmStatus.AlarmTypes.Contains(alarmType))
                {
                    var item = _alarmTypesDictionary.FirstOrDefault(i => i.Item2.Equals(alarmType));
                    if (item != null)
                        result.Add(item.Item1);
                }
            });
            return result;
        }

        /// <summary>
        /// Lazy iterator that emits only alarms with a recorded time. It runs when AddRange
        /// enumerates it, still inside ToProtoBuf's read lock.
        /// </summary>
        private IEnumerable<TelemetryStateBaseStationLunarAlarmDetail> AlarmDetailsToList()
        {
            foreach (var alarmType in AlarmStatus.AlarmDetails.Keys)
            {
                var alarmDate = AlarmStatus.AlarmDetails[alarmType];
                if (alarmDate.HasValue)
                {
                    var createdAt = alarmDate.GetValueOrDefault();
                    yield return AlarmDetailToProtoBuf(alarmType, createdAt);
                }
            }
        }

        private IEnumerable<TelemetryStateBaseStationLunarSearchStatus> SearchStatusToList()
        {
            foreach (var item in AlarmStatus.Searchers)
                yield return SearchStatusToProtoBuf(item);
        }

        /// <summary>
        /// Sets a detail entry for every LunarAlarmType: the creation time of the first matching
        /// detail in the message, or null. An alarm that no longer appears therefore has its stored
        /// time cleared instead of kept.
        /// </summary>
        private void ReadAlarmDetailsFromProtoBuf(ILunarAlarmStatus status,
            TelemetryStateBaseStationLunar protoBuf)
        {
            EnumExtensions.ForEach<LunarAlarmType>(
                alarmType =>
                {
                    var telemetryStateBaseStationLunarAlarmType =
                        _alarmTypesDictionary.FirstOrDefault(i => i.Item2.Equals(alarmType))?.Item1;
                    var date =
                        protoBuf.alarm_status.alarms_active_details.FirstOrDefault(
                            i => i.alarm.Equals(telemetryStateBaseStationLunarAlarmType));
                    status.AlarmDetails[alarmType] = date == null ? null : date.created_at.ToNullableDateTime();
                });
        }

        /// <summary>
        /// Syncs searchers by serial number in three steps. First, local entries missing from the
        /// message are removed and disposed. Next, the remaining entries are updated in place.
        /// Last, entries that appear only in the message are added. The update step uses First,
        /// which relies on the removal step having run, so every remaining local serial has a
        /// match.
        /// </summary>
        private void ReadSearchStatusFromProtoBuf(ILunarAlarmStatus status,
            TelemetryStateBaseStationLunar protoBuf)
        {
            (status.Searchers.Any()
                ? status.Searchers.Where(
                    localItem =>
                        protoBuf.alarm_status.searcher_status.All(
                            remoteItem => localItem.SerialNumber != remoteItem.serial_number)).ToList()
                : status.Searchers.ToList())
                .ForEach(removedItem =>
                {
                    // Removed from the collection before it is disposed, so the collection never
                    // holds a disposed entry.
                    status.Searchers.Remove(removedItem);
                    removedItem.Dispose();
                });

            status.Searchers.ForEach(localItem =>
            {
                var remoteItem =
                    protoBuf.alarm_status.searcher_status.First(remote => localItem.SerialNumber == remote.serial_number);
                SearchStatusFromProtoBuf(localItem, remoteItem);
            });

            protoBuf.alarm_status.searcher_status.Where(
                remoteItem => status.Searchers.All(localItem => localItem.SerialNumber != remoteItem.serial_number))
                .ForEach(remoteItem =>
                {
                    // New searchers are created fresh; existing ones keep their instances so that
                    // references held elsewhere stay valid.
                    var searchTargetStatus = new LunarSearchStatus();
                    SearchStatusFromProtoBuf(searchTargetStatus, remoteItem);
                    status.Searchers.Add(searchTargetStatus);
                });
        }

        #region Evacuation

        /// <summary>
        /// Window in milliseconds during which a recent evacuation change is protected from
        /// incoming values; subclasses may override it.
        /// </summary>
        protected virtual int EvacuationChangedTimeoutInMSec => 30 * 1000;

        /// <summary>
        /// Set to the current time on each evacuation change and reset to MinValue when a
        /// deserialized value passes the filter.
        /// </summary>
        private DateTime _evacuationChangedAt;

        /// <summary>
        /// Within the timeout window after a change, two kinds of incoming value are dropped: any
        /// value above NONE while the current state is NONE, and any value below a current state
        /// that is above NONE. For example, ten seconds after a local change to CONFIRMED, a
        /// message still carrying NONE is ignored. Outside the window, or for any other value, the
        /// new state is applied.
        /// </summary>
        private void SetEvacuationWithTimeoutCheck(TelemetryStateLunarEvacuation evacuation,
            TelemetryDataSource dataSource)
        {
            Logger.Trace(FormatLogText(this, "Evacuation was changed: {0}s ago", DateTime.Now.Subtract(_evacuationChangedAt).Seconds));
            if (!_evacuationChangedAt.IsOlderThan(EvacuationChangedTimeoutInMSec))
            {
                if (Evacuation.Equals(TelemetryStateLunarEvacuation.LUNAR_NONE) && evacuation > TelemetryStateLunarEvacuation.LUNAR_NONE)
                {
                    return;
                }
                if (Evacuation > TelemetryStateLunarEvacuation.LUNAR_NONE && Evacuation > evacuation)
                {
                    Logger.Trace(FormatLogText(this, "Ignore setting Evacuation from {0} to {1}", Evacuation.ToString(), evacuation.ToString()));
                    return;
                }
            }
            // Closes the window before applying. If the value then differs,
            // SetEvacuationFromSource stamps the time again and the window restarts; if it is
            // equal, the window stays closed.
            _evacuationChangedAt = DateTime.MinValue;
            SetEvacuationFromSource(evacuation, dataSource);
        }

        /// <summary>
        /// Resizes the local list to the message's count, adding fresh entries or removing from the
        /// end, then overwrites each entry in place by index.
        /// </summary>
        private void ReadEvacuationHistoryFromProtoBuf(TelemetryStateBaseStationLunar protoBuf)
        {
            while (protoBuf.evacuation_history.Count > EvacuationHistory.Count)
                EvacuationHistory.Add(new EvacuationHistory());

            while (protoBuf.evacuation_history.Count < EvacuationHistory.Count)
                EvacuationHistory.RemoveAt(EvacuationHistory.Count - 1);

            for (int i = 0; i < EvacuationHistory.Count; i++)
                FromProtoBuf(EvacuationHistory[i] as EvacuationHistory,
                    protoBuf.evacuation_history[i]);
        }

        /// <summary>
        /// Starts a new entry when the list is empty or the last entry already has ResetAt, then
        /// stamps the stage that matches the new state. NONE stamps ResetAt, which closes the
        /// entry. For example, REQUESTED, CONFIRMED, NONE fill one entry, and a later REQUESTED
        /// opens a second.
        /// </summary>
        private void UpdateEvacuationHistory(TelemetryStateLunarEvacuation newState)
        {
            using (WriteLock.Acquire())
            {
                if (!EvacuationHistory.Any() || EvacuationHistory.Last().ResetAt.HasValue)
                    EvacuationHistory.Add(new EvacuationHistory());

                if (EvacuationHistory.Any())
                {
                    switch (newState)
                    {
                        case TelemetryStateLunarEvacuation.LUNAR_NONE:
                            EvacuationHistory.Last().ResetAt = DateTime.Now;
                            break;
                        case TelemetryStateLunarEvacuation.LUNAR_REQUESTED:
                            EvacuationHistory.Last().RequestedAt = DateTime.Now;
                            break;
                        case TelemetryStateLunarEvacuation.LUNAR_RECEIVED:
                            EvacuationHistory.Last().ReceivedAt = DateTime.Now;
                            break;
                        case TelemetryStateLunarEvacuation.LUNAR_CONFIRMED:
                            EvacuationHistory.Last().ConfirmedAt = DateTime.Now;
                            break;
                        default:
                            Logger.Error(FormatLogText(this, "Adding unknown evacuation state to history: {0}", newState));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// History and the change time are recorded only when the value actually differs, before
        /// the property itself is set and reported.
        /// </summary>
        protected virtual void SetEvacuationFromSource(TelemetryStateLunarEvacuation value, TelemetryDataSource dataSource)
        {
            if (_evacuation != value)
            {
                _evacuationChangedAt = DateTime.Now;
                UpdateEvacuationHistory(value);
            }
            Logger.Trace(FormatLogText(this, "Setting Evacuation: {0} -> {1}", _evacuation.ToString(), value.ToString()));
            SetPropertyIfChanged(() => Evacuation, ref _evacuation, value, dataSource);
        }

        #endregion

        #region ParCheck

        /// <summary>
        /// PAR check counterpart of the evacuation timeout window.
        /// </summary>
        protected virtual int ParCheckChangedTimeoutInMSec => 30 * 1000;
        /// <summary>
        /// Set on each PAR check change and reset to MinValue once a deserialized value passes the
        /// filter.
        /// </summary>
        private DateTime _parCheckChangedAt;

        /// <summary>
        /// Same filter as for evacuation. Within the window, a value above NONE is dropped while
        /// the current state is NONE, and a value below a current state above NONE is dropped. For
        /// example, a message carrying NONE shortly after a local change to REQUESTED is ignored.
        /// </summary>
        private void SetParCheckWithTimeoutCheck(TelemetryStateLunarParCheck parCheck,
            TelemetryDataSource dataSource)
        {
            Logger.Trace(FormatLogText(this, "PAR check was changed: {0}s ago", DateTime.Now.Subtract(_parCheckChangedAt).Seconds));
            if (!_parCheckChangedAt.IsOlderThan(ParCheckChangedTimeoutInMSec))
            {
                if (ParCheck.Equals(TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_NONE) && parCheck > TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_NONE)
                {
                    return;
                }
                if (ParCheck > TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_NONE && ParCheck > parCheck)
                {
                    Logger.Trace(FormatLogText(this, "Ignore setting PAR check from {0} to {1}", ParCheck.ToString(), parCheck.ToString()));
                    return;
                }
            }
            // Closes the window; SetParCheckFromSource reopens it if the value actually changes.
            _parCheckChangedAt = DateTime.MinValue;
            SetParCheckFromSource(parCheck, dataSource);
        }

        /// <summary>
        /// Same resize-then-overwrite approach as the evacuation history, so the local list mirrors
        /// the message index by index.
        /// </summary>
        private void ReadParCheckHistoryFromProtoBuf(TelemetryStateBaseStationLunar protoBuf)
        {
            while (protoBuf.par_check_history.Count > ParCheckHistory.Count)
                ParCheckHistory.Add(new ParCheckHistory());

            while (protoBuf.par_check_history.Count < ParCheckHistory.Count)
                ParCheckHistory.RemoveAt(ParCheckHistory.Count - 1);

            for (int i = 0; i < ParCheckHistory.Count; i++)
                FromProtoBuf(ParCheckHistory[i] as ParCheckHistory,
                    protoBuf.par_check_history[i]);
        }

        /// <summary>
        /// A new entry is opened when the list is empty or the last entry has ClearedAt. NONE
        /// stamps ClearedAt and so closes the entry, and NO_RESPONSE has its own stamp.
        /// </summary>
        private void UpdateParCheckHistory(TelemetryStateLunarParCheck newState)
        {
            using (WriteLock.Acquire())
            {
                if (!ParCheckHistory.Any() || ParCheckHistory.Last().ClearedAt.HasValue)
                    ParCheckHistory.Add(new ParCheckHistory());

                if (ParCheckHistory.Any())
                {
                    switch (newState)
                    {
                        case TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_NONE:
                            ParCheckHistory.Last().ClearedAt = DateTime.Now;
                            break;
                        case TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_REQUESTED:
                            ParCheckHistory.Last().RequestedAt = DateTime.Now;
                            break;
                        case TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_RECEIVED:
                            ParCheckHistory.Last().ReceivedAt = DateTime.Now;
                            break;
                        case TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_CONFIRMED:
                            ParCheckHistory.Last().ConfirmedAt = DateTime.Now;
                            break;
                        case TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_NO_RESPONSE:
                            ParCheckHistory.Last().NoResponseAt = DateTime.Now;
                            break;
                        default:
                            Logger.Error(FormatLogText(this, "Adding unknown PAR check state to history: {0}", newState));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// History and the change time are updated only on a real change; the property is then set
        /// with the given data source.
        /// </summary>
        protected virtual void SetParCheckFromSource(TelemetryStateLunarParCheck value, TelemetryDataSource dataSource)
        {
            if (_parCheck != value)
            {
                _parCheckChangedAt = DateTime.Now;
                UpdateParCheckHistory(value);
            }
            Logger.Trace(FormatLogText(this, "Setting PAR check: {0} -> {1}", _parCheck.ToString(), value.ToString()));
            SetPropertyIfChanged(() => ParCheck, ref _parCheck, value, dataSource);
        }

        #endregion

        #endregion

        #endregion

        #region Helpers

        /// <summary>
        /// Prefixes the text with the station formatted by string.Format, so every log line names
        /// the Lunar it concerns.
        /// </summary>
        protected string FormatLogText(ILunar lunar, string text)
        {
            return string.Format("Lunar [{0}]: {1}", lunar, text);
        }

        /// <summary>
        /// Formats the arguments first, then adds the station prefix.
        /// </summary>
        protected string FormatLogText(ILunar lunar, string format, params object[] args)
        {
            return FormatLogText(lunar, string.Format(format, args));
        }

        #endregion
    }
}

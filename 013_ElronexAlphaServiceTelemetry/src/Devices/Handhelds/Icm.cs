/*
 * Holds the live telemetry state of one handheld unit and keeps that state consistent as values
 * arrive from property setters, device status flags and protobuf snapshots. Stored properties are
 * read under ReadLock and written under WriteLock or through SetPropertyIfChanged. Evacuation is
 * held both in _evacuation and in two status flag bits: the DeviceStatus getter rebuilds the bits
 * from Evacuation, SetDeviceStatus rebuilds Evacuation from the bits, and a 30 second window after
 * each change filters which incoming evacuation or PAR check values may replace the current one.
 * The incident stage is never stored; it is read from a chain of timestamps, which
 * SetIncidentState rewrites stage by stage and clamps into order. ToProtoBuf and FromProtoBuf copy
 * the whole state to and from TelemetryStateIcmBase, and FromProtoBuf merges collections into the
 * existing instances instead of replacing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elronex.AlphaService.Messages.Helper;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
    /// <summary>
    /// Subclasses supply the capability flags and Clone. They can veto or observe manual incident
    /// changes through SupportSetIncidentState, LogSetIncidentState and ManualChangedIncidentState,
    /// and can override how evacuation and PAR check values are stored.
    /// </summary>
    public abstract class Icm : DeviceBase, IIcm
    {
        private Logger _logger;

        private Guid _id;
        private TelemetryStateIcmEvacuation _evacuation;
        private TelemetryStateIcmParCheck _parCheck;
        private string _firefighterName;
        private string _teamName;
        private Guid? _teamId;
        /// <summary>
        /// Time of the last real change of the evacuation value. SetEvacuationWithTimeoutCheck
        /// resets it to DateTime.MinValue whenever it accepts a value, and a new instance also
        /// starts at that default, so a unit with no recent change is never inside the filter
        /// window.
        /// </summary>
        private DateTime _evacuationChangedAt;
        /// <summary>
        /// Length of the evacuation filter window: 30000 ms, that is 30 seconds, during which
        /// SetEvacuationWithTimeoutCheck may drop incoming values.
        /// </summary>
        private const int EVACUATION_CHANGED_TIMEOUT_IN_MSEC = 30000;
        /// <summary>
        /// The same timestamp and 30 second window for PAR check, used by
        /// SetParCheckWithTimeoutCheck and restarted by SetParCheckFromSource.
        /// </summary>
        private DateTime _parCheckChangedAt;
        private const int PARCHECK_CHANGED_TIMEOUT_IN_MSEC = 30000;
        private string _seat_number;
        private DateTime? _startedAt;
        private DateTime? _currentStatusReceivedAt;
        private DateTime? _lostLinkRecognizedAt;
        private DateTime? _startBreathingRecognizedAt;
        private DateTime? _pressureCalculatedAt;
        private TimeSpan _remainingTime;
        private TelemetryStateIcmDeviceType _deviceType;
        private Int32 _deviceFeatures;
        /// <summary>
        /// Raw flags as last set. The DeviceStatus getter does not return these unchanged; it swaps
        /// in evacuation bits derived from _evacuation.
        /// </summary>
        private IcmStatusFlag _deviceStatus;
        private DateTime? _incidentStartedAt;
        private DateTime? _onWayHomeStartedAt;
        private DateTime? _locationReachedAt;
        private DateTime? _finishedAt;
        private TelemetryStateIcmState _state;
        private TelemetryStateIcmPassAlarm _passAlarm;

        /// <summary>
        /// Each instance gets a fresh Guid, which FromProtoBuf later overwrites with the received
        /// one. All five collections are given the same Lock object from the base class.
        /// </summary>
        protected Icm()
        {
            _id = Guid.NewGuid();

            Peripherals = ThreadSafeObservableCollection<IPeripheral>.WithoutDispatcher(Lock);
            Notifications = ThreadSafeObservableCollection<INotification>.WithoutDispatcher(Lock);
            EvacuationHistory = ThreadSafeObservableCollection<IEvacuationHistory>.WithoutDispatcher(Lock);
            ParCheckHistory = ThreadSafeObservableCollection<IParCheckHistory>.WithoutDispatcher(Lock);
            Events = ThreadSafeObservableCollection<IIcmEvent>.WithoutDispatcher(Lock);
        }

        /// <summary>
        /// Resolved lazily from GetType(), so a subclass logs under its own runtime type rather
        /// than under Icm.
        /// </summary>
        protected Logger Logger
        {
            get { return _logger ?? (_logger = NLogManager.GetLogger(GetType())); }
        }

        public Guid Id
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _id;
                }
            }
        }

        public string FirefighterName
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _firefighterName;
                }
            }

            set
            {
                SetPropertyIfChanged(() => FirefighterName, ref _firefighterName, value);
            }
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

            set
            {
                SetPropertyIfChanged(() => TeamName, ref _teamName, value);
            }
        }

        public abstract bool CanEvacuate { get; }
        public abstract bool CanConfirmEvacuation { get; }
        public abstract bool CanRequestParCheck { get; }
        public abstract bool CanConfirmParCheck { get; }

        public string SeatNumber
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _seat_number;
                }
            }

            set
            {
                SetPropertyIfChanged(() => SeatNumber, ref _seat_number, value);
            }
        }

        /// <summary>
        /// Assignment goes through SetEvacuationFromSource with ByProperty, so a direct assignment
        /// skips the 30 second filter. When the value differs, it still restarts the window and
        /// records the step in EvacuationHistory.
        /// </summary>
        public TelemetryStateIcmEvacuation Evacuation
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _evacuation;
                }
            }

            set
            {
                SetEvacuationFromSource(value, TelemetryDataSource.ByProperty);
            }
        }

        /// <summary>
        /// As with Evacuation, a direct assignment skips the filter but restarts the PAR check
        /// window and records history when the value changes.
        /// </summary>
        public TelemetryStateIcmParCheck ParCheck
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _parCheck;
                }
            }

            set
            {
                SetParCheckFromSource(value, TelemetryDataSource.ByProperty);
            }
        }

        public TelemetryStateIcmPassAlarm PassAlarm
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _passAlarm;
                }
            }

            set
            {
                SetPropertyIfChanged(() => PassAlarm, ref _passAlarm, value);
            }
        }

        public TelemetryStateIcmState State
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _state;
                }
            }

            // After a change, LostLinkRecognizedAt is kept in step with HasLostLink. It is stamped
            // with the current time when the state enters any of the three link-lost states and
            // cleared when it leaves them. A move between two link-lost states, for example LAN to
            // USB, keeps the first timestamp, because neither condition holds.
            set
            {
                using (WriteLock.Acquire())
                {
                    if (_state != value)
                    {
                        var oldState = _state;
                        OnPropertyChanging(() => State, oldState, value);
                        _state = value;
                        OnPropertyChanged(() => State, oldState, value);

                        if (LostLinkRecognizedAt.HasValue && !HasLostLink)
                        {
                            LostLinkRecognizedAt = null;
                        }
                        else if (!LostLinkRecognizedAt.HasValue && HasLostLink)
                        {
                            LostLinkRecognizedAt = DateTime.Now;
                        }
                    }
                }
            }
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

            set
            {
                SetTeamId(value, TelemetryDataSource.ByProperty);
            }
        }

        /// <summary>
        /// Derived from timestamps, checking the latest stage first: FinishedAt, then
        /// OnWayHomeStartedAt, IncidentStartedAt, StartBreathingRecognizedAt and StartedAt. With
        /// StartedAt and IncidentStartedAt set but OnWayHomeStartedAt and FinishedAt null, the
        /// result is OnLocation whatever StartBreathingRecognizedAt holds. LocationReachedAt plays
        /// no part.
        /// </summary>
        public IcmIncidentState IncidentState
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    if (FinishedAt.HasValue)
                    {
                        return IcmIncidentState.Finished;
                    }

                    if (OnWayHomeStartedAt.HasValue)
                    {
                        return IcmIncidentState.OnWayBack;
                    }

                    if (IncidentStartedAt.HasValue)
                    {
                        return IcmIncidentState.OnLocation;
                    }

                    if (StartBreathingRecognizedAt.HasValue)
                    {
                        return IcmIncidentState.StartedBreathing;
                    }

                    if (StartedAt.HasValue)
                    {
                        return IcmIncidentState.Activated;
                    }

                    return IcmIncidentState.None;
                }
            }
        }

        /// <summary>
        /// Always returns None in this class.
        /// </summary>
        public IcmSetIncidentState IncidentStateSetBy
        {
            get { return IcmSetIncidentState.None; }
        }

        public DateTime? StartedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _startedAt;
                }
            }

            // Also raises a change for Duration, because Duration is computed from StartedAt. The
            // IncidentStartedAt setter does the same for the same reason.
            set
            {
                using (WriteLock.Acquire())
                {
                    if (_startedAt != value)
                    {
                        OnPropertyChanging(() => StartedAt, _startedAt, value);
                        _startedAt = value;
                        OnPropertyChanged(() => StartedAt, value);
                        OnPropertyChanged(() => Duration);
                    }
                }
            }
        }

        public DateTime? CurrentStatusReceivedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _currentStatusReceivedAt;
                }
            }

            set
            {
                SetPropertyIfChanged(() => CurrentStatusReceivedAt, ref _currentStatusReceivedAt, value);
            }
        }

        public DateTime? LostLinkRecognizedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _lostLinkRecognizedAt;
                }
            }

            set
            {
                SetPropertyIfChanged(() => LostLinkRecognizedAt, ref _lostLinkRecognizedAt, value);
            }
        }

        public DateTime? StartBreathingRecognizedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _startBreathingRecognizedAt;
                }
            }

            set
            {
                SetPropertyIfChanged(() => StartBreathingRecognizedAt, ref _startBreathingRecognizedAt, value);
            }
        }

        public DateTime? PressureCalculatedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _pressureCalculatedAt;
                }
            }

            set
            {
                SetPropertyIfChanged(() => PressureCalculatedAt, ref _pressureCalculatedAt, value);
            }
        }

        /// <summary>
        /// Set by StartBreathing from the cylinder and by FromProtoBuf. GetCorrectedRemainingTime
        /// reads it minus the running seconds correction.
        /// </summary>
        public TimeSpan RemainingTime
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _remainingTime;
                }
            }

            set
            {
                SetPropertyIfChanged(() => RemainingTime, ref _remainingTime, value);
            }
        }

        public TelemetryStateIcmDeviceType DeviceType
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _deviceType;
                }
            }

            set
            {
                SetPropertyIfChanged(() => DeviceType, ref _deviceType, value);
            }
        }

        public Int32 DeviceFeatures
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _deviceFeatures;
                }
            }

            set
            {
                SetPropertyIfChanged(() => DeviceFeatures, ref _deviceFeatures, value);
            }
        }

        /// <summary>
        /// Time from StartedAt to IncidentStartedAt, null unless both are set. StartedAt 10:00 and
        /// IncidentStartedAt 10:07 give 7 minutes. If IncidentStartedAt is the earlier of the two,
        /// the span is negative.
        /// </summary>
        public TimeSpan? Duration
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return (StartedAt.HasValue && IncidentStartedAt.HasValue) ? IncidentStartedAt - StartedAt : (TimeSpan?)null;
                }
            }
        }

        public DateTime? IncidentStartedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _incidentStartedAt;
                }
            }

            set
            {
                using (WriteLock.Acquire())
                {
                    if (_incidentStartedAt != value)
                    {
                        OnPropertyChanging(() => IncidentStartedAt, _incidentStartedAt, value);
                        _incidentStartedAt = value;
                        OnPropertyChanged(() => IncidentStartedAt, value);
                        OnPropertyChanged(() => Duration);
                    }
                }
            }
        }

        public DateTime? OnWayHomeStartedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _onWayHomeStartedAt;
                }
            }

            set
            {
                using (WriteLock.Acquire())
                {
                    SetPropertyIfChanged(() => OnWayHomeStartedAt, ref _onWayHomeStartedAt, value);
                }
            }
        }

        public DateTime? LocationReachedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _locationReachedAt;
                }
            }

            set
            {
                using (WriteLock.Acquire())
                {
                    SetPropertyIfChanged(() => LocationReachedAt, ref _locationReachedAt, value);
                }
            }
        }

        public DateTime? FinishedAt
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _finishedAt;
                }
            }

            set
            {
                using (WriteLock.Acquire())
                {
                    SetPropertyIfChanged(() => FinishedAt, ref _finishedAt, value);
                }
            }
        }

        public IcmStatusFlag DeviceStatus
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    // Returns the stored flags with the two evacuation bits replaced by ones
                    // derived from Evacuation, so readers see the evacuation state even when the
                    // raw flags disagree. Example: stored flags carry EVACUATION_ALARM_RECEIVED
                    // while Evacuation is CONFIRMED, and the result carries only
                    // EVACUATION_ALARM_CONFIRMED. With Evacuation NONE or REQUESTED, neither bit
                    // is set.
                    IcmStatusFlag result = _deviceStatus;
                    
                    // first remove confirmed and requested evacuation
                    result = result.Remove(IcmStatusFlag.EVACUATION_ALARM_CONFIRMED);
                    result = result.Remove(IcmStatusFlag.EVACUATION_ALARM_RECEIVED);
                    
                    // then add from telemetry state
                    if (Evacuation == TelemetryStateIcmEvacuation.CONFIRMED)
                    {
                        result = result.Add(IcmStatusFlag.EVACUATION_ALARM_CONFIRMED);
                    }
                    
                    if (Evacuation == TelemetryStateIcmEvacuation.RECEIVED)
                    {
                        result = result.Add(IcmStatusFlag.EVACUATION_ALARM_RECEIVED);
                    }

                    return result;
                }
            }

            // Goes through SetDeviceStatus with ByProperty, which also re-derives Evacuation and
            // PassAlarm from the new flags.
            set
            {
                SetDeviceStatus(value, TelemetryDataSource.ByProperty);
            }
        }

        /// <summary>
        /// Filters an incoming evacuation value during the 30 second window after the last change,
        /// then stores it through SetEvacuationFromSource. Inside the window, a value is dropped
        /// when the current state is NONE and the incoming one is above zero, or when the current
        /// state is above zero and above the incoming one. The comparison therefore depends on the
        /// numeric order of the enum members. Outside the window every value passes.
        /// </summary>
        private void SetEvacuationWithTimeoutCheck(TelemetryStateIcmEvacuation value, TelemetryDataSource dataSource)
        {
            Logger.Trace(FormatLogText(this, "Evacuation was changed: {0}s ago", DateTime.Now.Subtract(_evacuationChangedAt).Seconds));
            if (!_evacuationChangedAt.IsOlderThan(EVACUATION_CHANGED_TIMEOUT_IN_MSEC))
            {
                if (Evacuation.Equals(TelemetryStateIcmEvacuation.NONE) && value > 0)
                {
                    return;
                }
                if (Evacuation > 0 && Evacuation > value)
                {
                    Logger.Trace(FormatLogText(this, "Ignore setting Evacuation from {0} to {1}", Evacuation.ToString(), value.ToString()));
                    return;
                }
            }
            
            // The timestamp is cleared before storing, so an accepted value equal to the current
            // one leaves the window closed. SetEvacuationFromSource reopens it only when the value
            // really changes.
            _evacuationChangedAt = DateTime.MinValue;
            SetEvacuationFromSource(value, dataSource);
        }

        /// <summary>
        /// The same filter as SetEvacuationWithTimeoutCheck, applied to PAR check with
        /// PAR_CHECK_NONE as the floor. Inside the window, a move away from PAR_CHECK_NONE is
        /// dropped, as is a move to a lower value.
        /// </summary>
        private void SetParCheckWithTimeoutCheck(TelemetryStateIcmParCheck value, TelemetryDataSource dataSource)
        {
            Logger.Trace(FormatLogText(this, "PAR check was changed: {0}s ago", DateTime.Now.Subtract(_parCheckChangedAt).Seconds));
            
            if (!_parCheckChangedAt.IsOlderThan(PARCHECK_CHANGED_TIMEOUT_IN_MSEC))
            {
                if (ParCheck.Equals(TelemetryStateIcmParCheck.PAR_CHECK_NONE) && value > TelemetryStateIcmParCheck.PAR_CHECK_NONE)
                {
                    return;
                }
                if (ParCheck > TelemetryStateIcmParCheck.PAR_CHECK_NONE && ParCheck > value)
                {
                    Logger.Trace(FormatLogText(this, "Ignore setting PAR check from {0} to {1}", ParCheck.ToString(), value.ToString()));
                    return;
                }
            }
            
            // As with evacuation, the window is cleared first and reopened by
            // SetParCheckFromSource only if the stored value changes.
            _parCheckChangedAt = DateTime.MinValue;
            SetParCheckFromSource(value, dataSource);
        }

        private void SetDeviceStatus(IcmStatusFlag value, TelemetryDataSource dataSource)
        {
            using (WriteLock.Acquire())
            {
                if (_deviceStatus != value)
                {
                    // oldValue is read through the DeviceStatus getter, so the notifications carry
                    // the merged view. The change test above compares the raw stored flags
                    // instead.
                    var oldValue = DeviceStatus;
                    OnPropertyChanging(() => DeviceStatus, oldValue, value, dataSource);
                    _deviceStatus = value;
                    OnPropertyChanged(() => DeviceStatus, oldValue, value, dataSource);
                }

                // Deserialized snapshots skip this step because FromProtoBuf sets the evacuation
                // state from its own field. Otherwise the confirmed bit wins over the received
                // bit. With neither bit set, Evacuation drops to NONE unless it is REQUESTED,
                // which has no bit of its own and would otherwise be cleared by every status
                // update. Each path still passes the 30 second filter.
                if (dataSource != TelemetryDataSource.ByDeserialization)
                {
                    if (_deviceStatus.Contains(IcmStatusFlag.EVACUATION_ALARM_CONFIRMED))
                    {
                        Logger.Trace(FormatLogText(this, "DeviceState change: Evacuation alarm confirmed flag set"));
                        SetEvacuationWithTimeoutCheck(TelemetryStateIcmEvacuation.CONFIRMED, dataSource);
                    }
                    else if (_deviceStatus.Contains(IcmStatusFlag.EVACUATION_ALARM_RECEIVED))
                    {
                        Logger.Trace(FormatLogText(this, "DeviceState change: Evacuation alarm received flag set"));
                        SetEvacuationWithTimeoutCheck(TelemetryStateIcmEvacuation.RECEIVED, dataSource);
                    }
                    else if (Evacuation != TelemetryStateIcmEvacuation.REQUESTED)
                    {
                        Logger.Trace(FormatLogText(this, "DeviceState change: no Evacuation alarm flag set and Evacuation={0} (not REQUESTED)", Evacuation.ToString()));
                        SetEvacuationWithTimeoutCheck(TelemetryStateIcmEvacuation.NONE, dataSource);
                    }
                }

                // PassAlarm is derived on every call, deserialization included. Either of the
                // first two flags gives ACKNOWLEDGE_REQUESTED; otherwise FLASH_LIGHT gives
                // CONFIRMED_ON_BASE; otherwise the result is NOTHING. The first branch wins when
                // both kinds of flag are present.
                if (_deviceStatus.Contains(IcmStatusFlag.ESCAPE_ACCEPTANCE_BUTTON_DISABLE_BIT) || _deviceStatus.Contains(IcmStatusFlag.STATUS_LAMP_SELF_CHECK_RESULT))
                {
                    PassAlarm = TelemetryStateIcmPassAlarm.ACKNOWLEDGE_REQUESTED;
                }
                else if (_deviceStatus.Contains(IcmStatusFlag.FLASH_LIGHT))
                {
                    PassAlarm = TelemetryStateIcmPassAlarm.CONFIRMED_ON_BASE;
                }
                else
                {
                    PassAlarm = TelemetryStateIcmPassAlarm.NOTHING;
                }
            }
        }

        /// <summary>
        /// True only for the three LINK_LOST states. The State setter uses this to maintain
        /// LostLinkRecognizedAt.
        /// </summary>
        public bool HasLostLink
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return State.IsIn(
                        TelemetryStateIcmState.LINK_LOST_LAN,
                        TelemetryStateIcmState.LINK_LOST_LONG_RANGE,
                        TelemetryStateIcmState.LINK_LOST_USB);
                }
            }
        }

        /// <summary>
        /// Parses a device name case-insensitively, so "tic" and "TIC" both give Tic, and unknown
        /// names return null. Enum.TryParse also accepts numeric strings.
        /// </summary>
        public static IcmAddableDevices? IcmAddableDevice(string addedDevice)
        {
            IcmAddableDevices ret;

            if (Enum.TryParse(addedDevice, true, out ret))
            {
                return ret;
            }

            return null;
        }

        /// <summary>
        /// Public entry that lets callers tag the change with a data source. The TeamId setter
        /// passes ByProperty.
        /// </summary>
        public void SetTeamId(Guid? newTeamId, TelemetryDataSource dataSource)
        {
            SetPropertyIfChanged(() => TeamId, ref _teamId, newTeamId, dataSource);
        }

        /// <summary>
        /// A null argument is ignored. Otherwise the accessory is stamped with the current time.
        /// </summary>
        public void AddDevice(IcmAddableDevices? addableDevice)
        {
            if (addableDevice != null)
            {
                AddDevice(addableDevice.Value, DateTime.Now);
            }
        }

        /// <summary>
        /// These five fields hold the time each accessory was added, with null meaning not
        /// attached. AddDevice writes them, RemoveDevice clears them, and ToProtoBuf and
        /// FromProtoBuf carry them.
        /// </summary>
        private DateTime? hasTic;
        public DateTime? HasTic
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return hasTic;
                }
            }

            set
            {
                SetPropertyIfChanged(() => HasTic, ref hasTic, value);
            }
        }

        private DateTime? hasEscape;
        public DateTime? HasEscape
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return hasEscape;
                }
            }

            set
            {
                SetPropertyIfChanged(() => HasEscape, ref hasEscape, value);
            }
        }

        private DateTime? hasSecondman;
        public DateTime? HasSecondman
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return hasSecondman;
                }
            }

            set
            {
                SetPropertyIfChanged(() => HasSecondman, ref hasSecondman, value);
            }
        }

        private DateTime? hasPortable;
        public DateTime? HasPortable
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return hasPortable;
                }
            }

            set
            {
                SetPropertyIfChanged(() => HasPortable, ref hasPortable, value);
            }
        }

        private DateTime? hasChemicalProtectionSuite;
        public DateTime? HasChemicalProtectionSuite
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return hasChemicalProtectionSuite;
                }
            }

            set
            {
                SetPropertyIfChanged(() => HasChemicalProtectionSuite, ref hasChemicalProtectionSuite, value);
            }
        }

        /// <summary>
        /// Maps each accessory to its timestamp property, and values outside the five cases do
        /// nothing. Passing null as addedWhen clears the property just as RemoveDevice does.
        /// </summary>
        private void AddDevice(IcmAddableDevices addableDevice, DateTime? addedWhen)
        {
            switch (addableDevice)
            {
                case IcmAddableDevices.Escape:
                    HasEscape = addedWhen;
                    break;
                case IcmAddableDevices.Portable:
                    HasPortable = addedWhen;
                    break;
                case IcmAddableDevices.Secondman:
                    HasSecondman = addedWhen;
                    break;
                case IcmAddableDevices.Tic:
                    HasTic = addedWhen;
                    break;
                case IcmAddableDevices.ChemicalProtectionSuite:
                    HasChemicalProtectionSuite = addedWhen;
                    break;
            }
        }

        /// <summary>
        /// Null or unknown values leave all five properties unchanged.
        /// </summary>
        public void RemoveDevice(IcmAddableDevices? addableDevice)
        {
            if (addableDevice == null)
            {
                return;
            }
            switch (addableDevice)
            {
                case IcmAddableDevices.Escape:
                    HasEscape = null;
                    break;
                case IcmAddableDevices.Portable:
                    HasPortable = null;
                    break;
                case IcmAddableDevices.Secondman:
                    HasSecondman = null;
                    break;
                case IcmAddableDevices.Tic:
                    HasTic = null;
                    break;
                case IcmAddableDevices.ChemicalProtectionSuite:
                    HasChemicalProtectionSuite = null;
                    break;
            }
        }

        /// <summary>
        /// Returns the accessory's added time, or null when it is not attached, when the argument
        /// is null, or when the value is outside the five cases.
        /// </summary>
        public DateTime? HasIcmAddableDevice(IcmAddableDevices? addableDevice)
        {
            if (addableDevice == null)
            {
                return null;
            }
            switch (addableDevice)
            {
                case IcmAddableDevices.Escape:
                    return HasEscape;
                case IcmAddableDevices.Portable:
                    return HasPortable;
                case IcmAddableDevices.Secondman:
                    return HasSecondman;
                case IcmAddableDevices.Tic:
                    return HasTic;
                case IcmAddableDevices.ChemicalProtectionSuite:
                    return HasChemicalProtectionSuite;
            }
            return null;
        }

        /// <summary>
        /// Raised from Dispose through OnDisposing and OnDisposed.
        /// </summary>
        public event EventHandler Disposing;
        public event EventHandler Disposed;

        /// <summary>
        /// Builds "id=..." and, when FirefighterName has non-blank text, "firefighter=..." on
        /// separate lines, then trims them and joins them with " / ". FormatLogText embeds this
        /// text, so log lines read "Icm [id=... / firefighter=...]: message".
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine(String.Format("id={0}", Id));
            if (!String.IsNullOrWhiteSpace(FirefighterName))
            {
                builder.AppendLine(String.Format("firefighter={0}", FirefighterName));
            }

            return builder.Length == 0 ? base.ToString() : builder.ToString().Trim().Replace(Environment.NewLine, " / ");
        }

        /// <summary>
        /// The first ICylinder in this collection feeds StartBreathing and is kept in sync with the
        /// snapshot by the two cylinder protobuf helpers.
        /// </summary>
        public ThreadSafeObservableCollection<IPeripheral> Peripherals { get; private set; }

        public ThreadSafeObservableCollection<INotification> Notifications { get; private set; }

        /// <summary>
        /// One entry per evacuation cycle. Entries are appended by UpdateEvacuationHistory and
        /// overwritten by index in ReadEvacuationHistoryFromProtoBuf.
        /// </summary>
        public ThreadSafeObservableCollection<IEvacuationHistory> EvacuationHistory { get; private set; }

        public ThreadSafeObservableCollection<IParCheckHistory> ParCheckHistory { get; private set; }

        public ThreadSafeObservableCollection<IIcmEvent> Events { get; private set; }

        /// <summary>
        /// StartedAt is only ever filled in or moved earlier. With StartedAt at 10:05, breathing at
        /// 10:02 sets it to 10:02, while breathing at 10:08 leaves 10:05.
        /// StartBreathingRecognizedAt is always overwritten. RemainingTime is recomputed only when
        /// a cylinder is attached, so without one the previous value remains.
        /// </summary>
        public void StartBreathing(DateTime timeOfBreathing)
        {
            if (!StartedAt.HasValue || StartedAt > timeOfBreathing)
            {
                StartedAt = timeOfBreathing;
            }
            
            StartBreathingRecognizedAt = timeOfBreathing;

            var cylinder = Peripherals.FirstOfTypeOrNull<ICylinder>();

            if (cylinder != null && cylinder.DeltaPressure.Psi != 0)
            {
                // Remaining minutes equal full pressure divided by pressure used per minute. For
                // example, 4500 / 150 gives 30 minutes. Math.Max stops a negative rate from
                // producing negative time; a zero rate leaves it unchanged.
                RemainingTime = TimeSpan.FromMinutes(Math.Max(0, cylinder.MaxPressure.Psi / cylinder.DeltaPressure.Psi));
            }
        }
        
        /// <summary>
        /// Clears the breathing and incident timestamps and zeroes RemainingTime, which brings
        /// IncidentState back to None unless StartedAt survives. StartedAt survives only for an
        /// IAlphaScout whose IsCompanionWithManuallyAttachedCylinder is true, leaving IncidentState
        /// at Activated.
        /// </summary>
        public void StopBreathing()
        {
            if (!(this is IAlphaScout) || 
                !((IAlphaScout)this).IsCompanionWithManuallyAttachedCylinder)
            {
                StartedAt = null;
            }
            
            StartBreathingRecognizedAt = null;
            IncidentStartedAt = null;
            OnWayHomeStartedAt = null;
            FinishedAt = null;
            RemainingTime = TimeSpan.Zero;
        }

        public abstract IIcm Clone(CloneType cloneType);

        /// <summary>
        /// On a real change, restarts the 30 second window and records the transition in
        /// EvacuationHistory before the value is stored; an unchanged value is only logged. Every
        /// evacuation write in this class passes through here, so an override sees them all.
        /// </summary>
        protected virtual void SetEvacuationFromSource(TelemetryStateIcmEvacuation value, TelemetryDataSource dataSource)
        {
            if (_evacuation != value)
            {
                _evacuationChangedAt = DateTime.Now;
                UpdateEvacuationHistory(value);
            }
            Logger.Trace(FormatLogText(this, "Setting Evacuation: {0} -> {1}", _evacuation.ToString(), value.ToString()));
            SetPropertyIfChanged(() => Evacuation, ref _evacuation, value, dataSource);
        }

        /// <summary>
        /// Mirrors SetEvacuationFromSource for PAR check: a real change restarts the window and
        /// records the step in ParCheckHistory before the value is stored.
        /// </summary>
        protected virtual void SetParCheckFromSource(TelemetryStateIcmParCheck value, TelemetryDataSource dataSource)
        {
            if (_parCheck != value) 
            {
                _parCheckChangedAt = DateTime.Now;
                UpdateParCheckHistory(value);
            }
            Logger.Trace(FormatLogText(this, "Setting PAR check: {0} -> {1}", _parCheck.ToString(), value.ToString()));
            SetPropertyIfChanged(() => ParCheck, ref _parCheck, value, dataSource);
        }

        /// <summary>
        /// Empty hook, called by SetIncidentState only when the requested stage differs from the
        /// one before.
        /// </summary>
        protected virtual void LogSetIncidentState()
        {
        }

        /// <summary>
        /// A subclass returns false to make SetIncidentState do nothing at all.
        /// </summary>
        protected virtual bool SupportSetIncidentState()
        {
            return true;
        }

        /// <summary>
        /// Empty hook, called after LogSetIncidentState with the requested stage, before the
        /// IncidentState change is raised.
        /// </summary>
        protected virtual void ManualChangedIncidentState(IcmIncidentState newIncidentState)
        {
        }

        /// <summary>
        /// Manually moves the unit to an incident stage by rewriting the timestamps IncidentState
        /// is derived from, together with the two stage flags in DeviceStatus. Stages after the
        /// target are cleared, the target's own timestamp is set to now, and earlier timestamps are
        /// pulled back so that none lies after the next stage. Each DeviceStatus assignment goes
        /// through SetDeviceStatus, so Evacuation and PassAlarm are re-derived along the way.
        /// </summary>
        public void SetIncidentState(IcmIncidentState newIncidentState)
        {
            if (!SupportSetIncidentState())
            {
                return;
            }

            using (WriteLock.Acquire())
            {
                // Read before any change, so that the hooks below fire only on a real stage
                // change.
                var oldState = IncidentState;

                switch (newIncidentState)
                {
                    // Clears every later stage and restarts the incident at the current time,
                    // discarding any earlier StartedAt.
                    case IcmIncidentState.Activated:
                        FinishedAt = null;
                        DeviceStatus = DeviceStatus.Remove(IcmStatusFlag.SELECTED_ACCESSORIES_END_BREATHING);
                        OnWayHomeStartedAt = null;
                        DeviceStatus = DeviceStatus.Remove(IcmStatusFlag.MANUALLY_CONSIDERED_ON_LOCATION);
                        LocationReachedAt = null;
                        IncidentStartedAt = null;
                        StartBreathingRecognizedAt = null;
                        StartedAt = DateTime.Now;
                        break;

                    // Unlike Activated, this calls StartBreathing, which keeps an earlier
                    // StartedAt and recomputes RemainingTime from the cylinder.
                    case IcmIncidentState.StartedBreathing:
                        FinishedAt = null;
                        DeviceStatus = DeviceStatus.Remove(IcmStatusFlag.SELECTED_ACCESSORIES_END_BREATHING);
                        OnWayHomeStartedAt = null;
                        DeviceStatus = DeviceStatus.Remove(IcmStatusFlag.MANUALLY_CONSIDERED_ON_LOCATION);
                        LocationReachedAt = null;
                        IncidentStartedAt = null;
                        StartBreathing(DateTime.Now);
                        break;

                    // Sets LocationReachedAt and IncidentStartedAt to now and adds
                    // MANUALLY_CONSIDERED_ON_LOCATION. The clamps keep StartBreathingRecognizedAt
                    // no later than IncidentStartedAt and StartedAt no later than
                    // StartBreathingRecognizedAt. A null on the right of a lifted comparison makes
                    // it false, so when there is no breathing time StartedAt stays as it is.
                    case IcmIncidentState.OnLocation:
                        FinishedAt = null;
                        DeviceStatus = DeviceStatus.Remove(IcmStatusFlag.SELECTED_ACCESSORIES_END_BREATHING);
                        OnWayHomeStartedAt = null;
                        DeviceStatus = DeviceStatus.Add(IcmStatusFlag.MANUALLY_CONSIDERED_ON_LOCATION);
                        LocationReachedAt = DateTime.Now;
                        IncidentStartedAt = DateTime.Now;
                        if (StartBreathingRecognizedAt.HasValue && StartBreathingRecognizedAt.Value > IncidentStartedAt)
                        {
                            StartBreathingRecognizedAt = IncidentStartedAt;
                        }
                        if (StartedAt.HasValue && StartedAt.Value > StartBreathingRecognizedAt)
                        {
                            StartedAt = StartBreathingRecognizedAt;
                        }
                        break;

                    // Clamps run from the latest stage down, each using the value just clamped.
                    // Example: OnWayHomeStartedAt 10:30, IncidentStartedAt 10:40,
                    // StartBreathingRecognizedAt 10:35 and StartedAt 10:32 all end as 10:30.
                    // LocationReachedAt is only pulled back, never filled in.
                    case IcmIncidentState.OnWayBack:
                        FinishedAt = null;
                        // From this stage on, both stage flags are set.
                        DeviceStatus = DeviceStatus.Add(IcmStatusFlag.SELECTED_ACCESSORIES_END_BREATHING);
                        OnWayHomeStartedAt = DateTime.Now;
                        DeviceStatus = DeviceStatus.Add(IcmStatusFlag.MANUALLY_CONSIDERED_ON_LOCATION);
                        if (LocationReachedAt.HasValue && LocationReachedAt.Value > OnWayHomeStartedAt)
                        {
                            LocationReachedAt = OnWayHomeStartedAt;
                        }
                        if (IncidentStartedAt.HasValue && IncidentStartedAt.Value > OnWayHomeStartedAt)
                        {
                            IncidentStartedAt = OnWayHomeStartedAt;
                        }
                        if (StartBreathingRecognizedAt.HasValue && StartBreathingRecognizedAt.Value > IncidentStartedAt)
                        {
                            StartBreathingRecognizedAt = IncidentStartedAt;
                        }
                        if (StartedAt.HasValue && StartedAt.Value > StartBreathingRecognizedAt)
                        {
                            StartedAt = StartBreathingRecognizedAt;
                        }
                        break;

                    // An OnWayHomeStartedAt later than FinishedAt is moved to the current time,
                    // then the same chain of clamps runs down to StartedAt. When
                    // OnWayHomeStartedAt is null, the clamps of LocationReachedAt and
                    // IncidentStartedAt do nothing, since comparisons against null are false; the
                    // lower clamps still run.
                    case IcmIncidentState.Finished:
                        FinishedAt = DateTime.Now;
                        DeviceStatus = DeviceStatus.Add(IcmStatusFlag.SELECTED_ACCESSORIES_END_BREATHING);
                        if (OnWayHomeStartedAt.HasValue && OnWayHomeStartedAt.Value > FinishedAt)
                        {
                            OnWayHomeStartedAt = DateTime.Now;
                        }
                        if (LocationReachedAt.HasValue && LocationReachedAt.Value > OnWayHomeStartedAt)
                        {
                            LocationReachedAt = OnWayHomeStartedAt;
                        }
                        DeviceStatus = DeviceStatus.Add(IcmStatusFlag.MANUALLY_CONSIDERED_ON_LOCATION);
                        if (IncidentStartedAt.HasValue && IncidentStartedAt.Value > OnWayHomeStartedAt)
                        {
                            IncidentStartedAt = OnWayHomeStartedAt;
                        }
                        if (StartBreathingRecognizedAt.HasValue && StartBreathingRecognizedAt.Value > IncidentStartedAt)
                        {
                            StartBreathingRecognizedAt = IncidentStartedAt;
                        }
                        if (StartedAt.HasValue && StartedAt.Value > StartBreathingRecognizedAt)
                        {
                            StartedAt = StartBreathingRecognizedAt;
                        }
                        break;

                    // None and any other value clear all timestamps and both stage flags.
                    default:
                        FinishedAt = null;
                        DeviceStatus = DeviceStatus.Remove(IcmStatusFlag.SELECTED_ACCESSORIES_END_BREATHING);
                        OnWayHomeStartedAt = null;
                        DeviceStatus = DeviceStatus.Remove(IcmStatusFlag.MANUALLY_CONSIDERED_ON_LOCATION);
                        LocationReachedAt = null;
                        IncidentStartedAt = null;
                        StartBreathingRecognizedAt = null;
                        StartedAt = null;
                        break;
                }

                // The test compares the stage from before with the requested one, not with a fresh
                // read of IncidentState. Both hooks run before the IncidentState change is raised.
                if (oldState != newIncidentState)
                {
                    LogSetIncidentState();
                    ManualChangedIncidentState(newIncidentState);
                    OnPropertyChanged(() => IncidentState);
                }
            }
        }

        /// <summary>
        /// Seconds counted by IncrementRemainingTimeCorrection since the last reset, subtracted by
        /// GetCorrectedRemainingTime. The RemainingTime setter does not reset it; only
        /// ResetRemainingTimeCorrection does.
        /// </summary>
        private int _secondsSinceRemainingTimeUpdated;

        /// <summary>
        /// Returns RemainingTime minus the counted seconds: 20 minutes with a count of 90 gives
        /// 18:30. Values above 254 minutes give zero. Once the count exceeds RemainingTime, the
        /// result is negative.
        /// </summary>
        public TimeSpan? GetCorrectedRemainingTime()
        {
            if (RemainingTime.TotalMinutes > 254)
            {
                return TimeSpan.Zero;
            }

            return RemainingTime.Subtract(new TimeSpan(0, 0, _secondsSinceRemainingTimeUpdated));
        }

        /// <summary>
        /// Counts only while breathing has been recognized and RemainingTime is at most 254
        /// minutes, so the correction never grows for a value GetCorrectedRemainingTime would
        /// report as zero.
        /// </summary>
        public void IncrementRemainingTimeCorrection()
        {
            if (!StartBreathingRecognizedAt.HasValue || RemainingTime.TotalMinutes > 254)
            {
                return;
            }
            _secondsSinceRemainingTimeUpdated++;
        }

        /// <summary>
        /// Sets the count back to zero, so the next GetCorrectedRemainingTime returns RemainingTime
        /// itself while it is within the 254 minute limit.
        /// </summary>
        public void ResetRemainingTimeCorrection()
        {
            _secondsSinceRemainingTimeUpdated = 0;
        }

        /// <summary>
        /// Builds a snapshot under ReadLock from the backing fields, except device_status, which
        /// uses the DeviceStatus getter so its evacuation bits match evacuation_state. Remaining
        /// time is sent twice: minutes_remaining truncated, so 12.75 minutes gives 12, and
        /// time_remaining as the full span, which FromProtoBuf prefers.
        /// </summary>
        public virtual TelemetryStateIcmBase ToProtoBuf()
        {
            using (ReadLock.Acquire())
            {
                var itemResult = new TelemetryStateIcmBase
                {
                    current_status_received = _currentStatusReceivedAt.ToProtoBuf(),
                        device_status = (int)DeviceStatus,
                        evacuation_state = _evacuation,
                        par_check_state = _parCheck,
                        firefighter_name = _firefighterName,
                        guid = _id.ToByteArray(),
                        incident_started_at = _incidentStartedAt.ToProtoBuf(),
                        lost_link_recognized_at = _lostLinkRecognizedAt.ToProtoBuf(),
                        minutes_remaining = (int)_remainingTime.TotalMinutes,
                        time_remaining = _remainingTime.ToProtoBuf(),
                        pressure_calculated_at = _pressureCalculatedAt.ToProtoBuf(),
                        start_breathing_recognized_at = _startBreathingRecognizedAt.ToProtoBuf(),
                        started_at = _startedAt.ToProtoBuf(),
                        on_way_home_started_at = _onWayHomeStartedAt.ToProtoBuf(),
                        location_reached_at = _locationReachedAt.ToProtoBuf(),
                        finished_at = _finishedAt.ToProtoBuf(),
                        state = _state,
                        team_name = _teamName,
                        seat = _seat_number,
                        device_type = _deviceType,
                        device_features = _deviceFeatures,
                        DeviceAddedEscape = hasEscape.ToProtoBuf(),
                        DeviceAddedSecondMan = hasSecondman.ToProtoBuf(),
                        DeviceAddedPortable = hasPortable.ToProtoBuf(),
                        DeviceAddedTic = hasTic.ToProtoBuf(),
                        DeviceAddedChemicalProtectionSuite = hasChemicalProtectionSuite.ToProtoBuf()
                };

                // Adds at most one cylinder field, chosen by the runtime type of the first
                // ICylinder peripheral.
                ToProtoBufCylinder(itemResult);

                // OfType keeps only the concrete IcmNotification, EvacuationHistory and
                // ParCheckHistory instances, whose ToProtoBuf is called; other implementations are
                // not sent. Events are copied field by field, with a cast between the two event
                // type enums.
                itemResult.notifications.AddRange(Notifications.OfType<IcmNotification>().Select(item => item.ToProtoBuf()));
                itemResult.evacuation_history.AddRange(EvacuationHistory.OfType<EvacuationHistory>().Select(item => item.ToProtoBuf()));
                itemResult.par_check_history.AddRange(ParCheckHistory.OfType<ParCheckHistory>().Select(item => item.ToProtoBuf()));
                itemResult.events.AddRange(Events.Select(item => new TelemetryStateIcmEvent()
                {
                    event_type = (TelemetryStateIcmEventType)item.EventType,
                        event_time = item.EventTime.ToProtoBuf()
                }));

                return itemResult;
            }
        }

        /// <summary>
        /// Applies a received snapshot under WriteLock through the normal setters and helpers
        /// rather than raw fields, apart from _id, and merges the collections into the existing
        /// ones.
        /// </summary>
        public virtual void FromProtoBuf(TelemetryStateIcmBase protoBuf)
        {
            using (WriteLock.Acquire())
            {
                FromProtoBufCylinder(protoBuf);
                // The identity is overwritten directly, without any change notification.
                _id = new Guid(protoBuf.guid);
                // Evacuation and PAR check go through the 30 second filter, so a snapshot arriving
                // soon after a change made here can leave the local value in place.
                SetEvacuationWithTimeoutCheck(protoBuf.evacuation_state, TelemetryDataSource.ByDeserialization);
                SetParCheckWithTimeoutCheck(protoBuf.par_check_state, TelemetryDataSource.ByDeserialization);
                FirefighterName = protoBuf.firefighter_name;
                TeamName = protoBuf.team_name;
                LostLinkRecognizedAt = protoBuf.lost_link_recognized_at.ToNullableDateTime();
                StartedAt = protoBuf.started_at.ToNullableDateTime();
                OnWayHomeStartedAt = protoBuf.on_way_home_started_at.ToNullableDateTime();
                LocationReachedAt = protoBuf.location_reached_at.ToNullableDateTime();
                FinishedAt = protoBuf.finished_at.ToNullableDateTime();
                CurrentStatusReceivedAt = protoBuf.current_status_received.ToNullableDateTime();
                StartBreathingRecognizedAt = protoBuf.start_breathing_recognized_at.ToNullableDateTime();
                // ByDeserialization stops SetDeviceStatus from deriving Evacuation again from the
                // flags, since evacuation_state was applied above. PassAlarm is still derived.
                SetDeviceStatus((IcmStatusFlag)protoBuf.device_status, TelemetryDataSource.ByDeserialization);
                IncidentStartedAt = protoBuf.incident_started_at.ToNullableDateTime();
                // State is applied after LostLinkRecognizedAt, so the setter sees the received
                // timestamp. It stamps the current time only when the state changes into a
                // link-lost state and no timestamp was received, and it clears a received
                // timestamp when the state changes to one without lost link.
                State = protoBuf.state;
                PressureCalculatedAt = protoBuf.pressure_calculated_at.ToNullableDateTime();
                DeviceType = protoBuf.device_type;
                DeviceFeatures = protoBuf.device_features;
                // A time_remaining of -1 selects the whole-minute field, so -1 with
                // minutes_remaining 25 gives 25 minutes. Any other value is converted directly.
                RemainingTime = protoBuf.time_remaining == -1 ? TimeSpan.FromMinutes(protoBuf.minutes_remaining) : protoBuf.time_remaining.ToTimeSpan();
                // A seat_number above zero and not 0xFF is used as text, so 7 gives "7". Otherwise
                // the seat string is taken.
                SeatNumber = (protoBuf.seat_number != 0xFF && protoBuf.seat_number > 0) ? protoBuf.seat_number.ToString() : protoBuf.seat;
                HasEscape = protoBuf.DeviceAddedEscape.ToNullableDateTime();
                HasSecondman = protoBuf.DeviceAddedSecondMan.ToNullableDateTime();
                HasPortable = protoBuf.DeviceAddedPortable.ToNullableDateTime();
                HasTic = protoBuf.DeviceAddedTic.ToNullableDateTime();
                HasChemicalProtectionSuite = protoBuf.DeviceAddedChemicalProtectionSuite.ToNullableDateTime();
                
                ReadNotificationsFromProtoBuf(protoBuf);
                ReadEvacuationHistoryFromProtoBuf(protoBuf);
                ReadParCheckHistoryFromProtoBuf(protoBuf);
                ReadEventsFromProtoBuf(protoBuf);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The Disposing and Disposed events fire only on the first call. Peripheral cleanup
            // still runs on every disposing call, the base dispose on every call.
            bool wasDisposed = _disposed;
            if (!wasDisposed)
            {
                OnDisposing();
            }
            
            _disposed = true;
            // A copy is taken before disposing each peripheral, so the collection is not changed
            // while it is being iterated. The finalizer passes false and leaves the peripherals
            // alone, as they may already be finalized.
            if (disposing)
            {
                Peripherals.ToList().ForEach(peripheral => peripheral.Dispose());
                Peripherals.Clear();
            }

            base.Dispose(disposing);

            if (!wasDisposed)
            {
                OnDisposed();
            }
        }

        /// <summary>
        /// Reconciles the first ICylinder peripheral with the snapshot. The peripheral is removed
        /// when neither cylinder field is present, created as Cylinder or VirtualCylinder when
        /// missing, and otherwise updated in place. The cylinder field is checked before
        /// virtual_cylinder, so a snapshot carrying both creates or updates from cylinder. An
        /// existing peripheral keeps its type: a local Cylinder receiving only virtual_cylinder is
        /// updated from that message.
        /// </summary>
        private void FromProtoBufCylinder(TelemetryStateIcmBase protoBuf)
        {
            var itemCylinder = Peripherals.FirstOfTypeOrNull<ICylinder>();

            if (itemCylinder != null && protoBuf.cylinder == null && protoBuf.virtual_cylinder == null)
            {
                Peripherals.Remove(itemCylinder);
            }
            else if (itemCylinder == null && protoBuf.cylinder != null)
            {
                itemCylinder = new Cylinder();
                itemCylinder.FromProtoBuf(protoBuf.cylinder);
                Peripherals.Add(itemCylinder);
            }
            else if (itemCylinder == null && protoBuf.virtual_cylinder != null)
            {
                itemCylinder = new VirtualCylinder();
                itemCylinder.FromProtoBuf(protoBuf.virtual_cylinder);
                Peripherals.Add(itemCylinder);
            }
            else if (itemCylinder != null && protoBuf.cylinder != null)
            {
                itemCylinder.FromProtoBuf(protoBuf.cylinder);
            }
            else if (itemCylinder != null && protoBuf.virtual_cylinder != null)
            {
                itemCylinder.FromProtoBuf(protoBuf.virtual_cylinder);
            }
        }

        private void ToProtoBufCylinder(TelemetryStateIcmBase protoBuf)
        {
            var itemCylinder = Peripherals.FirstOfTypeOrNull<ICylinder>();
            if (itemCylinder == null)
            {
                return;
            }
            // VirtualCylinder is tested first. A cylinder of neither concrete type is left out of
            // the snapshot.
            var itemVirtualCylinder = itemCylinder as VirtualCylinder;
            if (itemVirtualCylinder != null)
            {
                protoBuf.virtual_cylinder = itemVirtualCylinder.ToProtoBuf();
            }
            else
            {
                var itemCylinderOnly = itemCylinder as Cylinder;
                if (itemCylinderOnly != null)
                {
                    protoBuf.cylinder = itemCylinderOnly.ToProtoBuf();
                }
            }
        }

        private void OnDisposing()
        {
            // With no subscribers, nothing is raised.
            if (Disposing != null)
            {
                Disposing(this, EventArgs.Empty);
            }
        }
        private void OnDisposed()
        {
            if (Disposed != null)
            {
                Disposed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Merges by identity in three passes. Local notifications whose Id has no matching Guid in
        /// the snapshot are removed, the rest are updated from their match, and snapshot items with
        /// no local match are added as new IcmNotification instances. Removing first is what lets
        /// the update pass call First and always find a match. The removal list is copied with
        /// ToList, so the collection is not changed during the scan.
        /// </summary>
        private void ReadNotificationsFromProtoBuf(TelemetryStateIcmBase protoBuf)
        {
            (Notifications.Any() ? Notifications.Where(localItem => protoBuf.notifications.All(remoteItem => localItem.Id != remoteItem.Guid)).ToList() : Notifications.ToList())
                .ForEach(removedItem => Notifications.Remove(removedItem));

            Notifications.ForEach(localItem =>
            {
                // The cast requires each local notification to be an IcmNotification, as the ones
                // added below are.
                var item = protoBuf.notifications.First(remoteItem => localItem.Id == remoteItem.Guid);
                ((IcmNotification)localItem).FromProtoBuf(item);
            });

            protoBuf.notifications.Where(remoteItem => Notifications.All(localItem => localItem.Id != remoteItem.Guid)).ForEach(remoteItem =>
            {
                var newNotification = new IcmNotification();
                newNotification.FromProtoBuf(remoteItem);
                Notifications.Add(newNotification);
            });
        }

        /// <summary>
        /// Events are matched by event type alone. Local events whose type is absent from the
        /// snapshot are removed, and snapshot events with a new type are added. An event whose type
        /// already exists locally is left untouched, so its EventTime is kept rather than read
        /// again.
        /// </summary>
        private void ReadEventsFromProtoBuf(TelemetryStateIcmBase protoBuf)
        {
            (Events.Any() ? Events.Where(localItem => protoBuf.events.All(remoteItem => localItem.EventType != (IcmEventType)remoteItem.event_type)).ToList() : Events.ToList())
                .ForEach(removedItem => Events.Remove(removedItem));

            protoBuf.events.Where(remoteItem => Events.All(localItem => localItem.EventType != (IcmEventType)remoteItem.event_type)).ForEach(remoteItem =>
            {
                var newEvent = new IcmEvent()
                {
                    EventType = (IcmEventType)remoteItem.event_type,
                    EventTime = remoteItem.event_time.ToDateTime()
                };
                Events.Add(newEvent);
            });
        }

        /// <summary>
        /// Matches entries by position. The local list is grown with blank entries, or trimmed from
        /// the end, until it has the snapshot's count; then each entry is overwritten from the
        /// snapshot entry at the same index. Example: 3 local and 5 remote entries give 2 new
        /// blanks, then all 5 are filled.
        /// </summary>
        private void ReadEvacuationHistoryFromProtoBuf(TelemetryStateIcmBase protoBuf)
        {
            while (protoBuf.evacuation_history.Count > EvacuationHistory.Count)
            {
                EvacuationHistory.Add(new EvacuationHistory());
            }

            while (protoBuf.evacuation_history.Count < EvacuationHistory.Count)
            {
                EvacuationHistory.RemoveAt(EvacuationHistory.Count - 1);
            }

            for (var i = 0; i < EvacuationHistory.Count; i++)
            {
                (EvacuationHistory[i] as EvacuationHistory).FromProtoBuf(protoBuf.evacuation_history[i]);
            }
        }

        /// <summary>
        /// Each history entry covers one evacuation cycle. A new entry is opened when there is none
        /// or the last one has been reset, and the new state then stamps its own field on the last
        /// entry with the current time. Example: REQUESTED, CONFIRMED, then NONE fill RequestedAt,
        /// ConfirmedAt and ResetAt on one entry, and the next REQUESTED opens a second entry.
        /// </summary>
        private void UpdateEvacuationHistory(TelemetryStateIcmEvacuation newState)
        {
            using (WriteLock.Acquire())
            {
                if (!EvacuationHistory.Any() || EvacuationHistory.Last().ResetAt != null)
                {
                    EvacuationHistory.Add(new EvacuationHistory());
                }

                if (EvacuationHistory.Any())
                {
                    switch (newState)
                    {
                        case TelemetryStateIcmEvacuation.NONE:
                            EvacuationHistory.Last().ResetAt = DateTime.Now;
                            break;
                        case TelemetryStateIcmEvacuation.REQUESTED:
                            EvacuationHistory.Last().RequestedAt = DateTime.Now;
                            break;
                        case TelemetryStateIcmEvacuation.RECEIVED:
                            EvacuationHistory.Last().ReceivedAt = DateTime.Now;
                            break;
                        case TelemetryStateIcmEvacuation.CONFIRMED:
                            EvacuationHistory.Last().ConfirmedAt = DateTime.Now;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The same positional merge as ReadEvacuationHistoryFromProtoBuf, applied to PAR check
        /// history.
        /// </summary>
        private void ReadParCheckHistoryFromProtoBuf(TelemetryStateIcmBase protoBuf)
        {
            while (protoBuf.par_check_history.Count > ParCheckHistory.Count)
            {
                ParCheckHistory.Add(new ParCheckHistory());
            }

            while (protoBuf.par_check_history.Count < ParCheckHistory.Count)
            {
                ParCheckHistory.RemoveAt(ParCheckHistory.Count - 1);
            }

            for (var i = 0; i < ParCheckHistory.Count; i++)
            {
                (ParCheckHistory[i] as ParCheckHistory).FromProtoBuf(protoBuf.par_check_history[i]);
            }
        }

        /// <summary>
        /// The same scheme as UpdateEvacuationHistory, with ClearedAt closing an entry and a fifth
        /// state, PAR_CHECK_NO_RESPONSE, stamping NoResponseAt.
        /// </summary>
        private void UpdateParCheckHistory(TelemetryStateIcmParCheck newState)
        {
            using (WriteLock.Acquire())
            {
                if (!ParCheckHistory.Any() || ParCheckHistory.Last().ClearedAt != null)
                {
                    ParCheckHistory.Add(new ParCheckHistory());
                }

                if (ParCheckHistory.Any())
                {
                    switch (newState)
                    {
                        case TelemetryStateIcmParCheck.PAR_CHECK_NONE:
                            ParCheckHistory.Last().ClearedAt = DateTime.Now;
                            break;
                        case TelemetryStateIcmParCheck.PAR_CHECK_REQUESTED:
                            ParCheckHistory.Last().RequestedAt = DateTime.Now;
                            break;
                        case TelemetryStateIcmParCheck.PAR_CHECK_RECEIVED:
                            ParCheckHistory.Last().ReceivedAt = DateTime.Now;
                            break;
                        case TelemetryStateIcmParCheck.PAR_CHECK_CONFIRMED:
                            ParCheckHistory.Last().ConfirmedAt = DateTime.Now;
                            break;
                        case TelemetryStateIcmParCheck.PAR_CHECK_NO_RESPONSE:
                            ParCheckHistory.Last().NoResponseAt = DateTime.Now;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Prefixes a log message with the unit's ToString text in brackets.
        /// </summary>
        protected string FormatLogText(IIcm icm, string text)
        {
            return string.Format("Icm [{0}]: {1}", icm, text);
        }

        /// <summary>
        /// Formats the arguments into the text with string.Format before the prefix is added.
        /// </summary>
        protected string FormatLogText(IIcm icm, string format, params Object[] args)
        {
            return FormatLogText(icm, string.Format(format, args));
        }
    }
}

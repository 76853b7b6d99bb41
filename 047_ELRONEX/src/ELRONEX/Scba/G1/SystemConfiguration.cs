/*
 * Holds a device configuration message as a set of optional fields, each paired with a numeric
 * field-number constant, on top of VarintEncodingBase.Message. Nullable scalars and enums use null
 * for "unset", message-typed fields use a null reference, and strings use null or empty. Each Has
 * property reports presence, and each getter falls back to a fixed per-field default when the
 * field is unset. Setters, Clear methods and the list mutators take SystemConfigurationSyncLock
 * before writing and set the shared updated flag, so any write through them leaves a single flag
 * recording that the configuration changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ELRONEX.Scba.G1 {
    public partial class SystemConfiguration : VarintEncodingBase.Message
    {
        /// <summary>
        /// Dirty marker shared by the mutators below. Each one sets it to true when it writes, and
        /// none of them sets it back to false, so it only records that at least one write has
        /// happened.
        /// </summary>
        private bool updated = false;
    

		/// <summary>
		/// Field numbers do not follow declaration order. For example, userDataState uses 22, while
		/// tagStoreDuration further down uses 1 and lowPressureAlarm uses 4.
		/// </summary>
		public const int USERDATASTATE_FIELD_NUMBER = 22;
		/// <summary>
		/// Exposes the list only as an IEnumerable, so changes are expected to go through the Add,
		/// Remove and Clear methods, which also set updated.
		/// </summary>
		public IEnumerable<UserDataState> userDataState
        {
			get { return m_userDataState; }
		}
		/// <summary>
		/// For a repeated field, presence means at least one item. An empty list counts as absent,
		/// so this returns false right after ClearUserDataState.
		/// </summary>
		public bool HasUserDataState
		{
            get { return m_userDataState.Count > 0; }
        }
		/// <summary>
		/// Appends under the sync lock with no duplicate check. Adding the same item twice stores
		/// it twice and marks updated both times.
		/// </summary>
		public void AddUserDataStateItem(UserDataState item) {
            lock (SystemConfigurationSyncLock) {
				m_userDataState.Add(item);
                updated = true;
            }
        }
        /// <summary>
        /// Nothing is written unless Contains finds the item. Removing an item that is not in the
        /// list leaves both the list and updated untouched.
        /// </summary>
        public void RemoveUserDataStateItem(UserDataState item) {
            if (m_userDataState.Contains(item)) {
                lock(SystemConfigurationSyncLock) {
                    m_userDataState.Remove(item);
                    updated = true;
                }
            }
        }
        /// <summary>
        /// Succeeds only when Count is greater than index. With 3 items, index 2 returns the last
        /// item and index 3 throws IndexOutOfRangeException.
        /// </summary>
        public UserDataState GetUserDataStateAtIndex(int index) {
            if (m_userDataState.Count > index) {
                return m_userDataState[index];
            }
            throw new IndexOutOfRangeException();
        }
        /// <summary>
        /// Marks updated unconditionally, even when the list was already empty.
        /// </summary>
        public void ClearUserDataState() {
            lock (SystemConfigurationSyncLock) {
				m_userDataState.Clear();
                updated = true;
            }
        }

		public const int TIMEZONE_FIELD_NUMBER = 38;
		/// <summary>
		/// A null reference means absent, so the getter returns null when unset instead of
		/// substituting a default.
		/// </summary>
		private TimeZoneInfo m_timeZone = null;
        public bool HasTimeZone {
			get { return m_timeZone != null; }
        }
        public TimeZoneInfo timeZone {
            get { return m_timeZone; }
            // Writes, and marks updated, only when the new value differs by !=. Assigning null to
            // a set field clears it and makes HasTimeZone false.
            set {
                if (m_timeZone != value) {
                    lock (SystemConfigurationSyncLock) {
						m_timeZone = value;
                        updated = true;
                    }
                }
            }
        }

		public const int PERIODICLOGINTERVAL_FIELD_NUMBER = 40;
		/// <summary>
		/// Nullable so that "never set" stays distinct from an explicit 0.
		/// </summary>
		private uint? m_periodicLogInterval;
        public bool HasPeriodicLogInterval {
			get { return m_periodicLogInterval.HasValue; }
        }
        /// <summary>
        /// Unlike the setter, Clear does not compare first. It writes null and sets updated even if
        /// the field was already unset.
        /// </summary>
        public void ClearPeriodicLogInterval() {
            lock (SystemConfigurationSyncLock) {
				m_periodicLogInterval = null;
                updated = true;
            }
        }
        public uint periodicLogInterval {
            // Unset reads as 0, so this getter cannot tell unset from an explicit 0;
            // HasPeriodicLogInterval can.
            get { return m_periodicLogInterval ?? default(uint); }
            set {
                // Lifted comparison makes null != 0 true. Assigning 0 to an unset field therefore
                // stores 0, makes HasPeriodicLogInterval true and sets updated, although the
                // getter returned 0 before and after.
                if (m_periodicLogInterval != value) {
                    lock (SystemConfigurationSyncLock) {
						m_periodicLogInterval = value;
                        updated = true;
                    }
                }
            }
        }
        public const int OVERHAULALARMSTATE_FIELD_NUMBER = 21;
		/// <summary>
		/// Same nullable-enum pattern as the fields that follow: the getter substitutes a default,
		/// the setter writes only on change, and Clear always marks updated.
		/// </summary>
		private OperationalState? m_overhaulAlarmState;
        public bool HasOverhaulAlarmState {
			get { return m_overhaulAlarmState.HasValue; }
        }
        public OperationalState overhaulAlarmState {
			// Unset reads as OperationalState.DISABLED. Storing DISABLED explicitly makes
			// HasOverhaulAlarmState true while the getter's result stays the same.
			get { return m_overhaulAlarmState ?? OperationalState.DISABLED; }
            set {
                if (m_overhaulAlarmState != value) {
                    lock (SystemConfigurationSyncLock) {
						m_overhaulAlarmState = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearOverhaulAlarmState() {
            lock (SystemConfigurationSyncLock) {
				m_overhaulAlarmState = null;
                updated = true;
            }
        }

        public const int BLUETOOTHSTATE_FIELD_NUMBER = 15;
        /// <summary>
        /// Unset reads as DISABLED. Use HasBluetoothState to tell an explicit DISABLED from no
        /// value.
        /// </summary>
        private OperationalState? m_bluetoothState;
        public bool HasBluetoothState {
            get { return m_bluetoothState.HasValue; }
        }
        public OperationalState bluetoothState {
            get { return m_bluetoothState ?? OperationalState.DISABLED; }
            set {
                if (m_bluetoothState != value) {
                    lock (SystemConfigurationSyncLock) {
                        m_bluetoothState = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearBluetoothState() {
            lock (SystemConfigurationSyncLock) {
                m_bluetoothState = null;
                updated = true;
            }
        }

        public const int BLUETOOTHPAIRSAVE_FIELD_NUMBER = 48;
        /// <summary>
        /// Same pattern as bluetoothState, with its own field number and a DISABLED default.
        /// </summary>
        private OperationalState? m_bluetoothPairSave;
        public bool HasBluetoothPairSave {
            get { return m_bluetoothPairSave.HasValue; }
        }
        public OperationalState bluetoothPairSave {
            get { return m_bluetoothPairSave ?? OperationalState.DISABLED; }
            set {
                if (m_bluetoothPairSave != value) {
                    lock (SystemConfigurationSyncLock) {
                        m_bluetoothPairSave = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearBluetoothPairSave() {
            lock (SystemConfigurationSyncLock) {
                m_bluetoothPairSave = null;
                updated = true;
            }
        }

        public const int BLUETOOTHNAME_FIELD_NUMBER = 36;
        /// <summary>
        /// Starts as an empty string. HasBluetoothName treats both null and empty as absent, and
        /// there is no Clear method, so assigning "" is how the field returns to absent.
        /// </summary>
        private string m_bluetoothName = "";
        public bool HasBluetoothName {
            get { return !String.IsNullOrEmpty(m_bluetoothName); }
        }
        public string bluetoothName {
            // Null is normalised to String.Empty on read, but the stored value stays null. After
            // assigning null, assigning "" still counts as a change (null != "") and sets updated
            // again.
            get { return !String.IsNullOrEmpty(m_bluetoothName) ? m_bluetoothName : String.Empty; }
            set {
                if (m_bluetoothName != value) {
                    lock (SystemConfigurationSyncLock) {
                        m_bluetoothName = value;
                        updated = true;
                    }
                }
            }
        }

        public const int BLUETOOTHPIN_FIELD_NUMBER = 37;
        /// <summary>
        /// Same string rules as bluetoothName: null and empty both read as "" and both make
        /// HasBluetoothPin false.
        /// </summary>
        private string m_bluetoothPin = "";
        public bool HasBluetoothPin {
            get { return !String.IsNullOrEmpty(m_bluetoothPin); }
        }
        public string bluetoothPin {
            get { return !String.IsNullOrEmpty(m_bluetoothPin) ? m_bluetoothPin : String.Empty; }
            set {
                if (m_bluetoothPin != value) {
                    lock (SystemConfigurationSyncLock) {
                        m_bluetoothPin = value;
                        updated = true;
                    }
                }
            }
        }

        public const int APPROVALMODE_FIELD_NUMBER = 28;
		private ApprovalSettingType? m_approvalMode;
        public bool HasApprovalMode {
			get { return m_approvalMode.HasValue; }
        }
        public ApprovalSettingType approvalMode {
			// An unset approval mode reads as APPROV_NFPA_1981_1982_Y2013 rather than a neutral
			// value, so code that must know whether a mode was chosen has to check
			// HasApprovalMode.
			get { return m_approvalMode ?? ApprovalSettingType.APPROV_NFPA_1981_1982_Y2013; }
            set {
                if (m_approvalMode != value) {
                    lock (SystemConfigurationSyncLock) {
						m_approvalMode = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearApprovalMode() {
            lock (SystemConfigurationSyncLock) {
				m_approvalMode = null;
                updated = true;
            }
        }

        public const int TAGSTOREDURATION_FIELD_NUMBER = 1;
		/// <summary>
		/// Field number 1. This follows the same nullable uint rules as periodicLogInterval: unset
		/// reads as 0, and assigning 0 to an unset field still marks it present and updated.
		/// </summary>
		private uint? m_tagStoreDuration;
        public bool HasTagStoreDuration {
			get { return m_tagStoreDuration.HasValue; }
        }
        public void ClearTagStoreDuration() {
            lock (SystemConfigurationSyncLock) {
				m_tagStoreDuration = null;
                updated = true;
            }
        }
        public uint tagStoreDuration {
            get { return m_tagStoreDuration ?? default(uint); }
            set {
                if (m_tagStoreDuration != value) {
                    lock (SystemConfigurationSyncLock) {
						m_tagStoreDuration = value;
                        updated = true;
                    }
                }
            }
        }

        public const int CYLINDERDESCRIPTION_FIELD_NUMBER = 2;
		/// <summary>
		/// Message-typed field where null means absent. It has no Clear method; assigning null
		/// clears it.
		/// </summary>
		private CylinderDescription m_cylinderDescription = null;
        public bool HasCylinderDescription {
			get { return m_cylinderDescription != null; }
        }
        public CylinderDescription cylinderDescription {
            get { return m_cylinderDescription; }
            set {
                // Uses the type's != operator. Unless CylinderDescription overloads it, this is a
                // reference comparison, so a new instance with equal contents still counts as a
                // change.
                if (m_cylinderDescription != value) {
                    lock (SystemConfigurationSyncLock) {
						m_cylinderDescription = value;
                        updated = true;
                    }
                }
            }
        }

        public const int LOWPRESSURESOUNDSTATE_FIELD_NUMBER = 3;
		/// <summary>
		/// Unset reads as DISABLED, like the other OperationalState fields.
		/// </summary>
		private OperationalState? m_lowPressureSoundState;
        public bool HasLowPressureSoundState {
			get { return m_lowPressureSoundState.HasValue; }
        }
        public OperationalState lowPressureSoundState {
			get { return m_lowPressureSoundState ?? OperationalState.DISABLED; }
            set {
                if (m_lowPressureSoundState != value) {
                    lock (SystemConfigurationSyncLock) {
						m_lowPressureSoundState = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearLowPressureSoundState() {
            lock (SystemConfigurationSyncLock) {
				m_lowPressureSoundState = null;
                updated = true;
            }
        }

        public const int LOWPRESSUREALARM_FIELD_NUMBER = 4;
		private LowPressureAlarmThresholdType? m_lowPressureAlarm;
        public bool HasLowPressureAlarm {
			get { return m_lowPressureAlarm.HasValue; }
        }
        public LowPressureAlarmThresholdType lowPressureAlarm {
			// Unset reads as LOW_ALARM_PERCENT25, a concrete threshold rather than an "off" value.
			get { return m_lowPressureAlarm ?? LowPressureAlarmThresholdType.LOW_ALARM_PERCENT25; }
            set {
                if (m_lowPressureAlarm != value) {
                    lock (SystemConfigurationSyncLock) {
						m_lowPressureAlarm = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearLowPressureAlarm() {
            lock (SystemConfigurationSyncLock) {
				m_lowPressureAlarm = null;
                updated = true;
            }
        }

        public const int MEDIUMPRESSURESOUNDSTATE_FIELD_NUMBER = 5;
		/// <summary>
		/// Kept separately from mediumPressureSound (field 31), with its own field number and a
		/// DISABLED default.
		/// </summary>
		private OperationalState? m_mediumPressureSoundState;
        public bool HasMediumPressureSoundState {
			get { return m_mediumPressureSoundState.HasValue; }
        }
        public OperationalState mediumPressureSoundState {
			get { return m_mediumPressureSoundState ?? OperationalState.DISABLED; }
            set {
                if (m_mediumPressureSoundState != value) {
                    lock (SystemConfigurationSyncLock) {
						m_mediumPressureSoundState = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearMediumPressureSoundState() {
            lock (SystemConfigurationSyncLock) {
				m_mediumPressureSoundState = null;
                updated = true;
            }
        }

        public const int MEDIUMPRESSURESOUND_FIELD_NUMBER = 31;
		private MediumPressureSoundType? m_mediumPressureSound;
        public bool HasMediumPressureSound {
			get { return m_mediumPressureSound.HasValue; }
        }
        public MediumPressureSoundType mediumPressureSound {
			// Unset reads as MEDIUM_PRESSURE_TYPE_SOUND_ONCE.
			get { return m_mediumPressureSound ?? MediumPressureSoundType.MEDIUM_PRESSURE_TYPE_SOUND_ONCE; }
            set {
                if (m_mediumPressureSound != value) {
                    lock (SystemConfigurationSyncLock) {
						m_mediumPressureSound = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearMediumPressureSound() {
            lock (SystemConfigurationSyncLock) {
				m_mediumPressureSound = null;
                updated = true;
            }
        }

        public const int MEDIUMPRESSUREALARM_FIELD_NUMBER = 6;
		private MediumPressureAlarmThresholdType? m_mediumPressureAlarm;
        public bool HasMediumPressureAlarm {
			get { return m_mediumPressureAlarm.HasValue; }
        }
        public MediumPressureAlarmThresholdType mediumPressureAlarm {
			// Unset reads as MEDIUM_ALARM_PERCENT50. As with lowPressureAlarm, the getter never
			// reveals absence, so use HasMediumPressureAlarm.
			get { return m_mediumPressureAlarm ?? MediumPressureAlarmThresholdType.MEDIUM_ALARM_PERCENT50; }
            set {
                if (m_mediumPressureAlarm != value) {
                    lock (SystemConfigurationSyncLock) {
						m_mediumPressureAlarm = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearMediumPressureAlarm() {
            lock (SystemConfigurationSyncLock) {
				m_mediumPressureAlarm = null;
                updated = true;
            }
        }

        public const int PRESSUREDROPALARMSTATE_FIELD_NUMBER = 9;
		/// <summary>
		/// Unset reads as DISABLED.
		/// </summary>
		private OperationalState? m_pressureDropAlarmState;
        public bool HasPressureDropAlarmState {
			get { return m_pressureDropAlarmState.HasValue; }
        }
        public OperationalState pressureDropAlarmState {
			get { return m_pressureDropAlarmState ?? OperationalState.DISABLED; }
            set {
                if (m_pressureDropAlarmState != value) {
                    lock (SystemConfigurationSyncLock) {
						m_pressureDropAlarmState = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearPressureDropAlarmState() {
            lock (SystemConfigurationSyncLock) {
				m_pressureDropAlarmState = null;
                updated = true;
            }
        }

        public const int PRESSURETIMEREMAINING_FIELD_NUMBER = 32;
		private PressureTimeRemainingType? m_pressureTimeRemaining;
        public bool HasPressureTimeRemaining {
			get { return m_pressureTimeRemaining.HasValue; }
        }
		public PressureTimeRemainingType pressureTimeRemaining {
			// Unset reads as PRESSURE_TIME_REMAINING_EMPTY.
			get { return m_pressureTimeRemaining ?? PressureTimeRemainingType.PRESSURE_TIME_REMAINING_EMPTY; }			
            set {
                if (m_pressureTimeRemaining != value) {
                    lock (SystemConfigurationSyncLock) {
						m_pressureTimeRemaining = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearPressureTimeRemaining() {
            lock (SystemConfigurationSyncLock) {
				m_pressureTimeRemaining = null;
                updated = true;
            }
        }

        public const int PRESSURELIGHTALARM_FIELD_NUMBER = 34;
		private PressureLightThresholdType? m_pressureLightAlarm;
        public bool HasPressureLightAlarm {
			get { return m_pressureLightAlarm.HasValue; }
        }
        public PressureLightThresholdType pressureLightAlarm {
			// Unset reads as PRESSURE_LIGHT_LOW.
			get { return m_pressureLightAlarm ?? PressureLightThresholdType.PRESSURE_LIGHT_LOW; }			
            set {
                if (m_pressureLightAlarm != value) {
                    lock (SystemConfigurationSyncLock) {
						m_pressureLightAlarm = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearPressureLightAlarm() {
            lock (SystemConfigurationSyncLock) {
				m_pressureLightAlarm = null;
                updated = true;
            }
        }

        public const int PRESSURELIGHTSTATE_FIELD_NUMBER = 17;
		/// <summary>
		/// Unset reads as DISABLED. This is stored apart from pressureLightAlarm (field 34), so
		/// either can be present without the other.
		/// </summary>
		private OperationalState? m_pressureLightState;
        public bool HasPressureLightState {
			get { return m_pressureLightState.HasValue; }
        }
        public OperationalState pressureLightState {
			get { return m_pressureLightState ?? OperationalState.DISABLED; }
            set {
                if (m_pressureLightState != value) {
                    lock (SystemConfigurationSyncLock) {
						m_pressureLightState = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearPressureLightState() {
            lock (SystemConfigurationSyncLock) {
				m_pressureLightState = null;
                updated = true;
            }
        }

        public const int PRESSUREOVERALARM_FIELD_NUMBER = 47;
		/// <summary>
		/// Unset reads as DISABLED.
		/// </summary>
		private OperationalState? m_pressureOverAlarm;
        public bool HasPressureOverAlarm {
			get { return m_pressureOverAlarm.HasValue; }
        }
        public OperationalState pressureOverAlarm {
			get { return m_pressureOverAlarm ?? OperationalState.DISABLED; }
            set {
                if (m_pressureOverAlarm != value) {
                    lock (SystemConfigurationSyncLock) {
						m_pressureOverAlarm = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearPressureOverAlarm() {
            lock (SystemConfigurationSyncLock) {
				m_pressureOverAlarm = null;
                updated = true;
            }
        }

        public const int THERMALALARMMODE_FIELD_NUMBER = 7;
		/// <summary>
		/// Message-typed field: null means absent, and there is no Clear method, so assigning null
		/// clears it and marks updated when it was set.
		/// </summary>
		private ThermalAlarmMode m_thermalAlarmMode = null;
        public bool HasThermalAlarmMode {
			get { return m_thermalAlarmMode != null; }
        }
        public ThermalAlarmMode thermalAlarmMode {
            get { return m_thermalAlarmMode; }
            set {
                if (m_thermalAlarmMode != value) {
                    lock (SystemConfigurationSyncLock) {
						m_thermalAlarmMode = value;
                        updated = true;
                    }
                }
            }
        }

        public const int PASSALARMMODE_FIELD_NUMBER = 8;
		/// <summary>
		/// Same reference-field rules as thermalAlarmMode. The setter's != comparison decides
		/// whether updated is set.
		/// </summary>
		private PassAlarmMode m_passAlarmMode = null;
        public bool HasPassAlarmMode {
			get { return m_passAlarmMode != null; }
        }
        public PassAlarmMode passAlarmMode {
            get { return m_passAlarmMode; }
            set {
                if (m_passAlarmMode != value) {
                    lock (SystemConfigurationSyncLock) {
						m_passAlarmMode = value;
                        updated = true;
                    }
                }
            }
        }

        public const int SCREENCONTENT_FIELD_NUMBER = 25;
		/// <summary>
		/// A nullable enum with a non-"off" default: unset reads as SCREEN_PRESSURE_TIMEREMAINING.
		/// </summary>
		private ScreenContent? m_screenContent;
        public bool HasScreenContent {
			get { return m_screenContent.HasValue; }
        }
		public ScreenContent screenContent {
			get { return m_screenContent ?? ScreenContent.SCREEN_PRESSURE_TIMEREMAINING; }
            set {
                if (m_screenContent != value) {
                    lock (SystemConfigurationSyncLock) {
						m_screenContent = value;
                        updated = true;
                    }
                }
            }
        }
        public void ClearScreenContent() {
            lock (SystemConfigurationSyncLock) {
				m_screenContent = null;
                updated = true;
            }
        }

        public const int BACKLIGHTTILTBEHAVIOR_FIELD_NUMBER = 12;
		/// <summary>
		/// Same reference-field rules as thermalAlarmMode. This type is also used for
		/// m_ticBacklightTiltUpBehavior further down, under a different field number.
		/// </summary>
		private BacklightTiltBehavior m_backlightTiltBehavior = null;
        public bool HasBacklightTiltBehavior {
			get { return m_backlightTiltBehavior != null; }
        }
        public BacklightTiltBehavior backlightTiltBehavior {
            get { return m_backlightTiltBehavior; }
            set {
                if (m_backlightTiltBehavior != value) {
                    lock (SystemConfigurationSyncLock) {
						m_backlightTiltBehavior = value;
                        updated = true;
                    }
                }
            }
        }

        public const int TRAININGMODE_FIELD_NUMBER = 18;
		/// <summary>
		/// Only presence is exposed here. HasTrainingMode reports whether a TrainingModeType value
		/// is stored.
		/// </summary>
		private TrainingModeType? m_trainingMode;
        public bool HasTrainingMode {
			get { return m_trainingMode.HasValue; }
        }

        /// <summary>
        /// From here on, each field is a field-number constant plus a backing field, using the same
        /// storage convention as above: nullable value types hold null when unset, and message
        /// types hold a null reference.
        /// </summary>
        public const int VOICEAMPLIFICATION_FIELD_NUMBER = 19;
        private VoiceAmplificationType? m_voiceAmplification;

        public const int VOICEAMPPREALARMSOUND_FIELD_NUMBER = 33;
        private OperationalState? m_voiceAmpPreAlarmSound;

        public const int AUDIOFILTER_FIELD_NUMBER = 51;
        private AudioFilterType? m_audioFilter;

        public const int ENGINEERINGMODE_FIELD_NUMBER = 52;
        private EngineeringModeType? m_engineeringMode;

        public const int HUDDISPLAYMODE_FIELD_NUMBER = 13;
        /// <summary>
        /// Message-typed, so presence means a non-null reference.
        /// </summary>
        private HudDisplayMode m_hudDisplayMode = null;

        public const int HUDATTENTION_FIELD_NUMBER = 39;
        private OperationalState? m_hudAttention;

        public const int HUDMICLEVEL_FIELD_NUMBER = 42;
        /// <summary>
        /// Message-typed and initialised to null, so it starts out absent.
        /// </summary>
        private HudMicLevel m_hudMicLevel = null;

        public const int HUDLIGHTSENSOR_FIELD_NUMBER = 29;
        private OperationalState? m_hudLightSensor;

        public const int HUDHALLCONTROL_FIELD_NUMBER = 30;
        private HudHallControl m_hudHallControl = null;

        public const int IKODASTATE_FIELD_NUMBER = 16;
        private OperationalState? m_ikodaState;

        public const int IKODAPREFERREDBASESTATION_FIELD_NUMBER = 20;
        /// <summary>
        /// Nullable uint, so a stored 0 stays distinguishable from unset.
        /// </summary>
        private uint? m_ikodaPreferredBaseStation;

        public const int TAGPRIORITY_FIELD_NUMBER = 23;
        private TagTypePriority? m_tagPriority;

        public const int PURPOSEPRIORITY_FIELD_NUMBER = 24;
        private TagPurposePriority? m_purposePriority;

        public const int PARALARMSTATE_FIELD_NUMBER = 26;
        private OperationalState? m_parAlarmState;

        public const int PAGERSTATE_FIELD_NUMBER = 27;
        private OperationalState? m_pagerState;

        public const int TICDEFAULTTURNON_FIELD_NUMBER = 43;
        /// <summary>
        /// Nullable enum that starts unset.
        /// </summary>
        private TicTurnOnOptions? m_ticDefaultTurnOn;

        public const int TICBACKLIGHTTILTDOWNBEHAVIOR_FIELD_NUMBER = 44;
        /// <summary>
        /// Tilt-down uses TicBacklightTiltDownBehavior, while tilt-up (field 45) reuses
        /// BacklightTiltBehavior, the same type as field 12.
        /// </summary>
        private TicBacklightTiltDownBehavior m_ticBacklightTiltDownBehavior = null;

        public const int TICBACKLIGHTTILTUPBEHAVIOR_FIELD_NUMBER = 45;
        private BacklightTiltBehavior m_ticBacklightTiltUpBehavior = null;

        public const int TICUSERPALETTES_FIELD_NUMBER = 46;
        private TicUserPalettes m_ticUserPalettes = null;

        public const int TICOVERYLAY_FIELD_NUMBER = 49;
        private OperationalState? m_ticOverylay;

        public const int TICTHERMOGRAPHYINFO_FIELD_NUMBER = 50;
        /// <summary>
        /// Message-typed and initialised to null, so it starts out absent.
        /// </summary>
        private ThermographyInfoType m_ticThermographyInfo = null;

        public const int REQUIREDMODULES_FIELD_NUMBER = 41;
        /// <summary>
        /// Nullable ModulesPresent value that starts unset.
        /// </summary>
        private ModulesPresent? m_requiredModules;

        public const int OVERHAULALARMACK_FIELD_NUMBER = 35;
        private OperationalState? m_overhaulAlarmAck;

        public const int BEACONSTATE_FIELD_NUMBER = 53;
        private OperationalState? m_beaconState;

        public const int BEACONPOWER_FIELD_NUMBER = 54;
        /// <summary>
        /// The only signed nullable integer among these fields; the other numeric ones are uint?.
        /// </summary>
        private int? m_beaconPower;

        public const int BEACONCHANNEL_FIELD_NUMBER = 55;
        /// <summary>
        /// Message-typed and initialised to null, so it starts out absent.
        /// </summary>
        private BeaconChannelList m_beaconChannel = null;

        public const int BEACONMODULATION_FIELD_NUMBER = 56;
        private uint? m_beaconModulation;

        public const int BEACONCCA_FIELD_NUMBER = 57;
        private OperationalState? m_beaconCca;

        public const int BEACONPANID_FIELD_NUMBER = 58;
        /// <summary>
        /// Nullable uint, so a stored 0 stays distinguishable from unset.
        /// </summary>
        private uint? m_beaconPanId;

        public const int BEACONANTENNA_FIELD_NUMBER = 59;
        private BeaconAntenna m_beaconAntenna = null;

        public const int RADIOTESTMODE_FIELD_NUMBER = 60;
        /// <summary>
        /// Test-mode settings are stored as message-typed fields (fields 60 to 63) and are absent
        /// while null.
        /// </summary>
        private RadioTestMode m_radioTestMode = null;

        public const int BEACONTESTOPTIONS_FIELD_NUMBER = 61;
        private BeaconTestOptions m_beaconTestOptions = null;

        public const int BLUETOOTHTESTOPTIONS_FIELD_NUMBER = 62;
        private BluetoothTestOptions m_bluetoothTestOptions = null;

        public const int MOTORTEST_FIELD_NUMBER = 63;
        /// <summary>
        /// Last field, number 63. Fields 53 to 63 are declared in numeric order, unlike the earlier
        /// ones.
        /// </summary>
        private MotorTest m_motorTest = null;
    }
}

/*
 * Holds one partial definition of a device system-configuration message, where each setting sits
 * in a nullable or reference backing field that means "absent" when null. Each setting gets a Has
 * flag that tests presence, a getter that returns a fixed default when absent, a setter that
 * stores only on change, and usually a Clear method that sets it back to null. Every mutator takes
 * SystemConfigurationSyncLock and sets the shared updated flag, so any real change to a setting
 * leaves that flag true. The user data states are a collection rather than a single value, with
 * add, remove, indexed read and clear operations.
 */
namespace ELRONEX.Scba.G1
{
	using System;
	using System.Xml.Linq;
	using System.Collections.Generic;
	using VarintEncodingBase;

	public partial class SystemConfiguration : Message
	{
		/// <summary>
		/// Numeric tags for each setting, declared out of numeric order; all 48 values are distinct
		/// and run from 1 to 51, with 10, 11 and 14 used by no constant here, so match tags by
		/// value and not by position.
		/// </summary>
		public const int USERDATASTATE_FIELD_NUMBER = 22;
		public const int TIMEZONE_FIELD_NUMBER = 38;
		public const int PERIODICLOGINTERVAL_FIELD_NUMBER = 40;
		public const int OVERHAULALARMSTATE_FIELD_NUMBER = 21;
		public const int BLUETOOTHSTATE_FIELD_NUMBER = 15;
		public const int BLUETOOTHPAIRSAVE_FIELD_NUMBER = 48;
		public const int BLUETOOTHNAME_FIELD_NUMBER = 36;
		public const int BLUETOOTHPIN_FIELD_NUMBER = 37;
		public const int APPROVALMODE_FIELD_NUMBER = 28;
		public const int TAGSTOREDURATION_FIELD_NUMBER = 1;
		public const int CYLINDERDESCRIPTION_FIELD_NUMBER = 2;
		public const int LOWPRESSURESOUNDSTATE_FIELD_NUMBER = 3;
		public const int LOWPRESSUREALARM_FIELD_NUMBER = 4;
		public const int MEDIUMPRESSURESOUNDSTATE_FIELD_NUMBER = 5;
		public const int MEDIUMPRESSURESOUND_FIELD_NUMBER = 31;
		public const int MEDIUMPRESSUREALARM_FIELD_NUMBER = 6;
		public const int PRESSUREDROPALARMSTATE_FIELD_NUMBER = 9;
		public const int PRESSURETIMEREMAINING_FIELD_NUMBER = 32;
		public const int PRESSURELIGHTALARM_FIELD_NUMBER = 34;
		public const int PRESSURELIGHTSTATE_FIELD_NUMBER = 17;
		public const int PRESSUREOVERALARM_FIELD_NUMBER = 47;
		public const int THERMALALARMMODE_FIELD_NUMBER = 7;
		public const int PASSALARMMODE_FIELD_NUMBER = 8;
		public const int SCREENCONTENT_FIELD_NUMBER = 25;
		public const int BACKLIGHTTILTBEHAVIOR_FIELD_NUMBER = 12;
		public const int TRAININGMODE_FIELD_NUMBER = 18;
		public const int VOICEAMPLIFICATION_FIELD_NUMBER = 19;
		public const int VOICEAMPPREALARMSOUND_FIELD_NUMBER = 33;
		public const int AUDIOFILTER_FIELD_NUMBER = 51;
		public const int HUDDISPLAYMODE_FIELD_NUMBER = 13;
		public const int HUDATTENTION_FIELD_NUMBER = 39;
		public const int HUDMICLEVEL_FIELD_NUMBER = 42;
		public const int HUDLIGHTSENSOR_FIELD_NUMBER = 29;
		public const int HUDHALLCONTROL_FIELD_NUMBER = 30;
		public const int IKODASTATE_FIELD_NUMBER = 16;
		public const int IKODAPREFERREDBASESTATION_FIELD_NUMBER = 20;
		public const int TAGPRIORITY_FIELD_NUMBER = 23;
		public const int PURPOSEPRIORITY_FIELD_NUMBER = 24;
		public const int PARALARMSTATE_FIELD_NUMBER = 26;
		public const int PAGERSTATE_FIELD_NUMBER = 27;
		public const int TICDEFAULTTURNON_FIELD_NUMBER = 43;
		public const int TICBACKLIGHTTILTDOWNBEHAVIOR_FIELD_NUMBER = 44;
		public const int TICBACKLIGHTTILTUPBEHAVIOR_FIELD_NUMBER = 45;
		public const int TICUSERPALETTES_FIELD_NUMBER = 46;
		public const int TICOVERYLAY_FIELD_NUMBER = 49;
		public const int TICTHERMOGRAPHYINFO_FIELD_NUMBER = 50;
		public const int REQUIREDMODULES_FIELD_NUMBER = 41;
		public const int OVERHAULALARMACK_FIELD_NUMBER = 35;

		/// <summary>
		/// Set to true by every mutator below that changes or clears a value; nothing in this part
		/// of the class sets it back to false.
		/// </summary>
		private bool updated = false;

		/// <summary>
		/// Null in any of these fields means the setting is absent; the public getters turn null
		/// into a per-setting default, so use the Has properties to tell "unset" from "set to the
		/// default".
		/// </summary>
		private TimeZoneInfo m_timeZone;
		private uint? m_periodicLogInterval;
		private OperationalState? m_overhaulAlarmState;
		private OperationalState? m_bluetoothState;
		private OperationalState? m_bluetoothPairSave;
		private string m_bluetoothName;
		private string m_bluetoothPin;
		private ApprovalSettingType? m_approvalMode;
		private uint? m_tagStoreDuration;
		private CylinderDescription m_cylinderDescription;
		private OperationalState? m_lowPressureSoundState;
		private LowPressureAlarmThresholdType? m_lowPressureAlarm;
		private OperationalState? m_mediumPressureSoundState;
		private MediumPressureSoundType? m_mediumPressureSound;
		private MediumPressureAlarmThresholdType? m_mediumPressureAlarm;
		private OperationalState? m_pressureDropAlarmState;
		private PressureTimeRemainingType? m_pressureTimeRemaining;
		private PressureLightThresholdType? m_pressureLightAlarm;
		private OperationalState? m_pressureLightState;
		private OperationalState? m_pressureOverAlarm;
		private ThermalAlarmMode m_thermalAlarmMode;
		private PassAlarmMode m_passAlarmMode;
		private ScreenContent? m_screenContent;
		private BacklightTiltBehavior m_backlightTiltBehavior;
		private TrainingModeType? m_trainingMode;
		private VoiceAmplificationType? m_voiceAmplification;
		private OperationalState? m_voiceAmpPreAlarmSound;
		private AudioFilterType? m_audioFilter;
		private HudDisplayMode m_hudDisplayMode;
		private OperationalState? m_hudAttention;
		private HudMicLevel m_hudMicLevel;
		private OperationalState? m_hudLightSensor;
		private HudHallControl m_hudHallControl;
		private OperationalState? m_ikodaState;
		private uint? m_ikodaPreferredBaseStation;
		private TagTypePriority? m_tagPriority;
		private TagPurposePriority? m_purposePriority;
		private OperationalState? m_parAlarmState;
		private OperationalState? m_pagerState;
		private TicTurnOnOptions? m_ticDefaultTurnOn;
		private TicBacklightTiltDownBehavior m_ticBacklightTiltDownBehavior;
		private BacklightTiltBehavior m_ticBacklightTiltUpBehavior;
		private TicUserPalettes m_ticUserPalettes;
		private OperationalState? m_ticOverylay;
		private ThermographyInfoType m_ticThermographyInfo;
		private ModulesPresent? m_requiredModules;
		private OperationalState? m_overhaulAlarmAck;

		/// <summary>
		/// Hands out the underlying collection itself as an enumerable, without taking the lock, so
		/// callers see later adds and removes.
		/// </summary>
		public IEnumerable<UserDataState> userDataState { get { return m_userDataState; } }

		/// <summary>
		/// Presence here means a non-empty collection, so clearing it and never adding to it both
		/// read as absent.
		/// </summary>
		public bool HasUserDataState { get { return m_userDataState.Count > 0; } }

		public void AddUserDataStateItem(UserDataState item) { lock (SystemConfigurationSyncLock) { m_userDataState.Add(item); updated = true; } }

		/// <summary>
		/// Membership is checked before the lock is taken; removing an item that is not present
		/// leaves the collection and updated untouched.
		/// </summary>
		public void RemoveUserDataStateItem(UserDataState item) { if (m_userDataState.Contains(item)) { lock (SystemConfigurationSyncLock) { m_userDataState.Remove(item); updated = true; } } }

		/// <summary>
		/// The bounds check only rejects indexes at or past the end; a negative index passes it and
		/// is left to the collection's own indexer.
		/// </summary>
		public UserDataState GetUserDataStateAtIndex(int index) { if (m_userDataState.Count > index) return m_userDataState[index]; throw new IndexOutOfRangeException(); }

		/// <summary>
		/// Sets updated even when the collection was already empty.
		/// </summary>
		public void ClearUserDataState() { lock (SystemConfigurationSyncLock) { m_userDataState.Clear(); updated = true; } }

		public bool HasTimeZone { get { return (object)m_timeZone != null; } }
		public TimeZoneInfo timeZone
		{
			get { return m_timeZone; }
			// Compares by reference through the object casts, so assigning a different
			// TimeZoneInfo instance describing the same zone still counts as a change and sets
			// updated.
			set { if ((object)m_timeZone != (object)value) { lock (SystemConfigurationSyncLock) { m_timeZone = value; updated = true; } } }
		}

		public bool HasPeriodicLogInterval { get { return m_periodicLogInterval != null; } }
		/// <summary>
		/// Unlike the setters, the Clear methods do not compare first, so clearing an already
		/// absent value still sets updated.
		/// </summary>
		public void ClearPeriodicLogInterval() { lock (SystemConfigurationSyncLock) { m_periodicLogInterval = null; updated = true; } }
		public uint periodicLogInterval
		{
			// An absent interval reads as 0, the same as an explicit 0; only
			// HasPeriodicLogInterval tells them apart.
			get { return m_periodicLogInterval ?? default(uint); }
			// The lifted nullable comparison is true when the field is null, so the first
			// assignment always stores, even for 0; assigning the value already held does nothing
			// and leaves updated alone.
			set { if (m_periodicLogInterval != value) { lock (SystemConfigurationSyncLock) { m_periodicLogInterval = value; updated = true; } } }
		}

		public bool HasOverhaulAlarmState { get { return m_overhaulAlarmState != null; } }
		public OperationalState overhaulAlarmState
		{
			get { return m_overhaulAlarmState ?? OperationalState.DISABLED; }
			// Example: when unset, this reads DISABLED, yet assigning DISABLED still stores it,
			// because null != DISABLED, and HasOverhaulAlarmState turns true.
			set { if (m_overhaulAlarmState != value) { lock (SystemConfigurationSyncLock) { m_overhaulAlarmState = value; updated = true; } } }
		}
		public void ClearOverhaulAlarmState() { lock (SystemConfigurationSyncLock) { m_overhaulAlarmState = null; updated = true; } }

		public bool HasBluetoothState { get { return m_bluetoothState != null; } }
		public OperationalState bluetoothState
		{
			get { return m_bluetoothState ?? OperationalState.DISABLED; }
			set { if (m_bluetoothState != value) { lock (SystemConfigurationSyncLock) { m_bluetoothState = value; updated = true; } } }
		}
		public void ClearBluetoothState() { lock (SystemConfigurationSyncLock) { m_bluetoothState = null; updated = true; } }

		public bool HasBluetoothPairSave { get { return m_bluetoothPairSave != null; } }
		public OperationalState bluetoothPairSave
		{
			get { return m_bluetoothPairSave ?? OperationalState.DISABLED; }
			set { if (m_bluetoothPairSave != value) { lock (SystemConfigurationSyncLock) { m_bluetoothPairSave = value; updated = true; } } }
		}
		public void ClearBluetoothPairSave() { lock (SystemConfigurationSyncLock) { m_bluetoothPairSave = null; updated = true; } }

		/// <summary>
		/// Null and an empty string both count as absent here, unlike the nullable settings, where
		/// only null does.
		/// </summary>
		public bool HasBluetoothName { get { return !string.IsNullOrEmpty(m_bluetoothName); } }
		public string bluetoothName
		{
			get { return string.IsNullOrEmpty(m_bluetoothName) ? string.Empty : m_bluetoothName; }
			// Assigning "" to a null name counts as a change and sets updated, yet
			// HasBluetoothName stays false and the getter still returns an empty string.
			set { if (m_bluetoothName != value) { lock (SystemConfigurationSyncLock) { m_bluetoothName = value; updated = true; } } }
		}

		/// <summary>
		/// The PIN follows the same null-or-empty rules as the Bluetooth name above.
		/// </summary>
		public bool HasBluetoothPin { get { return !string.IsNullOrEmpty(m_bluetoothPin); } }
		public string bluetoothPin
		{
			get { return string.IsNullOrEmpty(m_bluetoothPin) ? string.Empty : m_bluetoothPin; }
			set { if (m_bluetoothPin != value) { lock (SystemConfigurationSyncLock) { m_bluetoothPin = value; updated = true; } } }
		}

		public bool HasApprovalMode { get { return m_approvalMode != null; } }
		public ApprovalSettingType approvalMode
		{
			// An absent approval mode reads as APPROV_NFPA_1981_1982_Y2013, not as the enum's zero
			// value.
			get { return m_approvalMode ?? ApprovalSettingType.APPROV_NFPA_1981_1982_Y2013; }
			set { if (m_approvalMode != value) { lock (SystemConfigurationSyncLock) { m_approvalMode = value; updated = true; } } }
		}
		public void ClearApprovalMode() { lock (SystemConfigurationSyncLock) { m_approvalMode = null; updated = true; } }

		public bool HasTagStoreDuration { get { return m_tagStoreDuration != null; } }
		public void ClearTagStoreDuration() { lock (SystemConfigurationSyncLock) { m_tagStoreDuration = null; updated = true; } }
		public uint tagStoreDuration
		{
			get { return m_tagStoreDuration ?? default(uint); }
			// Same rules as periodicLogInterval: unset reads as 0, and any first assignment marks
			// it present.
			set { if (m_tagStoreDuration != value) { lock (SystemConfigurationSyncLock) { m_tagStoreDuration = value; updated = true; } } }
		}

		/// <summary>
		/// Presence is a plain null test on the reference; the getter returns null when absent
		/// rather than a default object.
		/// </summary>
		public bool HasCylinderDescription { get { return (object)m_cylinderDescription != null; } }
		public CylinderDescription cylinderDescription
		{
			get { return m_cylinderDescription; }
			// The reference comparison means replacing the description with an equal but separate
			// instance sets updated, while changes made inside the same instance go through
			// without this setter and do not set it.
			set { if ((object)m_cylinderDescription != (object)value) { lock (SystemConfigurationSyncLock) { m_cylinderDescription = value; updated = true; } } }
		}

		public bool HasLowPressureSoundState { get { return m_lowPressureSoundState != null; } }
		public OperationalState lowPressureSoundState
		{
			get { return m_lowPressureSoundState ?? OperationalState.DISABLED; }
			set { if (m_lowPressureSoundState != value) { lock (SystemConfigurationSyncLock) { m_lowPressureSoundState = value; updated = true; } } }
		}
		public void ClearLowPressureSoundState() { lock (SystemConfigurationSyncLock) { m_lowPressureSoundState = null; updated = true; } }

		public bool HasLowPressureAlarm { get { return m_lowPressureAlarm != null; } }
		public LowPressureAlarmThresholdType lowPressureAlarm
		{
			// An absent threshold reads as LOW_ALARM_PERCENT25, so callers that skip
			// HasLowPressureAlarm cannot tell it from an explicit 25 percent setting.
			get { return m_lowPressureAlarm ?? LowPressureAlarmThresholdType.LOW_ALARM_PERCENT25; }
			set { if (m_lowPressureAlarm != value) { lock (SystemConfigurationSyncLock) { m_lowPressureAlarm = value; updated = true; } } }
		}
		public void ClearLowPressureAlarm() { lock (SystemConfigurationSyncLock) { m_lowPressureAlarm = null; updated = true; } }

		public bool HasMediumPressureSoundState { get { return m_mediumPressureSoundState != null; } }
		public OperationalState mediumPressureSoundState
		{
			get { return m_mediumPressureSoundState ?? OperationalState.DISABLED; }
			set { if (m_mediumPressureSoundState != value) { lock (SystemConfigurationSyncLock) { m_mediumPressureSoundState = value; updated = true; } } }
		}
		public void ClearMediumPressureSoundState() { lock (SystemConfigurationSyncLock) { m_mediumPressureSoundState = null; updated = true; } }

		public bool HasMediumPressureSound { get { return m_mediumPressureSound != null; } }
		public MediumPressureSoundType mediumPressureSound
		{
			// An absent sound mode reads as MEDIUM_PRESSURE_TYPE_SOUND_ONCE.
			get { return m_mediumPressureSound ?? MediumPressureSoundType.MEDIUM_PRESSURE_TYPE_SOUND_ONCE; }
			set { if (m_mediumPressureSound != value) { lock (SystemConfigurationSyncLock) { m_mediumPressureSound = value; updated = true; } } }
		}
		public void ClearMediumPressureSound() { lock (SystemConfigurationSyncLock) { m_mediumPressureSound = null; updated = true; } }

		public bool HasMediumPressureAlarm { get { return m_mediumPressureAlarm != null; } }
		public MediumPressureAlarmThresholdType mediumPressureAlarm
		{
			// An absent medium threshold reads as MEDIUM_ALARM_PERCENT50.
			get { return m_mediumPressureAlarm ?? MediumPressureAlarmThresholdType.MEDIUM_ALARM_PERCENT50; }
			set { if (m_mediumPressureAlarm != value) { lock (SystemConfigurationSyncLock) { m_mediumPressureAlarm = value; updated = true; } } }
		}
		public void ClearMediumPressureAlarm() { lock (SystemConfigurationSyncLock) { m_mediumPressureAlarm = null; updated = true; } }

		public bool HasPressureDropAlarmState { get { return m_pressureDropAlarmState != null; } }
		public OperationalState pressureDropAlarmState
		{
			get { return m_pressureDropAlarmState ?? OperationalState.DISABLED; }
			set { if (m_pressureDropAlarmState != value) { lock (SystemConfigurationSyncLock) { m_pressureDropAlarmState = value; updated = true; } } }
		}
		public void ClearPressureDropAlarmState() { lock (SystemConfigurationSyncLock) { m_pressureDropAlarmState = null; updated = true; } }

		public bool HasPressureTimeRemaining { get { return m_pressureTimeRemaining != null; } }
		public PressureTimeRemainingType pressureTimeRemaining
		{
			// An absent value reads as PRESSURE_TIME_REMAINING_EMPTY, which is also a value that
			// can be stored explicitly; HasPressureTimeRemaining tells the two cases apart.
			get { return m_pressureTimeRemaining ?? PressureTimeRemainingType.PRESSURE_TIME_REMAINING_EMPTY; }
			set { if (m_pressureTimeRemaining != value) { lock (SystemConfigurationSyncLock) { m_pressureTimeRemaining = value; updated = true; } } }
		}
		public void ClearPressureTimeRemaining() { lock (SystemConfigurationSyncLock) { m_pressureTimeRemaining = null; updated = true; } }

		public bool HasPressureLightAlarm { get { return m_pressureLightAlarm != null; } }
		public PressureLightThresholdType pressureLightAlarm
		{
			// An absent light threshold reads as PRESSURE_LIGHT_LOW; as with the other enum
			// settings, the first assignment of any value, the default included, marks it present.
			get { return m_pressureLightAlarm ?? PressureLightThresholdType.PRESSURE_LIGHT_LOW; }
			set { if (m_pressureLightAlarm != value) { lock (SystemConfigurationSyncLock) { m_pressureLightAlarm = value; updated = true; } } }
		}
	}
}

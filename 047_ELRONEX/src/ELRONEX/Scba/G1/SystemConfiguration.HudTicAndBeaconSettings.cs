/*
 * Holds part of the SystemConfiguration message: configuration values for training, voice and
 * audio, HUD, TIC, tag priority, beacon and test settings, plus the methods that turn the message
 * into bytes. Enum and number values are kept in nullable fields, so "not set" stays distinct from
 * any real value; composite values are kept as object references, where null means "not set".
 * Every setter and Clear method writes under SystemConfigurationSyncLock and raises the shared
 * updated flag. The serializers take the same lock while they size and write the fields. GetBytes
 * and GetBytesDelimited call WriteTo and WriteDelimitedTo through a MemoryStream, entering the
 * lock again on the same thread, which C# lock allows.
 */
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX
{
namespace Scba
{
namespace G1
{
public partial class SystemConfiguration : VarintEncodingBase.Message {

  #region trainingMode
  /// <summary>
  /// When unset, the getter returns TRAINING_DISABLED, so reading this property alone cannot tell
  /// an unset field from one set to TRAINING_DISABLED.
  /// </summary>
  public TrainingModeType trainingMode {
    get {
		 if (m_trainingMode == null) {
			return TrainingModeType.TRAINING_DISABLED;
		  }
		 // The null case has already returned above, so GetValueOrDefault here only unwraps the
		 // stored value.
		 return m_trainingMode.GetValueOrDefault();
	  }
    set {
	 // The comparison runs before the lock and skips equal values, so setting the current value
	 // again leaves updated untouched. When the field is null, null != value is true, so the first
	 // assignment, even of TRAINING_DISABLED, is stored and marks updated.
	 if (m_trainingMode != value) {
	    // The stored value and the updated flag change inside one lock, so a serializer holding
	    // the same lock never sees one without the other.
	    lock (SystemConfigurationSyncLock) {
	      m_trainingMode = value;
	      updated = true;
	    }
	 }
    }
  }
  /// <summary>
  /// Sets the field back to null and marks updated even if it was already null.
  /// </summary>
  public void ClearTrainingMode() {
    lock (SystemConfigurationSyncLock) {
      m_trainingMode = null;
      updated = true;
    }
  }
  #endregion

  #region voiceAmplification
  /// <summary>
  /// Only this check separates a stored VOICE_NEVER_AMPLIFY from an unset field, because the getter
  /// below returns VOICE_NEVER_AMPLIFY for both.
  /// </summary>
  public bool HasVoiceAmplification {
   get { return m_voiceAmplification.HasValue; }
  }
  public VoiceAmplificationType voiceAmplification {
    get {
		 if (m_voiceAmplification == null) {
			return VoiceAmplificationType.VOICE_NEVER_AMPLIFY;
		  }
		 return m_voiceAmplification.GetValueOrDefault();
	  }
    set {
	 if (m_voiceAmplification != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_voiceAmplification = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearVoiceAmplification() {
    lock (SystemConfigurationSyncLock) {
      m_voiceAmplification = null;
      updated = true;
    }
  }
  #endregion

  #region voiceAmpPreAlarmSound
  /// <summary>
  /// Like the other OperationalState properties here, an unset value reads as DISABLED; use
  /// HasVoiceAmpPreAlarmSound to tell the two apart.
  /// </summary>
  public bool HasVoiceAmpPreAlarmSound {
   get { return m_voiceAmpPreAlarmSound.HasValue; }
  }
  public OperationalState voiceAmpPreAlarmSound {
    get {
		 if (m_voiceAmpPreAlarmSound == null) {
			return OperationalState.DISABLED;
		  }
		 return m_voiceAmpPreAlarmSound.GetValueOrDefault();
	  }
    set {
	 if (m_voiceAmpPreAlarmSound != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_voiceAmpPreAlarmSound = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearVoiceAmpPreAlarmSound() {
    lock (SystemConfigurationSyncLock) {
      m_voiceAmpPreAlarmSound = null;
      updated = true;
    }
  }
  #endregion

  #region audioFilter
  public bool HasAudioFilter {
   get { return m_audioFilter.HasValue; }
  }
  /// <summary>
  /// An unset filter reads as AUDIO_AUTO_DEFAULT rather than the enum's zero value, so a caller
  /// comparing against that default cannot detect absence.
  /// </summary>
  public AudioFilterType audioFilter {
    get {
		 if (m_audioFilter == null) {
			return AudioFilterType.AUDIO_AUTO_DEFAULT;
		  }
		 return m_audioFilter.GetValueOrDefault();
	  }
    set {
	 if (m_audioFilter != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_audioFilter = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearAudioFilter() {
    lock (SystemConfigurationSyncLock) {
      m_audioFilter = null;
      updated = true;
    }
  }
  #endregion

  #region engineeringMode
  public bool HasEngineeringMode {
   get { return m_engineeringMode.HasValue; }
  }
  /// <summary>
  /// An unset mode reads as ENGINEERING_MODE_DISABLED; Clear and the setter both mark updated.
  /// </summary>
  public EngineeringModeType engineeringMode {
    get {
		 if (m_engineeringMode == null) {
			return EngineeringModeType.ENGINEERING_MODE_DISABLED;
		  }
		 return m_engineeringMode.GetValueOrDefault();
	  }
    set {
	 if (m_engineeringMode != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_engineeringMode = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearEngineeringMode() {
    lock (SystemConfigurationSyncLock) {
      m_engineeringMode = null;
      updated = true;
    }
  }
  #endregion

  #region hudDisplayMode
  /// <summary>
  /// For reference-typed fields, presence means a non-null reference. There is no Clear method, so
  /// assigning null is how the value is removed.
  /// </summary>
  public bool HasHudDisplayMode {
   get { return m_hudDisplayMode != null; }
  }
  public HudDisplayMode hudDisplayMode {
    get { return m_hudDisplayMode; }
    // Unlike the nullable-backed setters, this one does not compare first. Assigning the same
    // reference, or null over null, still marks updated. The object is stored by reference, so
    // changes made to it later are not tracked by updated.
    set {
      lock (SystemConfigurationSyncLock) {
        m_hudDisplayMode = value;
        updated = true;
      }
    }
  }
  #endregion

  #region hudAttention
  public bool HasHudAttention {
   get { return m_hudAttention.HasValue; }
  }
  public OperationalState hudAttention {
    get {
		 if (m_hudAttention == null) {
			return OperationalState.DISABLED;
		  }
		 return m_hudAttention.GetValueOrDefault();
	  }
    set {
	 if (m_hudAttention != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_hudAttention = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearHudAttention() {
    lock (SystemConfigurationSyncLock) {
      m_hudAttention = null;
      updated = true;
    }
  }
  #endregion

  #region hudMicLevel
  public bool HasHudMicLevel {
   get { return m_hudMicLevel != null; }
  }
  /// <summary>
  /// Same reference pattern as hudDisplayMode: a null reference reads as absent, and every
  /// assignment marks updated.
  /// </summary>
  public HudMicLevel hudMicLevel {
    get { return m_hudMicLevel; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_hudMicLevel = value;
        updated = true;
      }
    }
  }
  #endregion

  #region hudLightSensor
  public bool HasHudLightSensor {
   get { return m_hudLightSensor.HasValue; }
  }
  public OperationalState hudLightSensor {
    get {
		 if (m_hudLightSensor == null) {
			return OperationalState.DISABLED;
		  }
		 return m_hudLightSensor.GetValueOrDefault();
	  }
    set {
	 if (m_hudLightSensor != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_hudLightSensor = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearHudLightSensor() {
    lock (SystemConfigurationSyncLock) {
      m_hudLightSensor = null;
      updated = true;
    }
  }
  #endregion

  #region hudHallControl
  public bool HasHudHallControl {
   get { return m_hudHallControl != null; }
  }
  public HudHallControl hudHallControl {
    get { return m_hudHallControl; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_hudHallControl = value;
        updated = true;
      }
    }
  }
  #endregion

  #region ikodaState
  /// <summary>
  /// An unset state reads as DISABLED; check HasIkodaState to tell that apart from an explicit
  /// DISABLED.
  /// </summary>
  public bool HasIkodaState {
   get { return m_ikodaState.HasValue; }
  }
  public OperationalState ikodaState {
    get {
		 if (m_ikodaState == null) {
			return OperationalState.DISABLED;
		  }
		 return m_ikodaState.GetValueOrDefault();
	  }
    set {
	 if (m_ikodaState != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_ikodaState = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearIkodaState() {
    lock (SystemConfigurationSyncLock) {
      m_ikodaState = null;
      updated = true;
    }
  }
  #endregion

  #region ikodaPreferredBaseStation
  public bool HasIkodaPreferredBaseStation {
   get { return m_ikodaPreferredBaseStation.HasValue; }
  }
  /// <summary>
  /// Clear appears before the property here but behaves like the other Clear methods: it nulls the
  /// field and marks updated.
  /// </summary>
  public void ClearIkodaPreferredBaseStation() {
    lock (SystemConfigurationSyncLock) {
      m_ikodaPreferredBaseStation = null;
      updated = true;
    }
  }
  /// <summary>
  /// An unset station reads as 0 (default(uint)), the same as an explicit 0, so
  /// HasIkodaPreferredBaseStation is the only way to tell the two apart.
  /// </summary>
  public uint ikodaPreferredBaseStation {
    get {
		 if (m_ikodaPreferredBaseStation == null) {
			return default(uint);
		  }
		 return m_ikodaPreferredBaseStation.GetValueOrDefault();
	  }
    set {
	 if (m_ikodaPreferredBaseStation != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_ikodaPreferredBaseStation = value;
	      updated = true;
	    }
	 }
    }
  }
  #endregion

  #region tagPriority
  public bool HasTagPriority {
   get { return m_tagPriority.HasValue; }
  }
  /// <summary>
  /// An unset priority reads as TAG_PRIORITY_RESOURCEASSIGNMENT.
  /// </summary>
  public TagTypePriority tagPriority {
    get {
		 if (m_tagPriority == null) {
			return TagTypePriority.TAG_PRIORITY_RESOURCEASSIGNMENT;
		  }
		 return m_tagPriority.GetValueOrDefault();
	  }
    set {
	 if (m_tagPriority != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_tagPriority = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearTagPriority() {
    lock (SystemConfigurationSyncLock) {
      m_tagPriority = null;
      updated = true;
    }
  }
  #endregion

  #region purposePriority
  public bool HasPurposePriority {
   get { return m_purposePriority.HasValue; }
  }
  /// <summary>
  /// An unset purpose priority reads as TAG_PURPOSE_PRIORITY_ASSIGNMENT.
  /// </summary>
  public TagPurposePriority purposePriority {
    get {
		 if (m_purposePriority == null) {
			return TagPurposePriority.TAG_PURPOSE_PRIORITY_ASSIGNMENT;
		  }
		 return m_purposePriority.GetValueOrDefault();
	  }
    set {
	 if (m_purposePriority != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_purposePriority = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearPurposePriority() {
    lock (SystemConfigurationSyncLock) {
      m_purposePriority = null;
      updated = true;
    }
  }
  #endregion

  #region parAlarmState
  public bool HasParAlarmState {
   get { return m_parAlarmState.HasValue; }
  }
  public OperationalState parAlarmState {
    get {
		 if (m_parAlarmState == null) {
			return OperationalState.DISABLED;
		  }
		 return m_parAlarmState.GetValueOrDefault();
	  }
    set {
	 if (m_parAlarmState != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_parAlarmState = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearParAlarmState() {
    lock (SystemConfigurationSyncLock) {
      m_parAlarmState = null;
      updated = true;
    }
  }
  #endregion

  #region pagerState
  public bool HasPagerState {
   get { return m_pagerState.HasValue; }
  }
  /// <summary>
  /// An unset state reads as DISABLED; assigning DISABLED to an unset field still stores it and
  /// marks updated, because null differs from any value.
  /// </summary>
  public OperationalState pagerState {
    get {
		 if (m_pagerState == null) {
			return OperationalState.DISABLED;
		  }
		 return m_pagerState.GetValueOrDefault();
	  }
    set {
	 if (m_pagerState != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_pagerState = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearPagerState() {
    lock (SystemConfigurationSyncLock) {
      m_pagerState = null;
      updated = true;
    }
  }
  #endregion

  #region ticDefaultTurnOn
  public bool HasTicDefaultTurnOn {
   get { return m_ticDefaultTurnOn.HasValue; }
  }
  /// <summary>
  /// An unset option reads as TIC_TURNON_DISABLED.
  /// </summary>
  public TicTurnOnOptions ticDefaultTurnOn {
    get {
		 if (m_ticDefaultTurnOn == null) {
			return TicTurnOnOptions.TIC_TURNON_DISABLED;
		  }
		 return m_ticDefaultTurnOn.GetValueOrDefault();
	  }
    set {
	 if (m_ticDefaultTurnOn != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_ticDefaultTurnOn = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearTicDefaultTurnOn() {
    lock (SystemConfigurationSyncLock) {
      m_ticDefaultTurnOn = null;
      updated = true;
    }
  }
  #endregion

  #region ticBacklightTiltDownBehavior
  public bool HasTicBacklightTiltDownBehavior {
   get { return m_ticBacklightTiltDownBehavior != null; }
  }
  /// <summary>
  /// The property type TicBacklightTiltDownBehavior differs from the BacklightTiltBehavior type
  /// used by the tilt-up property below.
  /// </summary>
  public TicBacklightTiltDownBehavior ticBacklightTiltDownBehavior {
    get { return m_ticBacklightTiltDownBehavior; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_ticBacklightTiltDownBehavior = value;
        updated = true;
      }
    }
  }
  #endregion

  #region ticBacklightTiltUpBehavior
  public bool HasTicBacklightTiltUpBehavior {
   get { return m_ticBacklightTiltUpBehavior != null; }
  }
  public BacklightTiltBehavior ticBacklightTiltUpBehavior {
    get { return m_ticBacklightTiltUpBehavior; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_ticBacklightTiltUpBehavior = value;
        updated = true;
      }
    }
  }
  #endregion

  #region ticUserPalettes
  public bool HasTicUserPalettes {
   get { return m_ticUserPalettes != null; }
  }
  /// <summary>
  /// A palette object assigned here is kept by reference; assign null to remove it.
  /// </summary>
  public TicUserPalettes ticUserPalettes {
    get { return m_ticUserPalettes; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_ticUserPalettes = value;
        updated = true;
      }
    }
  }
  #endregion

  #region ticOverylay
  public bool HasTicOverylay {
   get { return m_ticOverylay.HasValue; }
  }
  /// <summary>
  /// The name is spelled ticOverylay throughout, in the field, property, Has check and Clear
  /// method, so any rename must cover all four together.
  /// </summary>
  public OperationalState ticOverylay {
    get {
		 if (m_ticOverylay == null) {
			return OperationalState.DISABLED;
		  }
		 return m_ticOverylay.GetValueOrDefault();
	  }
    set {
	 if (m_ticOverylay != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_ticOverylay = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearTicOverylay() {
    lock (SystemConfigurationSyncLock) {
      m_ticOverylay = null;
      updated = true;
    }
  }
  #endregion

  #region ticThermographyInfo
  public bool HasTicThermographyInfo {
   get { return m_ticThermographyInfo != null; }
  }
  public ThermographyInfoType ticThermographyInfo {
    get { return m_ticThermographyInfo; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_ticThermographyInfo = value;
        updated = true;
      }
    }
  }
  #endregion

  #region requiredModules
  public bool HasRequiredModules {
   get { return m_requiredModules.HasValue; }
  }
  /// <summary>
  /// An unset value reads as MODULES_PM rather than the enum's zero value.
  /// </summary>
  public ModulesPresent requiredModules {
    get {
		 if (m_requiredModules == null) {
			return ModulesPresent.MODULES_PM;
		  }
		 return m_requiredModules.GetValueOrDefault();
	  }
    set {
	 if (m_requiredModules != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_requiredModules = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearRequiredModules() {
    lock (SystemConfigurationSyncLock) {
      m_requiredModules = null;
      updated = true;
    }
  }
  #endregion

  #region overhaulAlarmAck
  public bool HasOverhaulAlarmAck {
   get { return m_overhaulAlarmAck.HasValue; }
  }
  public OperationalState overhaulAlarmAck {
    get {
		 if (m_overhaulAlarmAck == null) {
			return OperationalState.DISABLED;
		  }
		 return m_overhaulAlarmAck.GetValueOrDefault();
	  }
    set {
	 if (m_overhaulAlarmAck != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_overhaulAlarmAck = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearOverhaulAlarmAck() {
    lock (SystemConfigurationSyncLock) {
      m_overhaulAlarmAck = null;
      updated = true;
    }
  }
  #endregion

  #region beaconState
  public bool HasBeaconState {
   get { return m_beaconState.HasValue; }
  }
  /// <summary>
  /// Beacon settings follow the same patterns as the rest: nullable fields with a fallback on read,
  /// and reference fields with null meaning absent.
  /// </summary>
  public OperationalState beaconState {
    get {
		 if (m_beaconState == null) {
			return OperationalState.DISABLED;
		  }
		 return m_beaconState.GetValueOrDefault();
	  }
    set {
	 if (m_beaconState != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_beaconState = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearBeaconState() {
    lock (SystemConfigurationSyncLock) {
      m_beaconState = null;
      updated = true;
    }
  }
  #endregion

  #region beaconPower
  public bool HasBeaconPower {
   get { return m_beaconPower.HasValue; }
  }
  public void ClearBeaconPower() {
    lock (SystemConfigurationSyncLock) {
      m_beaconPower = null;
      updated = true;
    }
  }
  /// <summary>
  /// An unset power reads as 0, which cannot be told apart from an explicit 0 without
  /// HasBeaconPower. The value is a signed int, unlike the uint beacon values.
  /// </summary>
  public int beaconPower {
    get {
		 if (m_beaconPower == null) {
			return default(int);
		  }
		 return m_beaconPower.GetValueOrDefault();
	  }
    set {
	 if (m_beaconPower != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_beaconPower = value;
	      updated = true;
	    }
	 }
    }
  }
  #endregion

  #region beaconChannel
  public bool HasBeaconChannel {
   get { return m_beaconChannel != null; }
  }
  /// <summary>
  /// A whole channel list is held by reference. Replacing it marks updated, but editing the list in
  /// place does not.
  /// </summary>
  public BeaconChannelList beaconChannel {
    get { return m_beaconChannel; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_beaconChannel = value;
        updated = true;
      }
    }
  }
  #endregion

  #region beaconModulation
  public bool HasBeaconModulation {
   get { return m_beaconModulation.HasValue; }
  }
  public void ClearBeaconModulation() {
    lock (SystemConfigurationSyncLock) {
      m_beaconModulation = null;
      updated = true;
    }
  }
  /// <summary>
  /// Unset reads as 0; use HasBeaconModulation to tell that apart from a stored 0.
  /// </summary>
  public uint beaconModulation {
    get {
		 if (m_beaconModulation == null) {
			return default(uint);
		  }
		 return m_beaconModulation.GetValueOrDefault();
	  }
    set {
	 if (m_beaconModulation != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_beaconModulation = value;
	      updated = true;
	    }
	 }
    }
  }
  #endregion

  #region beaconCca
  public bool HasBeaconCca {
   get { return m_beaconCca.HasValue; }
  }
  public OperationalState beaconCca {
    get {
		 if (m_beaconCca == null) {
			return OperationalState.DISABLED;
		  }
		 return m_beaconCca.GetValueOrDefault();
	  }
    set {
	 if (m_beaconCca != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_beaconCca = value;
	      updated = true;
	    }
	 }
    }
  }
  public void ClearBeaconCca() {
    lock (SystemConfigurationSyncLock) {
      m_beaconCca = null;
      updated = true;
    }
  }
  #endregion

  #region beaconPanId
  public bool HasBeaconPanId {
   get { return m_beaconPanId.HasValue; }
  }
  public void ClearBeaconPanId() {
    lock (SystemConfigurationSyncLock) {
      m_beaconPanId = null;
      updated = true;
    }
  }
  /// <summary>
  /// Unset reads as 0; use HasBeaconPanId to tell that apart from a stored 0.
  /// </summary>
  public uint beaconPanId {
    get {
		 if (m_beaconPanId == null) {
			return default(uint);
		  }
		 return m_beaconPanId.GetValueOrDefault();
	  }
    set {
	 if (m_beaconPanId != value) {
	    lock (SystemConfigurationSyncLock) {
	      m_beaconPanId = value;
	      updated = true;
	    }
	 }
    }
  }
  #endregion

  #region beaconAntenna
  public bool HasBeaconAntenna {
   get { return m_beaconAntenna != null; }
  }
  public BeaconAntenna beaconAntenna {
    get { return m_beaconAntenna; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_beaconAntenna = value;
        updated = true;
      }
    }
  }
  #endregion

  #region radioTestMode
  public bool HasRadioTestMode {
   get { return m_radioTestMode != null; }
  }
  /// <summary>
  /// The test-related objects below are stored by reference with no equality check, so each
  /// assignment marks updated.
  /// </summary>
  public RadioTestMode radioTestMode {
    get { return m_radioTestMode; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_radioTestMode = value;
        updated = true;
      }
    }
  }
  #endregion

  #region beaconTestOptions
  public bool HasBeaconTestOptions {
   get { return m_beaconTestOptions != null; }
  }
  public BeaconTestOptions beaconTestOptions {
    get { return m_beaconTestOptions; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_beaconTestOptions = value;
        updated = true;
      }
    }
  }
  #endregion

  #region bluetoothTestOptions
  public bool HasBluetoothTestOptions {
   get { return m_bluetoothTestOptions != null; }
  }
  public BluetoothTestOptions bluetoothTestOptions {
    get { return m_bluetoothTestOptions; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_bluetoothTestOptions = value;
        updated = true;
      }
    }
  }
  #endregion

  #region motorTest
  public bool HasMotorTest {
   get { return m_motorTest != null; }
  }
  public MotorTest motorTest {
    get { return m_motorTest; }
    set {
      lock (SystemConfigurationSyncLock) {
        m_motorTest = value;
        updated = true;
      }
    }
  }
  #endregion

  /// <summary>
  /// The lock is held from sizing through writing. A setter running between SerializedSize and
  /// Write could otherwise change a field and make the written bytes differ from the size the
  /// stream was created with.
  /// </summary>
  public override void WriteTo(Stream output) {
    lock (SystemConfigurationSyncLock) {
      int size = SerializedSize();
      // The precomputed size is passed to newInstance before anything is written.
      CodedOutputStream e = CodedOutputStream.newInstance(output, size);
      Write(e);
      // Without flush, bytes still held by the coded stream may never reach output.
      e.flush();
    }
  }

  /// <summary>
  /// Writes a length prefix, then the address, then the message body. The prefix counts the address
  /// and the body, but not the prefix itself.
  /// </summary>
  public override void WriteDelimitedTo(Stream output, int address) {
    lock(SystemConfigurationSyncLock) {
      // Worked example: if SerializedSize() is 10 and address is 300, the address varint takes 2
      // bytes (300 is at least 128 and below 16384), so size is 12. The prefix for 12 takes 1
      // byte, so total_size is 13.
      int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
      int total_size = size;
      total_size += CodedOutputStream.computeInt32SizeNoTag(size);
      CodedOutputStream e = CodedOutputStream.newInstance(output, total_size);
      // The order of these writes is the wire layout. A reader takes the length first, then the
      // address, then exactly size minus the address bytes of message data.
      e.writeInt32NoTag(size);
      e.writeUInt32NoTag(address);
      Write(e);
      e.flush();
    }
  }

  /// <summary>
  /// Enters the lock again through WriteTo on the same thread, which the C# lock statement allows,
  /// so the whole snapshot is taken under one continuous hold.
  /// </summary>
  public override byte[] GetBytes() {
    lock (SystemConfigurationSyncLock) {
      byte[] ret;
      using (MemoryStream ms = new MemoryStream()) {
        WriteTo(ms);
        // After WriteTo the position is at the end of the stream. Without this rewind, Read would
        // copy nothing and leave the array all zeros.
        ms.Seek(0, SeekOrigin.Begin);
        ret = new byte[ms.Length];
        // The length is cast to int to size the copy, so the byte array equals exactly what
        // WriteTo produced.
        ms.Read(ret, 0, (int)ms.Length);
      }
      return ret;
    }
  }

  /// <summary>
  /// Same as GetBytes, but the buffer holds the delimited form, with the length prefix and address
  /// varint ahead of the message bytes.
  /// </summary>
  public override byte[] GetBytesDelimited(int address) {
    lock (SystemConfigurationSyncLock) {
      byte[] ret;
      using (MemoryStream ms = new MemoryStream()) {
        WriteDelimitedTo(ms, address);
        // The rewind is needed here for the same reason as in GetBytes, since WriteDelimitedTo
        // leaves the position at the end.
        ms.Seek(0, SeekOrigin.Begin);
        ret = new byte[ms.Length];
        ms.Read(ret, 0, (int)ms.Length);
      }
      return ret;
    }
  }

}
}
}
}

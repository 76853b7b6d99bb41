/*
 * Wraps one group of settings of the configuration object in properties that tell an unset value
 * apart from a set one. Value-typed settings sit in nullable fields: the getter returns a fixed
 * default when the field is empty, a Has property reports HasValue, and a Clear method empties the
 * field again. Reference-typed settings return their field unchanged, test for null to report
 * presence, and can be unset only by assigning null. Every write and every clear takes
 * SystemConfigurationSyncLock and sets the shared updated flag, which is how the rest of the class
 * learns that something changed.
 */
namespace ELRONEX.Scba.G1
{
    public partial class SystemConfiguration
    {
        /// <summary>
        /// Empties the field and sets updated even when the field was already null, so a clear
        /// always counts as a change. The setters, by contrast, skip a value equal to the one
        /// already stored.
        /// </summary>
        public void ClearPressureLightAlarm()
        {
            // Holding the lock makes the cleared field and the updated flag change together for
            // any other code that takes SystemConfigurationSyncLock.
            lock (SystemConfigurationSyncLock)
            {
                m_pressureLightAlarm = null;
                updated = true;
            }
        }

        /// <summary>
        /// True only after a value was assigned. Reading pressureLightState cannot tell this,
        /// because an unset field and an explicit DISABLED both read as DISABLED.
        /// </summary>
        public bool HasPressureLightState { get { return m_pressureLightState.HasValue; } }

        public OperationalState pressureLightState
        {
            get { return m_pressureLightState ?? OperationalState.DISABLED; }
            // The comparison is lifted over the nullable field, so null never equals a value.
            // Assigning DISABLED to an unset field stores it, makes HasPressureLightState true and
            // sets updated, though the getter returns DISABLED both before and after. Assigning
            // the value already stored does nothing and leaves updated as it was.
            set { if (m_pressureLightState != value) { lock (SystemConfigurationSyncLock) { m_pressureLightState = value; updated = true; } } }
        }

        public void ClearPressureLightState()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_pressureLightState = null;
                updated = true;
            }
        }

        /// <summary>
        /// Same nullable pattern as the pressure light state: DISABLED when unset, and no change
        /// flagged when an equal value is assigned again.
        /// </summary>
        public bool HasPressureOverAlarm { get { return m_pressureOverAlarm.HasValue; } }

        public OperationalState pressureOverAlarm
        {
            get { return m_pressureOverAlarm ?? OperationalState.DISABLED; }
            set { if (m_pressureOverAlarm != value) { lock (SystemConfigurationSyncLock) { m_pressureOverAlarm = value; updated = true; } } }
        }

        public void ClearPressureOverAlarm()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_pressureOverAlarm = null;
                updated = true;
            }
        }

        /// <summary>
        /// Reference-typed setting: presence is a null test rather than HasValue, and there is no
        /// Clear method, so assigning null is the only way back to unset.
        /// </summary>
        public bool HasThermalAlarmMode { get { return m_thermalAlarmMode != null; } }

        public ThermalAlarmMode thermalAlarmMode
        {
            // Returns the field itself with no default, so callers get null when nothing was set
            // and should check HasThermalAlarmMode first.
            get { return m_thermalAlarmMode; }
            // Equality here depends on the != operator of ThermalAlarmMode. With only the default
            // reference comparison, a new instance always counts as a change, even when its
            // contents are equal.
            set { if (m_thermalAlarmMode != value) { lock (SystemConfigurationSyncLock) { m_thermalAlarmMode = value; updated = true; } } }
        }

        public bool HasPassAlarmMode { get { return m_passAlarmMode != null; } }

        public PassAlarmMode passAlarmMode
        {
            get { return m_passAlarmMode; }
            set { if (m_passAlarmMode != value) { lock (SystemConfigurationSyncLock) { m_passAlarmMode = value; updated = true; } } }
        }

        public bool HasScreenContent { get { return m_screenContent.HasValue; } }

        public ScreenContent screenContent
        {
            // Unset reads as SCREEN_PRESSURE_TIMEREMAINING. HasScreenContent is the only way to
            // tell that apart from an explicit choice of the same value.
            get { return m_screenContent ?? ScreenContent.SCREEN_PRESSURE_TIMEREMAINING; }
            set { if (m_screenContent != value) { lock (SystemConfigurationSyncLock) { m_screenContent = value; updated = true; } } }
        }

        /// <summary>
        /// After this call the getter falls back to SCREEN_PRESSURE_TIMEREMAINING and
        /// HasScreenContent turns false. Updated is set whatever the earlier state was.
        /// </summary>
        public void ClearScreenContent()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_screenContent = null;
                updated = true;
            }
        }
        /// <summary>
        /// Reference-typed setting. The same BacklightTiltBehavior type also backs
        /// ticBacklightTiltUpBehavior, but the two fields are stored and flagged separately.
        /// </summary>
        public bool HasBacklightTiltBehavior { get { return m_backlightTiltBehavior != null; } }

        public BacklightTiltBehavior backlightTiltBehavior
        {
            get { return m_backlightTiltBehavior; }
            set { if (m_backlightTiltBehavior != value) { lock (SystemConfigurationSyncLock) { m_backlightTiltBehavior = value; updated = true; } } }
        }

        public bool HasTrainingMode { get { return m_trainingMode.HasValue; } }

        public TrainingModeType trainingMode
        {
            // An unset mode reads as TRAINING_DISABLED.
            get { return m_trainingMode ?? TrainingModeType.TRAINING_DISABLED; }
            set { if (m_trainingMode != value) { lock (SystemConfigurationSyncLock) { m_trainingMode = value; updated = true; } } }
        }

        public void ClearTrainingMode()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_trainingMode = null;
                updated = true;
            }
        }

        public bool HasVoiceAmplification { get { return m_voiceAmplification.HasValue; } }

        public VoiceAmplificationType voiceAmplification
        {
            // Unset reads as VOICE_NEVER_AMPLIFY, so code that only reads the property treats an
            // unconfigured value like an explicit VOICE_NEVER_AMPLIFY.
            get { return m_voiceAmplification ?? VoiceAmplificationType.VOICE_NEVER_AMPLIFY; }
            set { if (m_voiceAmplification != value) { lock (SystemConfigurationSyncLock) { m_voiceAmplification = value; updated = true; } } }
        }

        public void ClearVoiceAmplification()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_voiceAmplification = null;
                updated = true;
            }
        }

        public bool HasVoiceAmpPreAlarmSound { get { return m_voiceAmpPreAlarmSound.HasValue; } }

        public OperationalState voiceAmpPreAlarmSound
        {
            get { return m_voiceAmpPreAlarmSound ?? OperationalState.DISABLED; }
            set { if (m_voiceAmpPreAlarmSound != value) { lock (SystemConfigurationSyncLock) { m_voiceAmpPreAlarmSound = value; updated = true; } } }
        }

        public void ClearVoiceAmpPreAlarmSound()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_voiceAmpPreAlarmSound = null;
                updated = true;
            }
        }

        public bool HasAudioFilter { get { return m_audioFilter.HasValue; } }

        public AudioFilterType audioFilter
        {
            // Unset reads as AUDIO_AUTO_DEFAULT.
            get { return m_audioFilter ?? AudioFilterType.AUDIO_AUTO_DEFAULT; }
            set { if (m_audioFilter != value) { lock (SystemConfigurationSyncLock) { m_audioFilter = value; updated = true; } } }
        }

        public void ClearAudioFilter()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_audioFilter = null;
                updated = true;
            }
        }

        /// <summary>
        /// Like the other reference-typed settings, the HUD display mode has no Clear method;
        /// assign null to drop it.
        /// </summary>
        public bool HasHudDisplayMode { get { return m_hudDisplayMode != null; } }

        public HudDisplayMode hudDisplayMode
        {
            get { return m_hudDisplayMode; }
            set { if (m_hudDisplayMode != value) { lock (SystemConfigurationSyncLock) { m_hudDisplayMode = value; updated = true; } } }
        }

        public bool HasHudAttention { get { return m_hudAttention.HasValue; } }

        public OperationalState hudAttention
        {
            get { return m_hudAttention ?? OperationalState.DISABLED; }
            set { if (m_hudAttention != value) { lock (SystemConfigurationSyncLock) { m_hudAttention = value; updated = true; } } }
        }

        public void ClearHudAttention()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_hudAttention = null;
                updated = true;
            }
        }

        /// <summary>
        /// hudMicLevel and hudHallControl follow the reference-typed pattern: the getter may return
        /// null, presence is a null check, and assigning null unsets them.
        /// </summary>
        public bool HasHudMicLevel { get { return m_hudMicLevel != null; } }

        public HudMicLevel hudMicLevel
        {
            get { return m_hudMicLevel; }
            set { if (m_hudMicLevel != value) { lock (SystemConfigurationSyncLock) { m_hudMicLevel = value; updated = true; } } }
        }

        public bool HasHudLightSensor { get { return m_hudLightSensor.HasValue; } }

        public OperationalState hudLightSensor
        {
            get { return m_hudLightSensor ?? OperationalState.DISABLED; }
            set { if (m_hudLightSensor != value) { lock (SystemConfigurationSyncLock) { m_hudLightSensor = value; updated = true; } } }
        }

        public void ClearHudLightSensor()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_hudLightSensor = null;
                updated = true;
            }
        }

        public bool HasHudHallControl { get { return m_hudHallControl != null; } }

        public HudHallControl hudHallControl
        {
            get { return m_hudHallControl; }
            set { if (m_hudHallControl != value) { lock (SystemConfigurationSyncLock) { m_hudHallControl = value; updated = true; } } }
        }

        /// <summary>
        /// ikodaState and its Clear method follow the nullable pattern, with DISABLED as the unset
        /// value.
        /// </summary>
        public bool HasIkodaState { get { return m_ikodaState.HasValue; } }

        public OperationalState ikodaState
        {
            get { return m_ikodaState ?? OperationalState.DISABLED; }
            set { if (m_ikodaState != value) { lock (SystemConfigurationSyncLock) { m_ikodaState = value; updated = true; } } }
        }

        public void ClearIkodaState()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_ikodaState = null;
                updated = true;
            }
        }

        /// <summary>
        /// Needed because the getter's fallback of 0 is also a value that can be stored.
        /// </summary>
        public bool HasIkodaPreferredBaseStation { get { return m_ikodaPreferredBaseStation.HasValue; } }

        public void ClearIkodaPreferredBaseStation()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_ikodaPreferredBaseStation = null;
                updated = true;
            }
        }
        /// <summary>
        /// Example: on an unset field, reading gives 0 and HasIkodaPreferredBaseStation is false.
        /// Assigning 0 stores 0, sets updated and makes HasIkodaPreferredBaseStation true. A second
        /// assignment of 0 changes nothing.
        /// </summary>
        public uint ikodaPreferredBaseStation
        {
            get { return m_ikodaPreferredBaseStation ?? 0; }
            set { if (m_ikodaPreferredBaseStation != value) { lock (SystemConfigurationSyncLock) { m_ikodaPreferredBaseStation = value; updated = true; } } }
        }

        public bool HasTagPriority { get { return m_tagPriority.HasValue; } }

        public TagTypePriority tagPriority
        {
            // Unset reads as TAG_PRIORITY_RESOURCEASSIGNMENT.
            get { return m_tagPriority ?? TagTypePriority.TAG_PRIORITY_RESOURCEASSIGNMENT; }
            set { if (m_tagPriority != value) { lock (SystemConfigurationSyncLock) { m_tagPriority = value; updated = true; } } }
        }

        public void ClearTagPriority()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_tagPriority = null;
                updated = true;
            }
        }

        public bool HasPurposePriority { get { return m_purposePriority.HasValue; } }

        public TagPurposePriority purposePriority
        {
            // Unset reads as TAG_PURPOSE_PRIORITY_ASSIGNMENT.
            get { return m_purposePriority ?? TagPurposePriority.TAG_PURPOSE_PRIORITY_ASSIGNMENT; }
            set { if (m_purposePriority != value) { lock (SystemConfigurationSyncLock) { m_purposePriority = value; updated = true; } } }
        }

        public void ClearPurposePriority()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_purposePriority = null;
                updated = true;
            }
        }

        /// <summary>
        /// parAlarmState and pagerState below repeat the nullable pattern, with DISABLED as the
        /// unset value.
        /// </summary>
        public bool HasParAlarmState { get { return m_parAlarmState.HasValue; } }

        public OperationalState parAlarmState
        {
            get { return m_parAlarmState ?? OperationalState.DISABLED; }
            set { if (m_parAlarmState != value) { lock (SystemConfigurationSyncLock) { m_parAlarmState = value; updated = true; } } }
        }

        public void ClearParAlarmState()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_parAlarmState = null;
                updated = true;
            }
        }

        public bool HasPagerState { get { return m_pagerState.HasValue; } }

        public OperationalState pagerState
        {
            get { return m_pagerState ?? OperationalState.DISABLED; }
            set { if (m_pagerState != value) { lock (SystemConfigurationSyncLock) { m_pagerState = value; updated = true; } } }
        }

        public void ClearPagerState()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_pagerState = null;
                updated = true;
            }
        }

        public bool HasTicDefaultTurnOn { get { return m_ticDefaultTurnOn.HasValue; } }

        public TicTurnOnOptions ticDefaultTurnOn
        {
            // Unset reads as TIC_TURNON_DISABLED.
            get { return m_ticDefaultTurnOn ?? TicTurnOnOptions.TIC_TURNON_DISABLED; }
            set { if (m_ticDefaultTurnOn != value) { lock (SystemConfigurationSyncLock) { m_ticDefaultTurnOn = value; updated = true; } } }
        }

        public void ClearTicDefaultTurnOn()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_ticDefaultTurnOn = null;
                updated = true;
            }
        }
        /// <summary>
        /// Tilt-down uses its own TicBacklightTiltDownBehavior type, while tilt-up reuses
        /// BacklightTiltBehavior. Both are reference-typed, with null meaning unset.
        /// </summary>
        public bool HasTicBacklightTiltDownBehavior { get { return m_ticBacklightTiltDownBehavior != null; } }

        public TicBacklightTiltDownBehavior ticBacklightTiltDownBehavior
        {
            get { return m_ticBacklightTiltDownBehavior; }
            set { if (m_ticBacklightTiltDownBehavior != value) { lock (SystemConfigurationSyncLock) { m_ticBacklightTiltDownBehavior = value; updated = true; } } }
        }
        public bool HasTicBacklightTiltUpBehavior { get { return m_ticBacklightTiltUpBehavior != null; } }

        public BacklightTiltBehavior ticBacklightTiltUpBehavior
        {
            get { return m_ticBacklightTiltUpBehavior; }
            set { if (m_ticBacklightTiltUpBehavior != value) { lock (SystemConfigurationSyncLock) { m_ticBacklightTiltUpBehavior = value; updated = true; } } }
        }

        /// <summary>
        /// The palettes object is held by reference. The setter flags a change only when the != of
        /// TicUserPalettes reports a difference, so changes made through an already stored object
        /// do not set updated.
        /// </summary>
        public bool HasTicUserPalettes { get { return m_ticUserPalettes != null; } }

        public TicUserPalettes ticUserPalettes
        {
            get { return m_ticUserPalettes; }
            set { if (m_ticUserPalettes != value) { lock (SystemConfigurationSyncLock) { m_ticUserPalettes = value; updated = true; } } }
        }

        /// <summary>
        /// Nullable pattern again: DISABLED when unset, and ClearTicOverylay returns the setting to
        /// unset.
        /// </summary>
        public bool HasTicOverylay { get { return m_ticOverylay.HasValue; } }

        public OperationalState ticOverylay
        {
            get { return m_ticOverylay ?? OperationalState.DISABLED; }
            set { if (m_ticOverylay != value) { lock (SystemConfigurationSyncLock) { m_ticOverylay = value; updated = true; } } }
        }

        public void ClearTicOverylay()
        {
            lock (SystemConfigurationSyncLock)
            {
                m_ticOverylay = null;
                updated = true;
            }
        }

        /// <summary>
        /// Reference-typed: the getter can return null, so check HasTicThermographyInfo before
        /// using the result.
        /// </summary>
        public bool HasTicThermographyInfo { get { return m_ticThermographyInfo != null; } }

        public ThermographyInfoType ticThermographyInfo
        {
            get { return m_ticThermographyInfo; }
            set { if (m_ticThermographyInfo != value) { lock (SystemConfigurationSyncLock) { m_ticThermographyInfo = value; updated = true; } } }
        }

        /// <summary>
        /// Reports HasValue of the nullable m_requiredModules field, which is true once a value has
        /// been stored there.
        /// </summary>
        public bool HasRequiredModules { get { return m_requiredModules.HasValue; } }
    }


}

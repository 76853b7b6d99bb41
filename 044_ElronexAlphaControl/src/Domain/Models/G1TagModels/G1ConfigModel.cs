/*
 * Holds an editable, change-notifying view of a G1 SystemConfiguration message and converts it to
 * and from that message and its serialized bytes. Scalar settings are nullable, and null means the
 * field is absent from the message. Grouped settings live in child models that are always present
 * and are written back only when their Exists flag is set. LoadFromProto, reached from the config
 * constructor or the ProtoBytes setter, routes every field through its property setter so bindings
 * are notified. ToProto refuses to build a message while validation reports errors, and the HUD
 * filter and pressure scale are fixed at construction from a fresh settings model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services.Validation;
using Elronex.Library;
using Elronex.Library.Measures;
using ELRONEX.Scba.G1;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    using proto = ELRONEX.Scba.G1.SystemConfiguration;
    /// <summary>
    /// Validation comes from the base class, with the IkodaPreferredBaseStation rules installed by
    /// SetValidation; child errors feed in through HasChildErrors.
    /// </summary>
    public class G1ConfigModel : ValidationWithChildrenModelBase, IModelView
    {
        /// <summary>
        /// Each read builds a separate, default-initialised instance, so two reads never share
        /// state.
        /// </summary>
        public static G1ConfigModel NewModel { get { return new G1ConfigModel(); } }
        /// <summary>
        /// Copied once from the settings model's DisplayPressureUnit in either constructor and not
        /// changed afterwards.
        /// </summary>
        public PressureScale PressureScale { get; private set; }

        /// <summary>
        /// Each member's value is an hour count that ToProto casts straight to the uint written to
        /// the message: OneWeek is 7 × 24 = 168. None is 0, which is distinct from a null
        /// TagStoreDuration: 0 is still written as a value, while null omits the field.
        /// </summary>
        public enum TagStoreDurations : uint { None = 0, TwelveHours = 12, TwentyFourHours = 24, OneWeek = 168 }

        /// <summary>
        /// Screen content values the display selector must not offer (the message declares no
        /// cylinder screen, so none). A stored value in this list still round-trips through ScreenContent.
        /// </summary>
        private static readonly proto.ScreenContent[] SCREEN_CONTENT_FILTER = { };
        private bool _canSave;
        private string _tagName;
        private string _description;
        private G1UserDataStateModel _userDataState;
        private TagStoreDurations? _tagStoreDuration;
        private proto.OperationalState? _lowPressureSoundState;
        private proto.OperationalState? _mediumPressureSoundState;
        private proto.MediumPressureSoundType? _mediumPressureSoundType;
        private proto.MediumPressureAlarmThresholdType? _mediumPressureAlarmThreshold;
        private proto.OperationalState? _pressureDropAlarmState;
        private proto.PressureTimeRemainingType? _pressureTimeRemaining;
        private proto.PressureLightThresholdType? _pressureLightAlarm;
        private proto.OperationalState? _pressureLightState;
        private G1ThermalAlarmModeModel _g1ThermalAlarm;
        private proto.OperationalState? _overhaulAlarmState;
        private proto.ScreenContent? _screenContent;
        private G1BacklightTiltBehaviorModel _backlightTiltBehavior;
        private proto.TrainingModeType? _trainingMode;
        private proto.VoiceAmplificationType? _voiceAmplification;
        private proto.OperationalState? _voiceAmpPreAlarmSound;
        private proto.OperationalState? _bluetoothState;
        private proto.OperationalState? _bluetoothPairSave;
        private G1HudDisplayModeModel _hudDisplayMode;
        private proto.OperationalState? _ikodaState;
        private string _ikodaPreferredBaseStation;
        private proto.TagTypePriority? _tagTypePriority;
        private proto.TagPurposePriority? _tagPurposePriority;
        /// <summary>
        /// Readonly, so it can only be assigned in the constructors; both constructors set it
        /// before any HudDisplayMode model is built from it.
        /// </summary>
        private readonly IEnumerable<proto.HudDisplayModeType> _hudFilters;
        private proto.TicTurnOnOptions? _ticDefaultTurnOn;
        private G1TicBacklightTiltDownBehaviorModel _ticBacklightTiltDownBehavior;
        private G1TicUserPalettesModel _ticUserPalettes;
        private proto.OperationalState? _ticOverlay;
        private G1ThermographyInfoTypeModel _ticThermographyInfo;
        /// <summary>
        /// Cache for IsNfpa; null means the global setting has not been looked up yet.
        /// </summary>
        private bool? _isNfpa;

        /// <summary>
        /// The setter raises a change notification even when the value is unchanged, unlike the
        /// other setters here.
        /// </summary>
        public bool CanSave
        {
            get
            {
                return _canSave;
            }
            set
            {
                _canSave = value;
                NotifyOfPropertyChange(() => CanSave);
            }
        }
        public Guid ID { get; set; }
        public string TagName
        {
            get { return _tagName; }
            set
            {
                if (_tagName != value)
                {
                    _tagName = value;
                    NotifyOfPropertyChange(() => TagName);
                    // Save is enabled only for a non-empty name. Replacing a non-null name with
                    // null stores the null, then throws a NullReferenceException here on Length.
                    CanSave = _tagName.Length > 0;
                }
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyOfPropertyChange(() => Description);
                }
            }
        }
        public bool IsNfpa
        {
            get
            {
                // The mapper is resolved and the compliance compared only on the first read; later
                // reads return the cached result, even if the global setting changes meanwhile.
                if (_isNfpa == null)
                {
                    IGlobalSettingMapper mapper = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>();
                    _isNfpa = mapper.PressureThresholdCompliance.Equals(Elronex.AlphaService.Database.PressureThresholdCompliance.Nfpa);
                }
                return _isNfpa.Value;
            }
        }
        public G1UserDataStateModel UserDataState
        {
            get { return _userDataState; }
            set
            {
                // The child-model setters share this pattern: only a different instance is stored
                // and notified. Assigning null throws a NullReferenceException when the handler is
                // attached.
                if (!ReferenceEquals(_userDataState, value))
                {
                    _userDataState = value;
                    NotifyOfPropertyChange(() => UserDataState);
                    // Re-raises the child's HasErrors change as this model's HasErrors, so a view
                    // bound to the parent sees the child's validation state. Other property
                    // changes of the child are not forwarded.
                    _userDataState.PropertyChanged += (sender, args) => { if (args.PropertyName.Equals("HasErrors")) NotifyOfPropertyChange(() => HasErrors); };
                }
            }
        }
        public TagStoreDurations? TagStoreDuration
        {
            get { return _tagStoreDuration; }
            set
            {
                if (_tagStoreDuration != value)
                {
                    _tagStoreDuration = value;
                    NotifyOfPropertyChange(() => TagStoreDuration);
                }
            }
        }
        public proto.OperationalState? LowPressureSoundState
        {
            get { return _lowPressureSoundState; }
            set
            {
                if (_lowPressureSoundState != value)
                {
                    _lowPressureSoundState = value;
                    NotifyOfPropertyChange(() => LowPressureSoundState);
                }
            }
        }
        public proto.OperationalState? MediumPressureSoundState
        {
            get { return _mediumPressureSoundState; }
            set
            {
                if (_mediumPressureSoundState != value)
                {
                    _mediumPressureSoundState = value;
                    NotifyOfPropertyChange(() => MediumPressureSoundState);
                }
            }
        }
        public proto.MediumPressureSoundType? MediumPressureSoundType
        {
            get { return _mediumPressureSoundType; }
            set
            {
                if (_mediumPressureSoundType != value)
                {
                    _mediumPressureSoundType = value;
                    NotifyOfPropertyChange(() => MediumPressureSoundType);
                }
            }
        }
        public proto.MediumPressureAlarmThresholdType? MediumPressureAlarmThreshold
        {
            get { return _mediumPressureAlarmThreshold; }
            set
            {
                if (_mediumPressureAlarmThreshold != value)
                {
                    _mediumPressureAlarmThreshold = value;
                    NotifyOfPropertyChange(() => MediumPressureAlarmThreshold);
                }
            }
        }
        public proto.OperationalState? PressureDropAlarmState
        {
            get { return _pressureDropAlarmState; }
            set
            {
                if (_pressureDropAlarmState != value)
                {
                    _pressureDropAlarmState = value;
                    NotifyOfPropertyChange(() => PressureDropAlarmState);
                }
            }
        }
        public proto.PressureTimeRemainingType? PressureTimeRemaining
        {
            get { return _pressureTimeRemaining; }
            set
            {
                if (_pressureTimeRemaining != value)
                {
                    _pressureTimeRemaining = value;
                    NotifyOfPropertyChange(() => PressureTimeRemaining);
                }
            }
        }
        public proto.PressureLightThresholdType? PressureLightAlarm
        {
            get { return _pressureLightAlarm; }
            set
            {
                if (_pressureLightAlarm != value)
                {
                    _pressureLightAlarm = value;
                    NotifyOfPropertyChange(() => PressureLightAlarm);
                }
            }
        }
        public proto.OperationalState? PressureLightState
        {
            get { return _pressureLightState; }
            set
            {
                if (_pressureLightState != value)
                {
                    _pressureLightState = value;
                    NotifyOfPropertyChange(() => PressureLightState);
                }
            }
        }
        public G1ThermalAlarmModeModel ThermalAlarm
        {
            get { return _g1ThermalAlarm; }
            set
            {
                if (!ReferenceEquals(_g1ThermalAlarm, value))
                {
                    _g1ThermalAlarm = value;
                    NotifyOfPropertyChange(() => ThermalAlarm);
                    _g1ThermalAlarm.PropertyChanged += (sender, args) => { if (args.PropertyName.Equals("HasErrors")) NotifyOfPropertyChange(() => HasErrors); };
                }
            }
        }
        public proto.OperationalState? OverhaulAlarmState
        {
            get { return _overhaulAlarmState; }
            set
            {
                if (_overhaulAlarmState != value)
                {
                    _overhaulAlarmState = value;
                    NotifyOfPropertyChange(() => OverhaulAlarmState);
                }
            }
        }
        public proto.ScreenContent? ScreenContent
        {
            get { return _screenContent; }
            set
            {
                if (_screenContent != value)
                {
                    _screenContent = value;
                    NotifyOfPropertyChange(() => ScreenContent);
                    // ScreenContentForDisplay is derived from ScreenContent, so it is notified
                    // together with it.
                    NotifyOfPropertyChange(() => ScreenContentForDisplay);
                }
            }
        }
        public proto.ScreenContent? ScreenContentForDisplay
        {
            // Hides a stored value that the filter lists by returning null, while ScreenContent
            // keeps it for ToProto. With the filter as declared, this always equals ScreenContent.
            get { return (ScreenContent.HasValue && SCREEN_CONTENT_FILTER.Contains(ScreenContent.Value)) ? null : ScreenContent; }
            set
            {
                // Writes through to ScreenContent, whose setter raises both notifications when the
                // value changes. The extra ScreenContent notification below fires even when the
                // value is unchanged.
                ScreenContent = value;
                NotifyOfPropertyChange(() => ScreenContent);
            }
        }
        /// <summary>
        /// Exposes the filtered enum values as their names, for a selector to exclude; yields
        /// nothing while the filter array is empty.
        /// </summary>
        public IEnumerable<object> ScreenContentFilterOut { get { return SCREEN_CONTENT_FILTER.Select(f => f.ToString()); } }
        public G1BacklightTiltBehaviorModel BacklightTiltBehavior
        {
            get { return _backlightTiltBehavior; }
            set
            {
                if (!ReferenceEquals(_backlightTiltBehavior, value))
                {
                    _backlightTiltBehavior = value;
                    NotifyOfPropertyChange(() => BacklightTiltBehavior);
                    _backlightTiltBehavior.PropertyChanged += (sender, args) => { if (args.PropertyName.Equals("HasErrors")) NotifyOfPropertyChange(() => HasErrors); };
                }
            }
        }
        public proto.TrainingModeType? TrainingMode
        {
            get { return _trainingMode; }
            set
            {
                if (_trainingMode != value)
                {
                    _trainingMode = value;
                    NotifyOfPropertyChange(() => TrainingMode);
                }
            }
        }
        public proto.VoiceAmplificationType? VoiceAmplification
        {
            get { return _voiceAmplification; }
            set
            {
                if (_voiceAmplification != value)
                {
                    _voiceAmplification = value;
                    NotifyOfPropertyChange(() => VoiceAmplification);
                }
            }
        }
        public proto.OperationalState? VoiceAmpPreAlarmSound
        {
            get { return _voiceAmpPreAlarmSound; }
            set
            {
                if (_voiceAmpPreAlarmSound != value)
                {
                    _voiceAmpPreAlarmSound = value;
                    NotifyOfPropertyChange(() => VoiceAmpPreAlarmSound);
                }
            }
        }
        public proto.OperationalState? BluetoothState
        {
            get { return _bluetoothState; }
            set
            {
                if (_bluetoothState != value)
                {
                    _bluetoothState = value;
                    NotifyOfPropertyChange(() => BluetoothState);
                }
            }
        }
        public proto.OperationalState? BluetoothPairSave
        {
            get { return _bluetoothPairSave; }
            set
            {
                if (_bluetoothPairSave != value)
                {
                    _bluetoothPairSave = value;
                    NotifyOfPropertyChange(() => BluetoothPairSave);
                }
            }
        }
        public G1HudDisplayModeModel HudDisplayMode
        {
            get { return _hudDisplayMode; }
            set
            {
                if (!ReferenceEquals(_hudDisplayMode, value))
                {
                    _hudDisplayMode = value;
                    NotifyOfPropertyChange(() => HudDisplayMode);
                    _hudDisplayMode.PropertyChanged += (sender, args) => { if (args.PropertyName.Equals("HasErrors")) NotifyOfPropertyChange(() => HasErrors); };
                }
            }
        }
        public proto.OperationalState? IkodaState
        {
            get { return _ikodaState; }
            set
            {
                if (_ikodaState != value)
                {
                    _ikodaState = value;
                    NotifyOfPropertyChange(() => IkodaState);
                    // The base-station value is notified again whenever the Ikoda state changes,
                    // so anything bound to it, including its validation display, re-reads it.
                    NotifyOfPropertyChange(() => IkodaPreferredBaseStation);
                }
            }
        }
        public string IkodaPreferredBaseStation
        {
            get { return _ikodaPreferredBaseStation; }
            set
            {
                if (_ikodaPreferredBaseStation != value)
                {
                    _ikodaPreferredBaseStation = value;
                    NotifyOfPropertyChange(() => IkodaPreferredBaseStation);
                }
            }
        }

        public proto.TagTypePriority? TagPriority
        {
            get { return _tagTypePriority; }
            set
            {
                if (_tagTypePriority != value)
                {
                    _tagTypePriority = value;
                    NotifyOfPropertyChange(() => TagPriority);
                }
            }
        }

        public proto.TagPurposePriority? PurposePriority
        {
            get { return _tagPurposePriority; }
            set
            {
                if (_tagPurposePriority != value)
                {
                    _tagPurposePriority = value;
                    NotifyOfPropertyChange(() => PurposePriority);
                }
            }
        }

        public proto.TicTurnOnOptions? TicDefaultTurnOn
        {
            get { return _ticDefaultTurnOn; }
            set
            {
                if (_ticDefaultTurnOn != value)
                {
                    _ticDefaultTurnOn = value;
                    NotifyOfPropertyChange(() => TicDefaultTurnOn);
                }
            }
        }
        public G1TicBacklightTiltDownBehaviorModel TicBacklightTiltDownBehavior
        {
            get { return _ticBacklightTiltDownBehavior; }
            set
            {
                if (!ReferenceEquals(_ticBacklightTiltDownBehavior, value))
                {
                    _ticBacklightTiltDownBehavior = value;
                    NotifyOfPropertyChange(() => TicBacklightTiltDownBehavior);
                    _ticBacklightTiltDownBehavior.PropertyChanged += (sender, args) => { if (args.PropertyName.Equals("HasErrors")) NotifyOfPropertyChange(() => HasErrors); };
                }
            }
        }
        public G1TicUserPalettesModel TicUserPalettes
        {
            get { return _ticUserPalettes; }
            set
            {
                if (!ReferenceEquals(_ticUserPalettes, value))
                {
                    _ticUserPalettes = value;
                    NotifyOfPropertyChange(() => TicUserPalettes);
                    _ticUserPalettes.PropertyChanged += (sender, args) => { if (args.PropertyName.Equals("HasErrors")) NotifyOfPropertyChange(() => HasErrors); };
                }
            }
        }
        public proto.OperationalState? TicOverlay
        {
            get { return _ticOverlay; }
            set
            {
                if (_ticOverlay != value)
                {
                    _ticOverlay = value;
                    NotifyOfPropertyChange(() => TicOverlay);
                }
            }
        }
        public G1ThermographyInfoTypeModel TicThermographyInfo
        {
            get { return _ticThermographyInfo; }
            set
            {
                if (!ReferenceEquals(_ticThermographyInfo, value))
                {
                    _ticThermographyInfo = value;
                    NotifyOfPropertyChange(() => TicThermographyInfo);
                    _ticThermographyInfo.PropertyChanged += (sender, args) => { if (args.PropertyName.Equals("HasErrors")) NotifyOfPropertyChange(() => HasErrors); };
                }
            }
        }
        /// <summary>
        /// Reading serializes the current state and so throws InvalidDataException, through
        /// ToProto, while HasErrors is true. Writing parses the bytes and replaces every field
        /// through LoadFromProto.
        /// </summary>
        public byte[] ProtoBytes {
            get {
                var systemConfiguration = ToProto();
                return systemConfiguration.GetBytes();
            }
            set {
                var systemConfiguration = proto.ParseSystemConfiguration(value);
                LoadFromProto(systemConfiguration);
            }
        }

        /// <summary>
        /// Under ELRONEX pressure compliance, the HUD modes Disabled and DeviceOnly are filtered; the
        /// message declares neither mode, so no compliance setting filters anything.
        /// </summary>
        private IEnumerable<proto.HudDisplayModeType> GetFilter(AlphaControlSettingsModel settings)
        {
            // Both branches return an empty array, so every compliance setting produces an empty
            // filter.
            if (settings.PressureThresholdCompliance == Elronex.AlphaService.Database.PressureThresholdCompliance.En)
            {
                return new proto.HudDisplayModeType[] { };
            }
            return new proto.HudDisplayModeType[] { };
        }

        public G1ConfigModel()
        {
            // Validation is installed first, so the property assignments that follow already run
            // against it.
            SetValidation();
            UserDataState = new G1UserDataStateModel();
            ThermalAlarm = new G1ThermalAlarmModeModel();
            BacklightTiltBehavior = new G1BacklightTiltBehaviorModel();
            var settings = new AlphaControlSettingsModel();
            PressureScale = settings.DisplayPressureUnit;
            // Must come before the HudDisplayMode line, which passes the filter into the new child
            // model.
            _hudFilters = GetFilter(settings);
            HudDisplayMode = new G1HudDisplayModeModel(_hudFilters);
            TicBacklightTiltDownBehavior = new G1TicBacklightTiltDownBehaviorModel();
            TicUserPalettes = new G1TicUserPalettesModel();
            TicThermographyInfo = new G1ThermographyInfoTypeModel();
        }

        /// <summary>
        /// The message overload reads the same settings as the parameterless constructor.
        /// LoadFromProto then creates every child model, so none are built here.
        /// </summary>
        public G1ConfigModel(proto config)
        {
            SetValidation();
            var settings = new AlphaControlSettingsModel();
            PressureScale = settings.DisplayPressureUnit;
            // Must precede LoadFromProto, which hands _hudFilters to the HUD child model.
            _hudFilters = GetFilter(settings);
            LoadFromProto(config);
        }

        private void SetValidation()
        {
            // Both rules check IkodaPreferredBaseStation: a regular expression test and a hex
            // range check from 0 to 255 that also accepts an empty value. Either failure
            // contributes to HasErrors, which blocks ToProto.
            Validation = this.WithValidations()
                             .ValidateThat<MatchRegularExpression, string>(() => IkodaPreferredBaseStation, "[0-9A-F]", Resources.AlphaTagPreferredBaseStationNumericOnly)
                             .AndThat<IsHexStringInRangeOrEmpty, string>(() => IkodaPreferredBaseStation, 0, 255, Resources.AlphaTagPreferredBaseStationOutOfRange);
        }

        private void LoadFromProto(proto config)
        {
            // A missing group yields a fresh default child model rather than null, so ToProto and
            // HasChildErrors can read the children without null checks.
            UserDataState = config.HasUserDataState ? new G1UserDataStateModel(config.userDataState) : new G1UserDataStateModel();
            // Only hour counts declared in TagStoreDurations are kept: 168 loads as OneWeek, while
            // an undeclared count such as 48 loads as null and is then left out by ToProto.
            if (config.HasTagStoreDuration && Enum.IsDefined(typeof(TagStoreDurations), config.tagStoreDuration))
            {
                TagStoreDuration = (TagStoreDurations)config.tagStoreDuration;
            }
            else
            {
                TagStoreDuration = null;
            }
            // Each absent optional field is set to null through its property, so loading a sparser
            // message clears values from an earlier load instead of leaving them behind.
            if (config.HasLowPressureSoundState) LowPressureSoundState = config.lowPressureSoundState; else LowPressureSoundState = null;
            if (config.HasMediumPressureSoundState) MediumPressureSoundState = config.mediumPressureSoundState; else MediumPressureSoundState = null;
            // The sound type is loaded regardless of MediumPressureSoundState, but ToProto writes
            // it back only when that state is ENABLED.
            if (config.HasMediumPressureSound) MediumPressureSoundType = config.mediumPressureSound; else MediumPressureSoundType = null;
            if (config.HasMediumPressureAlarm) MediumPressureAlarmThreshold = config.mediumPressureAlarm; else MediumPressureAlarmThreshold = null;
            if (config.HasPressureDropAlarmState) PressureDropAlarmState = config.pressureDropAlarmState; else PressureDropAlarmState = null;
            if (config.HasPressureTimeRemaining) PressureTimeRemaining = config.pressureTimeRemaining; else PressureTimeRemaining = null;
            // Loaded regardless of PressureLightState; ToProto writes it back only when that state
            // is ENABLED.
            if (config.HasPressureLightAlarm) PressureLightAlarm = config.pressureLightAlarm; else PressureLightAlarm = null;
            if (config.HasPressureLightState) PressureLightState = config.pressureLightState; else PressureLightState = null;
            if (config.HasOverhaulAlarmState) OverhaulAlarmState = config.overhaulAlarmState; else OverhaulAlarmState = null;

            // Every load creates new child instances, so each child setter attaches its forwarding
            // handler to the new object and raises its notification.
            ThermalAlarm = config.HasThermalAlarmMode ? new G1ThermalAlarmModeModel(config.thermalAlarmMode) : new G1ThermalAlarmModeModel();

            if (config.HasScreenContent) ScreenContent = config.screenContent; else ScreenContent = null;
            BacklightTiltBehavior = config.HasBacklightTiltBehavior ? new G1BacklightTiltBehaviorModel(config.backlightTiltBehavior) : new G1BacklightTiltBehaviorModel();

            if (config.HasTrainingMode) TrainingMode = config.trainingMode; else TrainingMode = null;
            if (config.HasVoiceAmplification) VoiceAmplification = config.voiceAmplification; else VoiceAmplification = null;
            if (config.HasVoiceAmpPreAlarmSound) VoiceAmpPreAlarmSound = config.voiceAmpPreAlarmSound; else VoiceAmpPreAlarmSound = null;
            if (config.HasBluetoothState) BluetoothState = config.bluetoothState; else BluetoothState = null;
            if (config.HasBluetoothPairSave) BluetoothPairSave = config.bluetoothPairSave; else BluetoothPairSave = null;

            // Both branches pass the filter fixed at construction, so a loaded HUD mode is
            // constrained the same way as a default one.
            HudDisplayMode = config.HasHudDisplayMode ? new G1HudDisplayModeModel(config.hudDisplayMode, _hudFilters) : new G1HudDisplayModeModel(_hudFilters);
            if (config.HasIkodaState) IkodaState = config.ikodaState; else IkodaState = null;
            // Stored as uppercase hex with at least two digits, so 10 becomes "0A" and 300 becomes
            // "12C". ToProto parses the text back as hex.
            IkodaPreferredBaseStation = config.HasIkodaPreferredBaseStation ? config.ikodaPreferredBaseStation.ToString("X2") : null;

            if (config.HasTagPriority) TagPriority = config.tagPriority; else TagPriority = null;
            if (config.HasPurposePriority) PurposePriority = config.purposePriority; else PurposePriority = null;

            if (config.HasTicDefaultTurnOn) TicDefaultTurnOn = config.ticDefaultTurnOn; else TicDefaultTurnOn = null;
            TicBacklightTiltDownBehavior = config.HasTicBacklightTiltDownBehavior ? new G1TicBacklightTiltDownBehaviorModel(config.ticBacklightTiltDownBehavior) : new G1TicBacklightTiltDownBehaviorModel();
            TicUserPalettes = config.HasTicUserPalettes ? new G1TicUserPalettesModel(config.ticUserPalettes) : new G1TicUserPalettesModel();
            // The message members are spelled ticOverylay and HasTicOverylay; the model property
            // is TicOverlay.
            if (config.HasTicOverylay) TicOverlay = config.ticOverylay; else TicOverlay = null;
            TicThermographyInfo = config.HasTicThermographyInfo ? new G1ThermographyInfoTypeModel(config.ticThermographyInfo) : new G1ThermographyInfoTypeModel();
        }

        public proto ToProto()
        {
            // Error supplies the validation message text for the exception, so no partially valid
            // message is ever built.
            if (HasErrors) throw new InvalidDataException(Error);

            var config = new proto();
            if (UserDataState.Exists)
            {
                // User data is copied item by item, and only when the child reports Exists;
                // otherwise the message carries no user-data items.
                foreach (var userData in UserDataState.ToProto()) config.AddUserDataStateItem(userData);
            }
            // The enum's value is the hour count itself, so TwentyFourHours is written as 24.
            if (TagStoreDuration.HasValue) config.tagStoreDuration = (uint)TagStoreDuration;
            if (LowPressureSoundState.HasValue) config.lowPressureSoundState = LowPressureSoundState.Value;
            if (MediumPressureSoundState.HasValue) config.mediumPressureSoundState = MediumPressureSoundState.Value;
            // The sound type is sent only when the medium-pressure sound is ENABLED and a type is
            // set. With the state disabled or unset, a loaded type is dropped, so a load-then-save
            // round trip can lose it.
            if (MediumPressureSoundState.HasValue && MediumPressureSoundState.Value == proto.OperationalState.ENABLED && MediumPressureSoundType.HasValue) config.mediumPressureSound = MediumPressureSoundType.Value;
            if (MediumPressureAlarmThreshold.HasValue) config.mediumPressureAlarm = MediumPressureAlarmThreshold.Value;
            if (PressureDropAlarmState.HasValue) config.pressureDropAlarmState = PressureDropAlarmState.Value;
            if (PressureTimeRemaining.HasValue) config.pressureTimeRemaining = PressureTimeRemaining.Value;
            if (PressureLightState.HasValue) config.pressureLightState = PressureLightState.Value;
            // The light threshold follows the same rule, keyed on PressureLightState being
            // ENABLED.
            if (PressureLightState.HasValue && PressureLightState.Value == proto.OperationalState.ENABLED && PressureLightAlarm.HasValue) config.pressureLightAlarm = PressureLightAlarm.Value;
            // Each child group is written only when its Exists flag is set, so a default child
            // leaves its field absent.
            if (ThermalAlarm.Exists)
            {
                config.thermalAlarmMode = ThermalAlarm.ToProto();
            }
            if (OverhaulAlarmState.HasValue) config.overhaulAlarmState = OverhaulAlarmState.Value;
            if (ScreenContent.HasValue) config.screenContent = ScreenContent.Value;
            if (BacklightTiltBehavior.Exists)
            {
                config.backlightTiltBehavior = BacklightTiltBehavior.ToProto();
            }
            if (TrainingMode.HasValue) config.trainingMode = TrainingMode.Value;
            if (VoiceAmplification.HasValue) config.voiceAmplification = VoiceAmplification.Value;
            if (VoiceAmpPreAlarmSound.HasValue) config.voiceAmpPreAlarmSound = VoiceAmpPreAlarmSound.Value;
            if (BluetoothState.HasValue) config.bluetoothState = BluetoothState.Value;
            if (BluetoothPairSave.HasValue) config.bluetoothPairSave = BluetoothPairSave.Value;
            if (HudDisplayMode.Exists)
            {
                config.hudDisplayMode = HudDisplayMode.ToProto();
            }
            if (IkodaState.HasValue) config.ikodaState = IkodaState.Value;
            uint ikodaPreferedBaseStation;
            // Parses the text as hexadecimal with invariant culture, so "0A" becomes 10 and "FF"
            // becomes 255. Null or unparsable text leaves the field out of the message instead of
            // failing.
            if (IkodaPreferredBaseStation != null && uint.TryParse(IkodaPreferredBaseStation, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ikodaPreferedBaseStation)) config.ikodaPreferredBaseStation = ikodaPreferedBaseStation;

            if (TagPriority.HasValue) config.tagPriority = TagPriority.Value;
            if (PurposePriority.HasValue) config.purposePriority = PurposePriority.Value;

            if (TicDefaultTurnOn.HasValue) config.ticDefaultTurnOn = TicDefaultTurnOn.Value;
            if (TicBacklightTiltDownBehavior.Exists) config.ticBacklightTiltDownBehavior = TicBacklightTiltDownBehavior.ToProto();
            if (TicUserPalettes.Exists) config.ticUserPalettes = TicUserPalettes.ToProto();
            if (TicOverlay.HasValue) config.ticOverylay = TicOverlay.Value;
            if (TicThermographyInfo.Exists) config.ticThermographyInfo = TicThermographyInfo.ToProto();

            return config;
        }

        /// <summary>
        /// Only these two children count toward this model's errors. The other children's HasErrors
        /// changes are forwarded as notifications but are not part of this check.
        /// </summary>
        protected override bool HasChildErrors
        {
            get { return BacklightTiltBehavior.HasErrors || TicBacklightTiltDownBehavior.HasErrors; }
        }
    }
}

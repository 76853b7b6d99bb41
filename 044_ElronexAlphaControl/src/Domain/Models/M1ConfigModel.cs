/*
 * Holds the editable configuration of an M1 unit and converts it to and from the
 * SystemConfiguration message. Loading goes through LoadFromProto, which fills the backing fields
 * section by section, using defaults for absent fields, and then raises one change notification
 * for every property. Pressures are stored in bar and converted to the current display scale on
 * each get and set, so changing DisplayUnit only changes how the stored values are presented.
 * Setters enforce ranges and minimum gaps between paired thresholds, and some of them move the
 * partner value. ToProto writes the stored values back out, and ProtoBytes wraps that round trip
 * in bytes.
 */
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services.Validation;
using Elronex.Library.Measures;
using ELRONEX.Scba.M1;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Elronex.AlphaControl.Domain.Models
{
    /// <summary>
    /// Bindable settings model whose children are validated through the base class; only
    /// PreferredBaseId has validation rules attached, in SetValiation.
    /// </summary>
    public class M1ConfigModel : ValidationWithChildrenModelBase, IModelView
    {
        /// <summary>
        /// Selectable cylinder configurations; _cylinderSizeMap gives the float each member is
        /// written as in the message.
        /// </summary>
        public enum CylinderSize
        {
            one_6l,
            one_6_8l,
            two_4l,
            one_9l,
            two_6l,
            two_6_8l
        }

        /// <summary>
        /// Overhaul reminder choices; ToProto turns Disabled into the DISABLED state and the other
        /// two into a 6 or 10 year threshold.
        /// </summary>
        public enum OverhaulAlarmInterval
        {
            Disabled,
            SixYears,
            TenYears
        }

        /// <summary>
        /// Fallbacks used when the incoming message lacks the matching field; pressure constants
        /// are in bar.
        /// </summary>
        private const CylinderSize DEFAULT_CYLINDER_SIZE = CylinderSize.one_6_8l;
        private const uint DEFAULT_CYLINDER_TYPE = 2;

        private const SystemConfiguration.PressureUnitTypeDef DEFAULT_DISPLAY_UNIT = SystemConfiguration.PressureUnitTypeDef.PRESSURE_UNIT_BAR;
        private const uint DEFAULT_DISPLAY_TIMEOUT = 15000;
        private const SystemConfiguration.RemainingTimeDef DEFAULT_REMAINING_TIME = SystemConfiguration.RemainingTimeDef.TILL_EMPTY_CYLINDER;

        private const OverhaulAlarmInterval DEFAULT_OVERHAUL_ALARM_INTERVAL = OverhaulAlarmInterval.SixYears;

        private const SystemConfiguration.StartScreenDef DEFAULT_START_SCREEN = SystemConfiguration.StartScreenDef.PRESSURE_SCREEN;

        /// <summary>
        /// The first sound warning is never below 1 bar and the second never above 299 bar, because
        /// each setter keeps this 1 bar gap between them.
        /// </summary>
        private const double MAXIMUM_PRESSURE_SOUND_WARNING_IN_BAR = 300;
        private const double DEFAULT_PRESSURE_SOUND_WARNING_FIRST = 200;
        private const double DEFAULT_PRESSURE_SOUND_WARNING_SECOND = 100;
        private const double MINIMUM_GAP_PRESSURE_SOUND_WARNING_FIRST_SECOND_BAR = 1;

        /// <summary>
        /// The LED warning is clamped to 100..320 bar, and the LED alarm is capped at 159.9 bar and
        /// kept at least 10 bar below the warning.
        /// </summary>
        private const double DEFAULT_PRESSURE_LED_WARNING = 100;
        private const double DEFAULT_PRESSURE_LED_ALARM = 60;
        private const double MINIMUM_PRESSURE_LED_BAR = 60;
        private const double MAXIMUM_PRESSURE_LED_BAR = 320;

        private const double LOWER_LIMIT_PRESSURE_LED_WARNING_BAR = 100;
        internal const double UPPER_LIMIT_PRESSURE_LED_ALARM_BAR = 159.9;
        internal const double MINIMUM_GAP_PRESSURE_LED_WARNING_ALARM_BAR = 10;

        /// <summary>
        /// Motion times are uint values; the pre-alarm is limited to 18..60 and the alarm is kept 5
        /// to 30 above the pre-alarm.
        /// </summary>
        private const uint DEFAULT_MOTION_PRE_ALARM = 18;
        private const uint DEFAULT_MOTION_ALARM_TIME = 30;
        private const uint LOWER_LIMIT_MOTION_PRE_ALARM = 18;
        private const uint UPPER_LIMIT_MOTION_PRE_ALARM = 60;
        private const uint MINIMUM_GAP_MOTION_PRE_ALARM_MOTION_ALARM = 5;
        private const uint MAXIMUM_GAP_MOTION_PRE_ALARM_MOTION_ALARM = 30;

        /// <summary>
        /// The min and max activation pressures only feed the bound limit properties, because the
        /// TightnessCheckActivationPressure setter does not clamp.
        /// </summary>
        private const double DEFAULT_TIGHTNESS_CHECK_ACTIVATION_PRESSURE = 160;
        private const uint DEFAULT_TIGHTNESS_CHECK_ACTIVATION_TIME = 30;
        private const SystemConfiguration.ScbaCheckProcedureDef DEFAULT_TIGHTNESS_CHECK_PROCEDURE = SystemConfiguration.ScbaCheckProcedureDef.DURATION_15SEC_PRESSURE_DROP_2BAR;
        private const double MINIMUM_PRESSURE_TIGHTNESS_CHECK_ACTIVATION_PRESSURE = 60;
        private const double MAXIMUM_PRESSURE_TIGHTNESS_CHECK_ACTIVATION_PRESSURE = 320;

        private bool _canSave;
        private string _tagName;
        private string _description;

        /// <summary>
        /// The scale that every pressure getter converts to and every pressure setter converts
        /// from; only the DisplayUnit setter changes it.
        /// </summary>
        private PressureScale _pressureScale;
        private DateTime _systemDateTime;
        private bool _setTimeFromPc;

        /// <summary>
        /// Set only while DisplayUnit raises its notifications, so that any value pushed back into
        /// a guarded setter during that window is ignored and the stored bar values stay untouched.
        /// </summary>
        private bool _unitChanging;

        /// <summary>
        /// Rebuilt on every read of CylinderSizes, pairing each enum member with its resource text.
        /// </summary>
        private Dictionary<CylinderSize, string> _cylinderSizes;
        /// <summary>
        /// Exact float values used both ways: ToCylinderSize matches on them with float equality,
        /// and FromCylinderSize looks them up by member.
        /// </summary>
        private readonly Dictionary<CylinderSize, float> _cylinderSizeMap = new Dictionary<CylinderSize, float>
        {
            { CylinderSize.one_6l, 6.0f },
            { CylinderSize.one_6_8l, 6.8f },
            { CylinderSize.two_4l, 8.0f },
            { CylinderSize.one_9l, 9.0f },
            { CylinderSize.two_6l, 12.0f },
            { CylinderSize.two_6_8l, 13.6f }
        };

        private CylinderSize _selectedCylinderSize;
        private uint _cylinderType;

        private SystemConfiguration.OperationalState _overhaulAlarmState;
        private OverhaulAlarmInterval _overhaulAlarm;

        private SystemConfiguration.PressureUnitTypeDef _displayUnit;
        private uint _displayTimeout;
        private SystemConfiguration.RemainingTimeDef _remainingTime;
        private SystemConfiguration.StartScreenDef _startScreen;

        private SystemConfiguration.OperationalState _pressureSoundWarningState;
        private double _pressureSoundWarningFirst;
        private double _pressureSoundWarningSecond;

        private double _pressureLedWarning;
        private double _pressureLedAlarm;
        /// <summary>
        /// Model built from an empty SystemConfiguration, so every section falls back to its
        /// defaults.
        /// </summary>
        public static M1ConfigModel NewModel => new M1ConfigModel();

        /// <summary>
        /// Set from TagName whenever the name changes; the setter raises its own notification.
        /// </summary>
        public bool CanSave
        {
            get => _canSave;
            set
            {
                _canSave = value;
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public Guid ID { get; set; }

        /// <summary>
        /// A changed name updates CanSave, which becomes true only for a non-empty name.
        /// </summary>
        public string TagName
        {
            get => _tagName;
            set
            {
                if (_tagName != value)
                {
                    _tagName = value;
                    NotifyOfPropertyChange(() => TagName);
                    CanSave = _tagName.Length > 0;
                }
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyOfPropertyChange(() => Description);
                }
            }
        }

        /// <summary>
        /// Takes only the year, month and day from the value, keeps the stored hour and minute, and
        /// zeroes the seconds; both date and time notify because they share one field.
        /// </summary>
        public DateTime SystemDate
        {
            get => _systemDateTime;
            set
            {
                _systemDateTime = new DateTime(value.Year, value.Month, value.Day, _systemDateTime.Hour, _systemDateTime.Minute, 0);
                NotifyOfPropertyChange(() => SystemDate);
                NotifyOfPropertyChange(() => SystemTime);
            }
        }

        /// <summary>
        /// Takes only the hour and minute from the value, keeps the stored date, and zeroes the
        /// seconds.
        /// </summary>
        public DateTime SystemTime
        {
            get => _systemDateTime;
            set
            {
                _systemDateTime = new DateTime(_systemDateTime.Year, _systemDateTime.Month, _systemDateTime.Day, value.Hour, value.Minute, 0);
                NotifyOfPropertyChange(() => SystemDate);
                NotifyOfPropertyChange(() => SystemTime);
            }
        }

        /// <summary>
        /// Any assignment, true or false, resets the shared date and time to the PC's current local
        /// time.
        /// </summary>
        public bool SetTimeFromPc
        {
            get => _setTimeFromPc;
            set
            {
                _setTimeFromPc = value;
                NotifyOfPropertyChange(() => SetTimeFromPc);
                _systemDateTime = DateTime.Now;
                NotifyOfPropertyChange(() => SystemDate);
                NotifyOfPropertyChange(() => SystemTime);
            }
        }

        /// <summary>
        /// Each read rebuilds the dictionary and returns a new collection, so the names follow the
        /// current resources.
        /// </summary>
        public ObservableCollection<KeyValuePair<CylinderSize, string>> CylinderSizes
        {
            get
            {
                SetCylinderSizes();
                return new ObservableCollection<KeyValuePair<CylinderSize, string>>(_cylinderSizes);
            }
        }

        /// <summary>
        /// Writes are ignored while the unit is changing, which keeps the selection from being
        /// reset when CylinderSizes is rebuilt during the DisplayUnit notifications.
        /// </summary>
        public CylinderSize SelectedCylinderSize
        {
            get => _selectedCylinderSize;
            set
            {
                if (!_unitChanging && !_selectedCylinderSize.Equals(value))
                {
                    _selectedCylinderSize = value;
                    NotifyOfPropertyChange(() => SelectedCylinderSize);
                }
            }
        }

        public string SelectedCylinderSizeName => GetCylinderSizeResource(_selectedCylinderSize);

        /// <summary>
        /// Passed through to and from the message unchanged, with 2 as the default when the field
        /// is absent.
        /// </summary>
        public uint CylinderType
        {
            get => _cylinderType;
            set
            {
                if (_cylinderType != value)
                {
                    _cylinderType = value;
                    NotifyOfPropertyChange(() => CylinderType);
                }
            }
        }

        public OverhaulAlarmInterval OverhaulAlarm
        {
            get => _overhaulAlarm;
            set
            {
                if (_overhaulAlarm != value)
                {
                    _overhaulAlarm = value;
                    NotifyOfPropertyChange(() => OverhaulAlarm);
                }
            }
        }

        /// <summary>
        /// On a real change this reselects _pressureScale and then notifies every limit, step,
        /// pressure value and pressure-dependent list, so the bound views re-read them in the new
        /// scale. The flag is raised first so that setters hit by write-backs during these
        /// notifications do nothing.
        /// </summary>
        public SystemConfiguration.PressureUnitTypeDef DisplayUnit
        {
            get => _displayUnit;
            set
            {
                if (_displayUnit != value)
                {
                    _displayUnit = value;
                    _pressureScale = _displayUnit == SystemConfiguration.PressureUnitTypeDef.PRESSURE_UNIT_MPA ? PressureScale.psi : PressureScale.bar;
                    _unitChanging = true;

                    NotifyOfPropertyChange(() => DisplayUnit);
                    NotifyOfPropertyChange(() => PressureSoundWarningMaximum);
                    NotifyOfPropertyChange(() => MinPressureStep);
                    NotifyOfPropertyChange(() => PressureLedMinimum);
                    NotifyOfPropertyChange(() => PressureLedMaximum);
                    NotifyOfPropertyChange(() => SystemAlarmMinimum);
                    NotifyOfPropertyChange(() => SystemAlarmMaximum);
                    NotifyOfPropertyChange(() => TightnessCheckActivationPressureMinimum);
                    NotifyOfPropertyChange(() => TightnessCheckActivationPressureMaximum);

                    NotifyOfPropertyChange(() => PressureSoundWarningFirst);
                    NotifyOfPropertyChange(() => PressureSoundWarningSecond);
                    NotifyOfPropertyChange(() => PressureLedAlarm);
                    NotifyOfPropertyChange(() => PressureLedWarning);
                    NotifyOfPropertyChange(() => SystemPressureAlarm);
                    NotifyOfPropertyChange(() => TightnessCheckActivationPressure);

                    NotifyOfPropertyChange(() => CylinderSizes);
                    NotifyOfPropertyChange(() => SelectedCylinderSize);

                    NotifyOfPropertyChange(() => TightnessCheckProcedures);
                    NotifyOfPropertyChange(() => SelectedTightnessCheckProcedure);
                    _unitChanging = false;
                }
            }
        }

        /// <summary>
        /// Values outside the allowed set are replaced rather than rejected: for example, setting
        /// 7000 stores 15000.
        /// </summary>
        public uint DisplayTimeout
        {
            get => _displayTimeout;
            set
            {
                var currentValue = SetValidDisplayTimeout(value);
                if (_displayTimeout != currentValue)
                {
                    _displayTimeout = currentValue;
                    NotifyOfPropertyChange(() => DisplayTimeout);
                }
            }
        }

        public SystemConfiguration.StartScreenDef StartScreen
        {
            get => _startScreen;
            set
            {
                if (_startScreen != value)
                {
                    _startScreen = value;
                    NotifyOfPropertyChange(() => StartScreen);
                }
            }
        }

        public SystemConfiguration.RemainingTimeDef RemainingTime
        {
            get => _remainingTime;
            set
            {
                if (_remainingTime != value)
                {
                    _remainingTime = value;
                    NotifyOfPropertyChange(() => RemainingTime);
                }
            }
        }

        /// <summary>
        /// PressureSoundWarningIsEnabled is derived from this state, so both are notified together.
        /// </summary>
        public SystemConfiguration.OperationalState PressureSoundWarningState
        {
            get => _pressureSoundWarningState;
            set
            {
                if (_pressureSoundWarningState != value)
                {
                    _pressureSoundWarningState = value;
                    NotifyOfPropertyChange(() => PressureSoundWarningState);
                    NotifyOfPropertyChange(() => PressureSoundWarningIsEnabled);
                }
            }
        }

        public bool PressureSoundWarningIsEnabled
        {
            get => _pressureSoundWarningState == SystemConfiguration.OperationalState.ENABLED;
            set => PressureSoundWarningState = value ? SystemConfiguration.OperationalState.ENABLED : SystemConfiguration.OperationalState.DISABLED;
        }

        /// <summary>
        /// The display value is converted to bar and floored at 1 bar. If it reaches the second
        /// warning, the second is pushed 1 bar below it: with the second at 100, setting the first
        /// to 100 gives 100 and 99. No upper cap is applied here.
        /// </summary>
        public double PressureSoundWarningFirst
        {
            get => Elronex.Library.Measures.Pressure.FromBar(_pressureSoundWarningFirst).To(_pressureScale);
            set
            {
                if (!_unitChanging)
                {
                    var currentValue = Elronex.Library.Measures.Pressure.From(_pressureScale, value).Bar;

                    if (!_pressureSoundWarningFirst.Equals(currentValue))
                    {
                        _pressureSoundWarningFirst = Math.Max(currentValue, MINIMUM_GAP_PRESSURE_SOUND_WARNING_FIRST_SECOND_BAR);
                        if (!_unitChanging && _pressureSoundWarningFirst <= _pressureSoundWarningSecond)
                        {
                            _pressureSoundWarningSecond = _pressureSoundWarningFirst - MINIMUM_GAP_PRESSURE_SOUND_WARNING_FIRST_SECOND_BAR;
                            NotifyOfPropertyChange(() => PressureSoundWarningSecond);
                        }

                        NotifyOfPropertyChange(() => PressureSoundWarningFirst);
                    }
                }
            }
        }

        /// <summary>
        /// The display value is converted to bar and capped at 299 bar. If it reaches the first
        /// warning, the first is pushed 1 bar above it: with the first at 200, setting the second
        /// to 250 gives 251 and 250.
        /// </summary>
        public double PressureSoundWarningSecond
        {
            get => Elronex.Library.Measures.Pressure.FromBar(_pressureSoundWarningSecond).To(_pressureScale);
            set
            {
                if (!_unitChanging)
                {
                    var currentValue = Elronex.Library.Measures.Pressure.From(_pressureScale, value).Bar;
                    if (!_pressureSoundWarningSecond.Equals(currentValue))
                    {
                        _pressureSoundWarningSecond = Math.Min(currentValue, MAXIMUM_PRESSURE_SOUND_WARNING_IN_BAR - MINIMUM_GAP_PRESSURE_SOUND_WARNING_FIRST_SECOND_BAR);
                        if (!_unitChanging && _pressureSoundWarningSecond >= _pressureSoundWarningFirst)
                        {
                            _pressureSoundWarningFirst = _pressureSoundWarningSecond + MINIMUM_GAP_PRESSURE_SOUND_WARNING_FIRST_SECOND_BAR;
                            NotifyOfPropertyChange(() => PressureSoundWarningFirst);
                        }

                        NotifyOfPropertyChange(() => PressureSoundWarningSecond);
                    }
                }
            }
        }

        /// <summary>
        /// 300 bar in the current scale, truncated to int for use as a control limit.
        /// </summary>
        public int PressureSoundWarningMaximum => (int)Elronex.Library.Measures.Pressure.FromBar(MAXIMUM_PRESSURE_SOUND_WARNING_IN_BAR).To(_pressureScale);

        /// <summary>
        /// Input step for the pressure fields: 0.1 in psi and 1 in bar.
        /// </summary>
        public double MinPressureStep => _pressureScale == PressureScale.psi ? 0.1 : 1.0;

        /// <summary>
        /// The value is clamped to 100..320 bar, and the alarm is lowered if needed so it stays at
        /// least 10 bar below. For example, a warning of 100 with an alarm of 95 moves the alarm to
        /// 90. The stored field is always rewritten and notified, even when the value is unchanged.
        /// </summary>
        public double PressureLedWarning
        {
            get => Elronex.Library.Measures.Pressure.FromBar(_pressureLedWarning).To(_pressureScale);
            set
            {
                if (!_unitChanging)
                {
                    var currentValue = Elronex.Library.Measures.Pressure.From(_pressureScale, value).Bar;
                    currentValue = Math.Min(currentValue, MAXIMUM_PRESSURE_LED_BAR);
                    currentValue = Math.Max(currentValue, LOWER_LIMIT_PRESSURE_LED_WARNING_BAR);
                    _pressureLedWarning = currentValue;

                    if (_pressureLedAlarm > _pressureLedWarning - MINIMUM_GAP_PRESSURE_LED_WARNING_ALARM_BAR)
                    {
                        _pressureLedAlarm = _pressureLedWarning - MINIMUM_GAP_PRESSURE_LED_WARNING_ALARM_BAR;
                        NotifyOfPropertyChange(() => PressureLedAlarm);
                    }

                    NotifyOfPropertyChange(() => PressureLedWarning);
                }
            }
        }

        /// <summary>Gets/Sets the pressure limit in the current display scale [psi|bar]</summary>
        public double PressureLedAlarm
        {
            // Both the get and the set convert between the stored bar value and the current scale.
            get => Elronex.Library.Measures.Pressure.FromBar(_pressureLedAlarm).To(_pressureScale);
            // The value is capped at 159.9 bar, with no floor, and the warning is raised if needed
            // to stay at least 10 bar above. For example, an alarm of 150 with a warning of 140
            // moves the warning to 160.
            set
            {
                if (!_unitChanging)
                {
                    var currentValue = Math.Min(Elronex.Library.Measures.Pressure.From(_pressureScale, value).Bar, UPPER_LIMIT_PRESSURE_LED_ALARM_BAR);
                    _pressureLedAlarm = currentValue;

                    if (_pressureLedWarning < _pressureLedAlarm + MINIMUM_GAP_PRESSURE_LED_WARNING_ALARM_BAR)
                    {
                        _pressureLedWarning = _pressureLedAlarm + MINIMUM_GAP_PRESSURE_LED_WARNING_ALARM_BAR;
                        NotifyOfPropertyChange(() => PressureLedWarning);
                    }

                    NotifyOfPropertyChange(() => PressureLedAlarm);
                }
            }
        }

        /// <summary>
        /// Kept in bar. The constructor fills it from its optional argument or from the LED alarm.
        /// It is not part of the message, so loading new bytes through ProtoBytes does not change
        /// it.
        /// </summary>
        public double RawSystemPressureAlarm { get; set; }

        /// <summary>
        /// The value is converted to bar and clamped to 50..159 bar, the same bounds that
        /// SystemAlarmMinimum and SystemAlarmMaximum expose in the display scale.
        /// </summary>
        public double SystemPressureAlarm
        {
            get => Elronex.Library.Measures.Pressure.FromBar(RawSystemPressureAlarm).To(_pressureScale);
            set
            {
                if (!_unitChanging)
                {
                    var currentValue = Math.Min(Elronex.Library.Measures.Pressure.From(_pressureScale, value).Bar, 159);
                    currentValue = Math.Max(currentValue, 50);
                    RawSystemPressureAlarm = currentValue;

                    NotifyOfPropertyChange(() => SystemPressureAlarm);
                }
            }
        }

        /// <summary>
        /// The LED range limits in the current scale, truncated to int.
        /// </summary>
        public int PressureLedMinimum => (int)Elronex.Library.Measures.Pressure.FromBar(MINIMUM_PRESSURE_LED_BAR).To(_pressureScale);

        public int PressureLedMaximum => (int)Elronex.Library.Measures.Pressure.FromBar(MAXIMUM_PRESSURE_LED_BAR).To(_pressureScale);

        public double SystemAlarmMinimum => Elronex.Library.Measures.Pressure.FromBar(50).To(_pressureScale);

        public double SystemAlarmMaximum => Elronex.Library.Measures.Pressure.FromBar(159).To(_pressureScale);

        private SystemConfiguration.OperationalState _motionDetectionState;

        /// <summary>
        /// Always notifies, even when the value is unchanged, together with the derived boolean.
        /// </summary>
        public SystemConfiguration.OperationalState MotionDetectionState
        {
            get => _motionDetectionState;
            set
            {
                _motionDetectionState = value;
                NotifyOfPropertyChange(() => MotionDetectionState);
                NotifyOfPropertyChange(() => MotionDetectionIsEnabled);
            }
        }

        public bool MotionDetectionIsEnabled
        {
            get => _motionDetectionState == SystemConfiguration.OperationalState.ENABLED;
            set => MotionDetectionState = value ? SystemConfiguration.OperationalState.ENABLED : SystemConfiguration.OperationalState.DISABLED;
        }

        private uint _motionPreAlarmTimeFirst;

        /// <summary>
        /// Zero falls back to 18, and the result is clamped to 18..60. The alarm time is then
        /// shifted by the same amount, so the gap between the two is kept. For example, moving from
        /// 18 to 20 with the alarm at 30 moves the alarm to 32. A downward move relies on unchecked
        /// uint arithmetic, where the wrapped delta adds back to the lower value.
        /// </summary>
        public uint MotionPreAlarmTimeFirst
        {
            get => _motionPreAlarmTimeFirst;
            set
            {
                if (value != _motionPreAlarmTimeFirst)
                {
                    var correctedValue = value.Equals(0U) ? DEFAULT_MOTION_PRE_ALARM : value;
                    correctedValue = Math.Min(correctedValue, UPPER_LIMIT_MOTION_PRE_ALARM);
                    correctedValue = Math.Max(correctedValue, LOWER_LIMIT_MOTION_PRE_ALARM);
                    var delta = correctedValue - _motionPreAlarmTimeFirst;
                    _motionPreAlarmTimeFirst = correctedValue;
                    MotionAlarmTime += delta;
                }

                NotifyOfPropertyChange(() => MotionPreAlarmTimeFirst);
            }
        }

        private uint _motionAlarmTime;

        /// <summary>
        /// Zero means the pre-alarm plus 12. The value is capped at the pre-alarm plus 30. If it is
        /// less than 5 above the pre-alarm, the pre-alarm setter is asked for the value minus 5,
        /// but its 18 floor can leave it unchanged. The value is then raised to the pre-alarm plus
        /// 5. For example, with the pre-alarm at 18, setting 20 stores 23.
        /// </summary>
        public uint MotionAlarmTime
        {
            get => _motionAlarmTime;
            set
            {
                if (value != _motionAlarmTime)
                {
                    var correctedValue = value.Equals(0U) ? _motionPreAlarmTimeFirst + 12 : value;

                    correctedValue = Math.Min(correctedValue, _motionPreAlarmTimeFirst + MAXIMUM_GAP_MOTION_PRE_ALARM_MOTION_ALARM);
                    if (correctedValue < _motionPreAlarmTimeFirst + MINIMUM_GAP_MOTION_PRE_ALARM_MOTION_ALARM)
                    {
                        MotionPreAlarmTimeFirst = correctedValue > MINIMUM_GAP_MOTION_PRE_ALARM_MOTION_ALARM ? correctedValue - MINIMUM_GAP_MOTION_PRE_ALARM_MOTION_ALARM : LOWER_LIMIT_MOTION_PRE_ALARM;
                    }
                    correctedValue = Math.Max(correctedValue, _motionPreAlarmTimeFirst + MINIMUM_GAP_MOTION_PRE_ALARM_MOTION_ALARM);
                    _motionAlarmTime = correctedValue;
                }

                NotifyOfPropertyChange(() => MotionAlarmTime);
            }
        }

        private string _preferredBaseId;

        /// <summary>
        /// Held as hex text. The validation rules attached in SetValiation check it against a
        /// pattern and the range 0..0xFFFFFF, and ToProto parses it as hex.
        /// </summary>
        public string PreferredBaseId
        {
            get => _preferredBaseId;
            set
            {
                if (_preferredBaseId != value)
                {
                    _preferredBaseId = value;
                    NotifyOfPropertyChange(() => PreferredBaseId);
                }
            }
        }

        private SystemConfiguration.OperationalState _deleteTagAfter24h;

        public SystemConfiguration.OperationalState DeleteTagAfter24h
        {
            get => _deleteTagAfter24h;
            set
            {
                if (_deleteTagAfter24h != value)
                {
                    _deleteTagAfter24h = value;
                    NotifyOfPropertyChange(() => DeleteTagAfter24h);
                }
            }
        }

        /// <summary>
        /// The boolean views on the OperationalState properties map true to ENABLED and false to
        /// DISABLED.
        /// </summary>
        public bool DeleteTagAfter24hIsEnabled
        {
            get => _deleteTagAfter24h == SystemConfiguration.OperationalState.ENABLED;
            set => DeleteTagAfter24h = value ? SystemConfiguration.OperationalState.ENABLED : SystemConfiguration.OperationalState.DISABLED;
        }

        private Dictionary<SystemConfiguration.ScbaCheckProcedureDef, string> _tightnessCheckProcedures;
        private double _tightnessCheckActivationPressure;
        private uint _tightnessCheckActivationTime;
        private SystemConfiguration.ScbaCheckProcedureDef _selectedTightnessCheckProcedure;
        private SystemConfiguration.OperationalState _lrrLinkWarningTone;

        /// <summary>
        /// Stored in bar with no clamping; a value equal to the stored one, after conversion,
        /// raises no notification.
        /// </summary>
        public double TightnessCheckActivationPressure
        {
            get => Elronex.Library.Measures.Pressure.FromBar(_tightnessCheckActivationPressure).To(_pressureScale);
            set
            {
                if (!_unitChanging)
                {
                    var currentValue = Elronex.Library.Measures.Pressure.From(_pressureScale, value).Bar;
                    if (!_tightnessCheckActivationPressure.Equals(currentValue))
                    {
                        _tightnessCheckActivationPressure = currentValue;
                        NotifyOfPropertyChange(() => TightnessCheckActivationPressure);
                    }
                }
            }
        }

        /// <summary>
        /// Only the listed activation times are accepted; any other value, for example 20, is
        /// stored as 30.
        /// </summary>
        public uint TightnessCheckActivationTime
        {
            get => _tightnessCheckActivationTime;
            set
            {
                var currentValue = SetValidTightnessCheckActivationTime(value);
                if (_tightnessCheckActivationTime != currentValue)
                {
                    _tightnessCheckActivationTime = currentValue;
                    NotifyOfPropertyChange(() => TightnessCheckActivationTime);
                }
            }
        }

        /// <summary>
        /// Rebuilt on every read, because the resource name of each procedure depends on the
        /// current pressure scale.
        /// </summary>
        public ObservableCollection<KeyValuePair<SystemConfiguration.ScbaCheckProcedureDef, string>> TightnessCheckProcedures
        {
            get
            {
                SetTightnessCheckProcedures();
                return new ObservableCollection<KeyValuePair<SystemConfiguration.ScbaCheckProcedureDef, string>>(_tightnessCheckProcedures);
            }
        }

        /// <summary>
        /// Like SelectedCylinderSize, writes are ignored during a unit change so that rebuilding
        /// the list cannot clear the selection.
        /// </summary>
        public SystemConfiguration.ScbaCheckProcedureDef SelectedTightnessCheckProcedure
        {
            get => _selectedTightnessCheckProcedure;
            set
            {
                if (!_unitChanging && !_selectedTightnessCheckProcedure.Equals(value))
                {
                    _selectedTightnessCheckProcedure = value;
                    NotifyOfPropertyChange(() => SelectedTightnessCheckProcedure);
                }
            }
        }

        public string SelectedTightnessCheckProcedureName => GetTightnessCheckProcedureResource(_selectedTightnessCheckProcedure);

        public int TightnessCheckActivationPressureMinimum => (int)Elronex.Library.Measures.Pressure.FromBar(MINIMUM_PRESSURE_TIGHTNESS_CHECK_ACTIVATION_PRESSURE).To(_pressureScale);

        public int TightnessCheckActivationPressureMaximum => (int)Elronex.Library.Measures.Pressure.FromBar(MAXIMUM_PRESSURE_TIGHTNESS_CHECK_ACTIVATION_PRESSURE).To(_pressureScale);

        /// <summary>
        /// Used by the setter and by the loader, so both stored and loaded timeouts end up in
        /// {5000, 10000, 15000, uint.MaxValue}.
        /// </summary>
        private uint SetValidDisplayTimeout(uint displayTimeout)
            => (new[] { 5000U, 10000U, DEFAULT_DISPLAY_TIMEOUT, uint.MaxValue }.Contains(displayTimeout)) ? displayTimeout : DEFAULT_DISPLAY_TIMEOUT;

        private uint SetValidTightnessCheckActivationTime(uint tightnessCheckActivationTime)
            => (new[] { 15U, 30U, 45U, UPPER_LIMIT_MOTION_PRE_ALARM, 0U }.Contains(tightnessCheckActivationTime)) ? tightnessCheckActivationTime : DEFAULT_TIGHTNESS_CHECK_ACTIVATION_TIME;

        /// <summary>
        /// Clears and refills one dictionary instance, with one entry per member of the procedure
        /// enum.
        /// </summary>
        private void SetTightnessCheckProcedures()
        {
            if (_tightnessCheckProcedures == null)
            {
                _tightnessCheckProcedures = new Dictionary<SystemConfiguration.ScbaCheckProcedureDef, string>();
            }
            else
            {
                _tightnessCheckProcedures.Clear();
            }

            typeof(SystemConfiguration.ScbaCheckProcedureDef)
                .GetEnumValues().Cast<SystemConfiguration.ScbaCheckProcedureDef>()
                .ToList().ForEach(x => _tightnessCheckProcedures.Add(x, GetTightnessCheckProcedureResource(x)));
        }

        /// <summary>
        /// Builds a resource key of the form &lt;enum type name&gt;_&lt;member&gt;_&lt;scale&gt;
        /// and returns whatever the ResourceManager finds for it, which is null when the key is
        /// missing.
        /// </summary>
        private string GetTightnessCheckProcedureResource(SystemConfiguration.ScbaCheckProcedureDef tighntessCheckProcedure)
        {
            var name = tighntessCheckProcedure.GetType().Name;
            name += string.Format("_{0}", tighntessCheckProcedure.ToString());
            name += string.Format("_{0}", _pressureScale.ToString());

            return Resources.ResourceManager.GetString(name);
        }

        /// <summary>
        /// Same refill pattern as the procedures, but the names do not depend on the scale.
        /// </summary>
        private void SetCylinderSizes()
        {
            if (_cylinderSizes == null)
            {
                _cylinderSizes = new Dictionary<CylinderSize, string>();
            }
            else
            {
                _cylinderSizes.Clear();
            }

            typeof(CylinderSize)
                .GetEnumValues().Cast<CylinderSize>()
                .ToList().ForEach(x => _cylinderSizes.Add(x, GetCylinderSizeResource(x)));
        }

        /// <summary>
        /// The key is &lt;enum type name&gt;_&lt;member&gt;, with no scale suffix.
        /// </summary>
        private string GetCylinderSizeResource(CylinderSize cylinderSize)
        {
            var name = cylinderSize.GetType().Name;
            name += string.Format("_{0}", cylinderSize.ToString());

            return Resources.ResourceManager.GetString(name);
        }

        /// <summary>
        /// Passes a fresh, empty message, so every loader picks its default.
        /// </summary>
        public M1ConfigModel()
            : this(new SystemConfiguration(), null)
        {
        }
        /// <summary>
        /// Validation is attached before loading. RawSystemPressureAlarm is set after LoadFromProto
        /// because the fallback reads the LED alarm that the loader has just stored. The date and
        /// time fields are set directly, so no notification is raised for them.
        /// </summary>
        public M1ConfigModel(SystemConfiguration config, double? systemPressureAlarm = null)
        {
            SetValiation();

            LoadFromProto(config);

            if (systemPressureAlarm.HasValue)
            {
                RawSystemPressureAlarm = systemPressureAlarm.Value;
            }
            else
            {
                RawSystemPressureAlarm = _pressureLedAlarm;
            }

            _setTimeFromPc = true;
            _systemDateTime = System.DateTime.Now;
        }

        /// <summary>
        /// PreferredBaseId must pass both a pattern rule and a hex range rule of 0..0xFFFFFF, each
        /// with its own resource message.
        /// </summary>
        private void SetValiation()
        {
            Validation = this
                // specify validation property, regex and error message
                .WithValidations()
                .ValidateThat<MatchRegularExpression, string>(() => PreferredBaseId, new object[] { "[0-9A-F]", Resources.AlphaTagPreferredBaseStationNumericOnly })
                .AndThat<IsHexStringInRangeOrEmpty, string>(() => PreferredBaseId, new object[] { 0, 0xFFFFFF, Resources.AlphaTagPreferredBaseStationOutOfRange })
                ;
        }

        /// <summary>
        /// Reverse lookup by exact float value. For example, 12.0f gives two_6l, and a value that
        /// is not in the map, such as 7.0f, gives one_6_8l.
        /// </summary>
        private CylinderSize ToCylinderSize(float cylinderSize)
        {
            if (!_cylinderSizeMap.ContainsValue(cylinderSize))
            {
                return CylinderSize.one_6_8l;
            }

            return _cylinderSizeMap.First(x => x.Value.Equals(cylinderSize)).Key;
        }

        /// <summary>
        /// The indexer throws for a member that is not in the map; every enum member currently has
        /// an entry.
        /// </summary>
        private float FromCylinderSize(CylinderSize cylinderSize)
        {
            return _cylinderSizeMap[cylinderSize];
        }

        /// <summary>
        /// Each section writes its fields directly, apart from DisplayUnit, which goes through its
        /// setter. Clamping in the other setters is therefore skipped for loaded values. The
        /// empty-name notification at the end tells bindings that all properties changed.
        /// </summary>
        private void LoadFromProto(SystemConfiguration config)
        {
            LoadGeneralSettingsFromProto(config);

            LoadDisplaySettingsFromProto(config);

            LoadTagAndAccountabilitySettingsFromProto(config);

            LoadPressureSoundWarningSettingsFromProto(config);

            LoadPressureLedSettingsFromProto(config);

            LoadMotionDetectionSettingsFromProto(config);

            LoadScbaCheckSettingsFromProto(config);

            LoadLrrLinkWarningToneSettingsFromProto(config);

            LoadFullAlarmConfirmationSettingsFromProto(config);

            NotifyOfPropertyChange(String.Empty);
        }

        /// <summary>
        /// Overhaul mapping: a missing state gives SixYears, DISABLED gives Disabled, and an
        /// enabled state gives TenYears only when the threshold is exactly 10; a missing or any
        /// other threshold gives SixYears.
        /// </summary>
        private void LoadGeneralSettingsFromProto(SystemConfiguration config)
        {
            _selectedCylinderSize = config.HasCylinderSize ? ToCylinderSize(config.cylinderSize) : DEFAULT_CYLINDER_SIZE;
            _cylinderType = config.HasCylinderType ? config.cylinderType : DEFAULT_CYLINDER_TYPE;

            _overhaulAlarmState = config.HasOverhaulAlarmState ? config.overhaulAlarmState : SystemConfiguration.OperationalState.DISABLED;
            if (!config.HasOverhaulAlarmState)
            {
                _overhaulAlarm = OverhaulAlarmInterval.SixYears;
            }
            else
            {
                if (config.overhaulAlarmState == SystemConfiguration.OperationalState.DISABLED)
                {
                    _overhaulAlarm = OverhaulAlarmInterval.Disabled;
                }
                else
                {
                    if (!config.HasThresholdOverhaulAlarmYearsSinceLastService)
                    {
                        _overhaulAlarm = OverhaulAlarmInterval.SixYears;
                    }
                    else
                    {
                        if (config.thresholdOverhaulAlarmYearsSinceLastService == 10)
                        {
                            _overhaulAlarm = OverhaulAlarmInterval.TenYears;
                        }
                        else
                        {
                            _overhaulAlarm = OverhaulAlarmInterval.SixYears;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DisplayUnit goes through its setter so _pressureScale and the bound limits follow. That
        /// only happens when the loaded unit differs from the one already held.
        /// </summary>
        private void LoadDisplaySettingsFromProto(SystemConfiguration config)
        {
            DisplayUnit = config.HasDisplayUnit ? config.displayUnit : DEFAULT_DISPLAY_UNIT;
            _displayTimeout = config.HasDisplayTimeout ? SetValidDisplayTimeout(config.displayTimeout) : DEFAULT_DISPLAY_TIMEOUT;

            _remainingTime = (config.HasRemainingTime ? config.remainingTime : DEFAULT_REMAINING_TIME);

            _startScreen = (config.HasStartScreen ? config.startScreen : DEFAULT_START_SCREEN);
        }

        /// <summary>
        /// The base id is shown as six uppercase hex digits, for example 0x1A2B becomes "001A2B",
        /// and "000000" is used when the field is absent.
        /// </summary>
        private void LoadTagAndAccountabilitySettingsFromProto(SystemConfiguration config)
        {
            _preferredBaseId = config.HasPreferredBaseId ? config.preferredBaseId.ToString("X6") : "000000";
            _deleteTagAfter24h = (config.HasDeleteTagAfter24H ? config.deleteTagAfter24H : SystemConfiguration.OperationalState.DISABLED);
        }

        /// <summary>
        /// The message thresholds are taken only when the warning state is ENABLED; a disabled or
        /// missing state falls back to 200 and 100 bar.
        /// </summary>
        private void LoadPressureSoundWarningSettingsFromProto(SystemConfiguration config)
        {
            _pressureSoundWarningState = (config.HasPressureSoundWarningState ? config.pressureSoundWarningState : SystemConfiguration.OperationalState.ENABLED);
            _pressureSoundWarningFirst = _pressureSoundWarningState == SystemConfiguration.OperationalState.ENABLED && config.HasPressureSoundWarningFirst ? config.pressureSoundWarningFirst : DEFAULT_PRESSURE_SOUND_WARNING_FIRST;
            _pressureSoundWarningSecond = _pressureSoundWarningState == SystemConfiguration.OperationalState.ENABLED && config.HasPressureSoundWarningSecond ? config.pressureSoundWarningSecond : DEFAULT_PRESSURE_SOUND_WARNING_SECOND;
        }

        /// <summary>
        /// LED thresholds are copied as given, without the range and gap checks that the setters
        /// apply.
        /// </summary>
        private void LoadPressureLedSettingsFromProto(SystemConfiguration config)
        {
            _pressureLedWarning = config.HasPressureLedWarning ? config.pressureLedWarning : DEFAULT_PRESSURE_LED_WARNING;
            _pressureLedAlarm = config.HasPressureLedAlarm ? config.pressureLedAlarm : DEFAULT_PRESSURE_LED_ALARM;
        }

        /// <summary>
        /// Motion detection defaults to ENABLED with an 18 s pre-alarm and a 30 s alarm; loaded
        /// times are not passed through the gap rules.
        /// </summary>
        private void LoadMotionDetectionSettingsFromProto(SystemConfiguration config)
        {
            _motionDetectionState = (config.HasMotionAlarmState ? config.motionAlarmState : SystemConfiguration.OperationalState.ENABLED);
            _motionPreAlarmTimeFirst = (config.HasMotionPreAlarmTimeFirst ? config.motionPreAlarmTimeFirst : DEFAULT_MOTION_PRE_ALARM);
            _motionAlarmTime = (config.HasMotionAlarmTime ? config.motionAlarmTime : DEFAULT_MOTION_ALARM_TIME);
        }

        /// <summary>
        /// Only the activation time goes through the allowed-value filter; the pressure and the
        /// procedure are taken as they are.
        /// </summary>
        private void LoadScbaCheckSettingsFromProto(SystemConfiguration config)
        {
            _tightnessCheckActivationPressure = (config.HasScbaCheckActivationPressure ? config.scbaCheckActivationPressure : DEFAULT_TIGHTNESS_CHECK_ACTIVATION_PRESSURE);
            _tightnessCheckActivationTime = (config.HasScbaCheckActivationTime ? SetValidTightnessCheckActivationTime(config.scbaCheckActivationTime) : DEFAULT_TIGHTNESS_CHECK_ACTIVATION_TIME);
            _selectedTightnessCheckProcedure = (config.HasScbaCheckProcedure ? config.scbaCheckProcedure : DEFAULT_TIGHTNESS_CHECK_PROCEDURE);
        }

        private void LoadLrrLinkWarningToneSettingsFromProto(SystemConfiguration config)
        {
            _lrrLinkWarningTone = config.HasLrrLinkWarningTone ? config.lrrLinkWarningTone : SystemConfiguration.OperationalState.DISABLED;
        }

        private void LoadFullAlarmConfirmationSettingsFromProto(SystemConfiguration config)
        {
            _fullAlarmConfirmation = config.HasFullAlarmConfirmation ? config.fullAlarmConfirmation : SystemConfiguration.OperationalState.DISABLED;
        }

        /// <summary>
        /// Throws InvalidDataException with the validation error text when the base reports errors.
        /// Pressures go out as stored bar values, whatever the display scale.
        /// </summary>
        public SystemConfiguration ToProto()
        {
            if (HasErrors)
            {
                throw new InvalidDataException(Error);
            }

            SystemConfiguration config = new SystemConfiguration();

            config.displayUnit = DisplayUnit;
            config.pressureSoundWarningState = PressureSoundWarningState;
            config.pressureSoundWarningFirst = _pressureSoundWarningFirst;
            config.pressureSoundWarningSecond = _pressureSoundWarningSecond;
            config.pressureLedWarning = _pressureLedWarning;
            config.pressureLedAlarm = _pressureLedAlarm;
            config.displayTimeout = DisplayTimeout;
            config.motionAlarmState = MotionDetectionState;
            config.motionPreAlarmTimeFirst = MotionPreAlarmTimeFirst;
            config.motionAlarmTime = MotionAlarmTime;
            config.cylinderSize = FromCylinderSize(SelectedCylinderSize);
            config.cylinderType = CylinderType;
            config.remainingTime = RemainingTime;

            // The threshold field is written only when the overhaul alarm is enabled: 6 for
            // SixYears and 10 for TenYears.
            config.overhaulAlarmState = OverhaulAlarm == OverhaulAlarmInterval.Disabled ? SystemConfiguration.OperationalState.DISABLED : SystemConfiguration.OperationalState.ENABLED;
            if (OverhaulAlarm != OverhaulAlarmInterval.Disabled)
            {
                config.thresholdOverhaulAlarmYearsSinceLastService = OverhaulAlarm == OverhaulAlarmInterval.SixYears ? 6U : 10U;
            }

            // A blank or non-hex base id leaves the field unset on the new message instead of
            // failing.
            uint preferredBaseId;
            if (!string.IsNullOrWhiteSpace(PreferredBaseId) && uint.TryParse(PreferredBaseId, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out preferredBaseId))
                config.preferredBaseId = preferredBaseId;
            config.deleteTagAfter24H = DeleteTagAfter24h;

            config.startScreen = StartScreen;

            config.scbaCheckActivationPressure = _tightnessCheckActivationPressure;
            config.scbaCheckActivationTime = TightnessCheckActivationTime;
            config.scbaCheckProcedure = SelectedTightnessCheckProcedure;

            config.lrrLinkWarningTone = LrrLinkWarningTone;

            config.fullAlarmConfirmation = FullAlarmConfirmation;
            
            return config;
        }

        /// <summary>
        /// The get serializes through ToProto, so it throws when validation fails. The set parses
        /// the bytes and reloads every section.
        /// </summary>
        public byte[] ProtoBytes
        {
            get => ToProto().GetBytes();
            set
            {
                var config = SystemConfiguration.ParseSystemConfiguration(value);
                LoadFromProto(config);
            }
        }

        public SystemConfiguration.OperationalState LrrLinkWarningTone
        {
            get => _lrrLinkWarningTone;
            set
            {
                if (_lrrLinkWarningTone != value)
                {
                    _lrrLinkWarningTone = value;
                    NotifyOfPropertyChange(() => LrrLinkWarningTone);
                }
            }
        }

        public bool LrrLinkWarningToneIsEnabled
        {
            get => _lrrLinkWarningTone == SystemConfiguration.OperationalState.ENABLED;
            set => LrrLinkWarningTone = value ? SystemConfiguration.OperationalState.ENABLED : SystemConfiguration.OperationalState.DISABLED;
        }

        private SystemConfiguration.OperationalState _fullAlarmConfirmation;
        public SystemConfiguration.OperationalState FullAlarmConfirmation
        {
            get => _fullAlarmConfirmation;
            set
            {
                if (_fullAlarmConfirmation != value)
                {
                    _fullAlarmConfirmation = value;
                    NotifyOfPropertyChange(() => FullAlarmConfirmation);
                }
            }
        }

        public bool FullAlarmConfirmationIsEnabled
        {
            get => _fullAlarmConfirmation == SystemConfiguration.OperationalState.ENABLED;
            set => FullAlarmConfirmation = value ? SystemConfiguration.OperationalState.ENABLED : SystemConfiguration.OperationalState.DISABLED;
        }
    }
}

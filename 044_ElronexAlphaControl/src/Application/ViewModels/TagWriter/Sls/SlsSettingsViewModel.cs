/*
 * Keeps an editable copy of device settings, fills it from stored factory or default settings or
 * from a SLSSettingsGetResponse, and builds a SLSSettingsSetRequest from it. Property setters
 * clamp or snap each value and keep paired thresholds ordered. The enabled flags make the
 * threshold getters report 0, and that 0 is what gets sent while a feature is off. SetData keeps
 * the last response in _originalMessage, and GetData adds a field only when the current value
 * differs from that response or when there is none, while the clock is always included.
 * SaveDefault, LoadDefault and Reset move the same SlsSettings shape through ISettings.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Elronex.AlphaControl.Services.Validation;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    /// <summary>
    /// MEF creates a new instance for every import and exposes it as ISlsSubViewModel; the
    /// constructor starts each instance from the factory values.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ISlsSubViewModel))]
    public class SlsSettingsViewModel : SlsSubViewModel, ISlsSettingsViewModel
    {
        /// <summary>
        /// Fallback for a backlight timeout that is not in the allowed list; the same constant also
        /// stands for the 15000 ms option of IncidentShortCheckDurationInMSec, so changing it
        /// changes that list too.
        /// </summary>
        private const int GAUGE_BACKLIGHT_TIMEOUT_DEFAULT = 15000; // ms
        /// <summary>
        /// Fallbacks for unlisted activation times and durations; SlsSettings declares the same
        /// numbers as its defaults.
        /// </summary>
        private const int INCIDENT_SHORT_CHECK_ACTIVATION_TIME_DEFAULT= 30; // sec
        private const int INCIDENT_SHORT_CHECK_DURATION_DEFAULT = 30000; // ms
        /// <summary>
        /// Last response passed to SetData(object) and the baseline for the Get...Values helpers;
        /// null means every field goes into the next request. Every call to the public
        /// SetData(object) replaces it, with null when the argument is not a response.
        /// </summary>
        private SLSSettingsGetResponse _originalMessage;


        /// <summary>
        /// Single backing value for both SystemDate and SystemTime; the setters zero the seconds,
        /// while GetData and SetData can store a value that has seconds.
        /// </summary>
        DateTime _systemDateTime;
        public DateTime SystemDate // Date part
        {
            get
            {
                return _systemDateTime;
            }
            set
            {
                // Takes only the date from value and keeps the stored hour and minute, dropping
                // seconds; both properties are raised because they read the same field.
                _systemDateTime = new DateTime(value.Year, value.Month, value.Day, _systemDateTime.Hour, _systemDateTime.Minute, 0);
                NotifyOfPropertyChange(() => SystemDate);
                NotifyOfPropertyChange(() => SystemTime);
            }
        }
        public DateTime SystemTime // Time part
        {
            get
            {
                return _systemDateTime;
            }
            set
            {
                // Mirror of SystemDate: keeps the stored date, takes hour and minute from value,
                // drops seconds.
                _systemDateTime = new DateTime(_systemDateTime.Year, _systemDateTime.Month, _systemDateTime.Day, value.Hour, value.Minute, 0);
                NotifyOfPropertyChange(() => SystemDate);
                NotifyOfPropertyChange(() => SystemTime);
            }
        }

        private bool _setTimeFromPC;
        public bool SetTimeFromPC
        {
            get
            {
                return _setTimeFromPC;
            }
            set
            {
                _setTimeFromPC = value;
                NotifyOfPropertyChange(() => SetTimeFromPC);
                
                // Any assignment, true or false, replaces the clock with the current local time
                // truncated to the minute.
                var tempDate = DateTime.Now;
                _systemDateTime = new DateTime(tempDate.Year, tempDate.Month, tempDate.Day, tempDate.Hour, tempDate.Minute, 0);
                NotifyOfPropertyChange(() => SystemDate);
                NotifyOfPropertyChange(() => SystemTime);
            }
        }

        private bool _motionDetectionIsEnabled;
        public bool MotionDetectionIsEnabled
        {
            get
            {
                return _motionDetectionIsEnabled;
            }
            set
            {
                // The threshold properties are raised too because their getters depend on this
                // flag.
                _motionDetectionIsEnabled = value;
                NotifyOfPropertyChange(() => MotionDetectionIsEnabled);
                NotifyOfPropertyChange(() => MotionDetectionPreAlarmThreshold);
                NotifyOfPropertyChange(() => MotionDetectionFullAlarmThreshold);
            }
        }

        int _motionDetectionPreAlarmThreshold;
        public int MotionDetectionPreAlarmThreshold
        {
            // While disabled the getter reports 0, but the stored threshold is kept for
            // SaveDefault and for re-enabling.
            get { return !_motionDetectionIsEnabled ? 0 : _motionDetectionPreAlarmThreshold; }
            set
            {
                // The comparison uses the getter, so while disabled it is made against 0, not
                // against the stored field.
                if (value != MotionDetectionPreAlarmThreshold)
                {
                    // 0 is replaced by the minimum 18, and the result is clamped to 18..60
                    // seconds.
                    if (value.Equals(0))
                        value = 18;
                    value = Math.Min(value, 60);
                    value = Math.Max(value, 18);

                    // The full-alarm threshold moves by the same amount so the gap is kept: pre 18
                    // and full 30, set pre to 25, give a difference of 7 and full 37. The full
                    // setter already sees the new pre, so its cap is 55.
                    int difference = value - _motionDetectionPreAlarmThreshold;
                    _motionDetectionPreAlarmThreshold = value;
                    MotionDetectionFullAlarmThreshold += difference;
                }
                NotifyOfPropertyChange(() => MotionDetectionPreAlarmThreshold);
            }
        }

        int _motionDetectionFullAlarmThreshold;
        public int MotionDetectionFullAlarmThreshold
        {
            get { return !_motionDetectionIsEnabled ? 0 : _motionDetectionFullAlarmThreshold; }
            set
            {
                if (value != MotionDetectionFullAlarmThreshold)
                {
                    // 0 becomes pre + 12, and the value is then capped at pre + 30.
                    if (value.Equals(0))
                        value = MotionDetectionPreAlarmThreshold + 12;
                    value = Math.Min(value, MotionDetectionPreAlarmThreshold + 30);
                    // When full is too close to pre, pre is lowered first, which shifts full again
                    // through the pre setter, and then value is raised to at least pre + 5. Trace
                    // for pre 25, full 37, set full to 20: the pre setter gets 15 and clamps it to
                    // 18. Its difference of -7 sets full to 30 in a nested call. Back here value
                    // becomes max(20, 23) = 23, so the end state is pre 18, full 23.
                    if (value < MotionDetectionPreAlarmThreshold + 5)
                        MotionDetectionPreAlarmThreshold = value - 5;
                    value = Math.Max(value, MotionDetectionPreAlarmThreshold + 5);
                    _motionDetectionFullAlarmThreshold = value;
                }
                NotifyOfPropertyChange(() => MotionDetectionFullAlarmThreshold);
            }
        }

        private bool _pressureWarningsIsEnabled;
        public bool PressureWarningsIsEnabled
        {
            get
            {
                return _pressureWarningsIsEnabled;
            }
            set
            {
                _pressureWarningsIsEnabled = value;
                NotifyOfPropertyChange(() => PressureWarningsIsEnabled);
                NotifyOfPropertyChange(() => PressureWarningsHighThreshold);
                NotifyOfPropertyChange(() => PressureWarningsMidThreshold);
            }
        }

        int _pressureWarningsHighThreshold;
        public int PressureWarningsHighThreshold
        {
            // Reports 0 while disabled; the two setters compare fields, not getters, so they
            // behave the same whether enabled or not.
            get { return !_pressureWarningsIsEnabled ? 0 : _pressureWarningsHighThreshold; }
            set
            {
                _pressureWarningsHighThreshold = value;
                // Keeps mid ≤ high by pulling mid down; the mid setter then finds them equal and
                // does not call back. No range is enforced here.
                if (_pressureWarningsHighThreshold < _pressureWarningsMidThreshold)
                    PressureWarningsMidThreshold = _pressureWarningsHighThreshold;
                NotifyOfPropertyChange(() => PressureWarningsHighThreshold);
            }
        }

        int _pressureWarningsMidThreshold;
        public int PressureWarningsMidThreshold
        {
            get { return !_pressureWarningsIsEnabled ? 0 : _pressureWarningsMidThreshold; }
            set
            {
                _pressureWarningsMidThreshold = value;
                // Keeps mid ≤ high by pushing high up, e.g. high 150 with mid set to 170 raises
                // high to 170.
                if (_pressureWarningsMidThreshold > _pressureWarningsHighThreshold)
                    PressureWarningsHighThreshold = _pressureWarningsMidThreshold;
                NotifyOfPropertyChange(() => PressureWarningsMidThreshold);
            }
        }
        
        private bool _ledIsEnabled;
        public bool LedIsEnabled
        {
            get
            {
                return _ledIsEnabled;
            }
            set
            {
                _ledIsEnabled = value;
                NotifyOfPropertyChange(() => LedIsEnabled);
                NotifyOfPropertyChange(() => LedHighThreshold);
                NotifyOfPropertyChange(() => LedMidThreshold);
            }
        }

        int _ledHighThreshold;
        public int LedHighThreshold
        {
            get { return !_ledIsEnabled ? 0 : _ledHighThreshold; }
            set
            {
                // High is at least 100, and mid is kept at least 10 below it: setting 50 stores
                // 100, and a mid of 95 then drops to 90.
                value = Math.Max(value, 100);
                _ledHighThreshold = value;
                if (_ledHighThreshold < _ledMidThreshold + 10)
                    LedMidThreshold = _ledHighThreshold - 10;
                NotifyOfPropertyChange(() => LedHighThreshold);
            }
        }

        int _ledMidThreshold;
        public int LedMidThreshold
        {
            get { return !_ledIsEnabled ? 0 : _ledMidThreshold; }
            set
            {
                // Mid is capped at 310 and high is kept at least 10 above it, so mid 305 with high
                // 100 raises high to 315; high has no upper cap. Each setter calls the other only
                // when the gap is under 10, and after either adjustment the gap is exactly 10, so
                // the chain stops.
                value = Math.Min(value, 310);
                _ledMidThreshold = value;
                if (_ledMidThreshold > _ledHighThreshold - 10)
                    LedHighThreshold = _ledMidThreshold + 10;
                NotifyOfPropertyChange(() => LedMidThreshold);
            }
        }


        int _gaugeBacklightTimeoutInMSec;
        public int GaugeBacklightTimeoutInMSec
        {
            get { return _gaugeBacklightTimeoutInMSec; }
            set
            {
                // Any value outside this list, including 0, falls back to 15000; int.MaxValue is
                // accepted as it is.
                var validValues = new[] {5000, 10000, 15000, int.MaxValue};
                _gaugeBacklightTimeoutInMSec = validValues.Contains(value) ? value : GAUGE_BACKLIGHT_TIMEOUT_DEFAULT;
                NotifyOfPropertyChange(() => GaugeBacklightTimeoutInMSec);
            }
        }

        int _incidentShortCheckMinPressureLevel;
        public int IncidentShortCheckMinPressureLevel
        {
            get { return _incidentShortCheckMinPressureLevel; }
            set
            {
                _incidentShortCheckMinPressureLevel = value;
                NotifyOfPropertyChange(() => IncidentShortCheckMinPressureLevel);
            }
        }


        int _incidentShortCheckActivationTimeInSec;
        public int IncidentShortCheckActivationTimeInSec
        {
            get { return _incidentShortCheckActivationTimeInSec; }
            set
            {
                // Only these five values are kept, 0 included; anything else becomes 30.
                var validValues = new[] {15, 30, 45, 60, 0};
                _incidentShortCheckActivationTimeInSec = validValues.Contains(value) ? value : INCIDENT_SHORT_CHECK_ACTIVATION_TIME_DEFAULT;
                NotifyOfPropertyChange(() => IncidentShortCheckActivationTimeInSec);
            }
        }


        int _incidentShortCheckDurationInMSec;
        public int IncidentShortCheckDurationInMSec
        {
            get { return _incidentShortCheckDurationInMSec; }
            set
            {
                // The first entry is the backlight constant reused as 15000 ms; unlisted durations
                // become 30000.
                var validValues = new[] { GAUGE_BACKLIGHT_TIMEOUT_DEFAULT, INCIDENT_SHORT_CHECK_DURATION_DEFAULT, 45000, 60000 };
                _incidentShortCheckDurationInMSec = validValues.Contains(value) ? value : INCIDENT_SHORT_CHECK_DURATION_DEFAULT;
                NotifyOfPropertyChange(() => IncidentShortCheckDurationInMSec);
            }
        }


        #region IDataErrorInfo

        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        /// <returns>
        /// An error message indicating what is wrong with this object. The default is an empty string ("").
        /// </returns>
        private IValidationHelper _validation;
        public string Error
        {
            get
            {
                // Without a validation helper there is no error text; otherwise every property is
                // validated and the messages are joined.
                if (_validation == null)
                    return null;

                _validation.Validate();

                return _validation.GetErrorsAsString();
            }
        }

        private bool _isFirstValidation = true;
        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                String result = null;

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    // A blank name falls back to Error; a named property validates only that
                    // property.
                    result = Error;
                }
                else if (_validation != null)
                {
                    _validation.Validate(columnName);

                    result = _validation.GetErrorsAsString(columnName);
                }
                
                // The first query of this object returns null even though validation already ran;
                // every later query returns the real result.
                if (_isFirstValidation)
                {
                    _isFirstValidation = false;
                    return null;
                }

                return result;
            }
        }

        #endregion

        public SlsSettingsViewModel()
        {
            Reset();
            // InitializeValidation returns null in this class, so Error and the indexer return
            // null unless a derived class overrides it.
            _validation = InitializeValidation();
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            // Releases the helper from InitializeValidation before the base cleanup runs.
            _validation.SafeDispose();
            base.Dispose(disposing, disposed);
        }

        public void Read()
        {
            // Only sends the request; a SLSSettingsGetResponse takes effect when it is passed to
            // SetData(object).
            SendData(new SLSSettingsGetRequest());
        }

        public void Write()
        {
            // GetData may refresh the clock from the PC and includes only the changed fields.
            var msg = GetData();
            SendData(msg);
        }

        public void Reset()
        {
            var factorysettings = new SlsFactorySettings();
            ServiceLocator.Instance.Resolve<ISettings>().Read(factorysettings);
            // Overload resolution picks the private SetData(SlsSettings), the closer match, so
            // _originalMessage is untouched and later writes still compare with the last response.
            SetData(factorysettings);
        }

        public void SaveDefault()
        {
            var settings = new SlsDefaultSettings();
            settings.SetTimeFromPC = SetTimeFromPC;
            settings.MotionDetectionIsEnabled = MotionDetectionIsEnabled;
            // Thresholds come from the fields, not the getters, so settings saved while a feature
            // is disabled keep their numbers instead of 0.
            settings.MotionDetectionPreAlarmThreshold = _motionDetectionPreAlarmThreshold;
            settings.MotionDetectionFullAlarmThreshold = _motionDetectionFullAlarmThreshold;
            settings.PressureWarningsIsEnabled = PressureWarningsIsEnabled;
            settings.PressureWarningsHighThreshold = _pressureWarningsHighThreshold;
            settings.PressureWarningsMidThreshold = _pressureWarningsMidThreshold;
            settings.LedIsEnabled = LedIsEnabled;
            settings.LedHighThreshold = _ledHighThreshold;
            settings.LedMidThreshold = _ledMidThreshold;
            // The stored property is named GaugeBacklightInMSec, without "Timeout".
            settings.GaugeBacklightInMSec = _gaugeBacklightTimeoutInMSec;
            settings.IncidentShortCheckMinPressureLevel = _incidentShortCheckMinPressureLevel;
            settings.IncidentShortCheckActivationTimeInSec = _incidentShortCheckActivationTimeInSec;
            settings.IncidentShortCheckDurationInMSec = _incidentShortCheckDurationInMSec;
            ServiceLocator.Instance.Resolve<ISettings>().Write(settings);
        }

        public void LoadDefault()
        {
            var defaultSettings = new SlsDefaultSettings();
            ServiceLocator.Instance.Resolve<ISettings>().Read(defaultSettings);
            // Same overload choice as Reset, so the last device response stays the baseline.
            SetData(defaultSettings);
        }

        public override void SetData(object messageData)
        {
            // A SlsSettings argument is applied like a loaded section. The cast below then yields
            // null, so the next GetData sends every field.
            var settings = messageData as SlsSettings;
            if (settings != null)
            {
                SetData(settings);
            }
            _originalMessage = messageData as SLSSettingsGetResponse;

            if (_originalMessage == null)
                return;

            if (_originalMessage.real_time_clock != null)
            {
                // The clock travels as DateTime ticks, matching GetData, and any seconds from the
                // device are kept.
                _systemDateTime = new DateTime(_originalMessage.real_time_clock.time);
                NotifyOfPropertyChange(() => SystemDate);
                NotifyOfPropertyChange(() => SystemTime);
            }

            // Each helper overwrites only the values present in the response, though the enabled
            // flags are recomputed.
            SetMotionDetectionValues(_originalMessage);
            SetPressureWarningsValues(_originalMessage);
            SetLedValues(_originalMessage);
            SetIncidentShortTestValues(_originalMessage);

            NotifyOfPropertyChange(string.Empty); // refresh all
        }

        public override object GetData()
        {
            if (SetTimeFromPC)
            {
                // Unlike the SetTimeFromPC setter, this stores DateTime.Now with its seconds.
                _systemDateTime = DateTime.Now;
                NotifyOfPropertyChange(() => SystemDate);
                NotifyOfPropertyChange(() => SystemTime);
            }

            // The clock is always sent, whether or not it changed.
            var msg = new SLSSettingsSetRequest() 
            {
                real_time_clock = new SLSSettingsValueRtc()
                {
                    time = _systemDateTime.Ticks
                }
            };
            
            GetMotionDetectionValues(msg);
            GetPressureWarningsValues(msg);
            GetLedValues(msg);
            GetIncidentShortTestValues(msg);

            return msg;
        }
        
        private void GetMotionDetectionValues(SLSSettingsSetRequest msg)
        {
            // A field is sent when there is no baseline, when the field was absent, or when the
            // value differs. The threshold is in seconds and the wire value in milliseconds, so
            // pre 18 goes out as 18000. While disabled the getter gives 0, and
            // SetMotionDetectionValues reads 0 ms back as disabled.
            if (_originalMessage == null || _originalMessage.motion_detection_pre_alarm_in_msec == null || _originalMessage.motion_detection_pre_alarm_in_msec.value != MotionDetectionPreAlarmThreshold * 1000)
            {
                msg.motion_detection_pre_alarm_in_msec = new SLSSettingsValueInt()
                {
                    value = MotionDetectionPreAlarmThreshold * 1000,
                };
            }
            
            if (_originalMessage == null || _originalMessage.motion_detection_full_alarm_in_msec == null || _originalMessage.motion_detection_full_alarm_in_msec.value != MotionDetectionFullAlarmThreshold * 1000)
            {
                msg.motion_detection_full_alarm_in_msec = new SLSSettingsValueInt()
                {
                    value = MotionDetectionFullAlarmThreshold * 1000,
                };
            }
        }
        
        private void SetMotionDetectionValues(SLSSettingsGetResponse msg)
        {
            // A missing field falls back to the stored threshold in seconds; only its sign matters
            // for the test below.
            int preAlarmValue = msg.motion_detection_pre_alarm_in_msec != null ? msg.motion_detection_pre_alarm_in_msec.value : _motionDetectionPreAlarmThreshold;
            int fullAlarmValue = msg.motion_detection_full_alarm_in_msec != null ? msg.motion_detection_full_alarm_in_msec.value : _motionDetectionFullAlarmThreshold;

            // Enabled is decided from the raw values first, so the setters below compare with the
            // stored thresholds and not with the 0 the getters report while disabled.
            _motionDetectionIsEnabled = preAlarmValue > 0 && fullAlarmValue > 0;

            // Integer division drops partial seconds (18500 ms becomes 18), and the setter clamps
            // to 18..60. When the device sent 0, the flag is already false and the getter returns
            // 0, so the setter sees no change and the stored threshold is kept.
            if (msg.motion_detection_pre_alarm_in_msec != null)
            {
                MotionDetectionPreAlarmThreshold = msg.motion_detection_pre_alarm_in_msec.value / 1000;
            }
            
            // Applied after pre because setting pre also shifts full; this assignment then gives
            // full the device value within pre + 5..pre + 30.
            if (msg.motion_detection_full_alarm_in_msec != null)
            {
                MotionDetectionFullAlarmThreshold = msg.motion_detection_full_alarm_in_msec.value / 1000;
            }
        }
        
        private void GetPressureWarningsValues(SLSSettingsSetRequest msg)
        {
            // The mid threshold maps to the device's low field and high to its medium field; while
            // disabled both go out as 0.
            if (_originalMessage == null || _originalMessage.pressure_low_threshold_in_bar == null || _originalMessage.pressure_low_threshold_in_bar.value != PressureWarningsMidThreshold)
            {
                msg.pressure_low_threshold_in_bar = new SLSSettingsValueInt()
                {
                    value = PressureWarningsMidThreshold,
                };
            }
            
            if (_originalMessage == null || _originalMessage.pressure_medium_threshold_in_bar == null || _originalMessage.pressure_medium_threshold_in_bar.value != PressureWarningsHighThreshold)
            {
                msg.pressure_medium_threshold_in_bar = new SLSSettingsValueInt()
                {
                    value = PressureWarningsHighThreshold,
                };
            }
        }
        
        private void SetPressureWarningsValues(SLSSettingsGetResponse msg)
        {
            // Fields are written directly, skipping the setters' mid ≤ high rule and
            // notifications; SetData(object) refreshes all properties afterwards.
            if (msg.pressure_medium_threshold_in_bar != null)
            {
                _pressureWarningsHighThreshold = msg.pressure_medium_threshold_in_bar.value;
            }
            
            if (msg.pressure_low_threshold_in_bar != null)
            {
                _pressureWarningsMidThreshold = msg.pressure_low_threshold_in_bar.value;
            }
            
            // Pressure warnings count as enabled when either threshold is positive, whereas motion
            // detection and LED need both.
            _pressureWarningsIsEnabled = _pressureWarningsHighThreshold > 0 || _pressureWarningsMidThreshold > 0;
        }
        
        private void GetLedValues(SLSSettingsSetRequest msg)
        {
            // Same mapping as for pressure, mid to the low field and high to the medium field; the
            // backlight timeout is sent with this group.
            if (_originalMessage == null || _originalMessage.backlight_low_threshold_in_bar == null || _originalMessage.backlight_low_threshold_in_bar.value != LedMidThreshold)
            {
                msg.backlight_low_threshold_in_bar = new SLSSettingsValueInt()
                {
                    value = LedMidThreshold,
                };
            }
            
            if (_originalMessage == null || _originalMessage.backlight_medium_threshold_in_bar == null || _originalMessage.backlight_medium_threshold_in_bar.value != LedHighThreshold)
            {
                msg.backlight_medium_threshold_in_bar = new SLSSettingsValueInt()
                {
                    value = LedHighThreshold,
                };
            }
            if (_originalMessage == null || _originalMessage.backlight_max_timeout_in_msec == null || _originalMessage.backlight_max_timeout_in_msec.value != GaugeBacklightTimeoutInMSec)
            {
                msg.backlight_max_timeout_in_msec = new SLSSettingsValueInt()
                {
                    value = GaugeBacklightTimeoutInMSec,
                };
            }
        }
        
        private void SetLedValues(SLSSettingsGetResponse msg)
        {
            // Direct field writes skip the setters' 100 floor, 310 cap and 10 gap, so device
            // values are shown as received.
            if (msg.backlight_medium_threshold_in_bar != null)
            {
                _ledHighThreshold = msg.backlight_medium_threshold_in_bar.value;
            }
            
            if (msg.backlight_low_threshold_in_bar != null)
            {
                _ledMidThreshold = msg.backlight_low_threshold_in_bar.value;
            }
            
            _ledIsEnabled = _ledHighThreshold > 0 && _ledMidThreshold > 0;
            // The timeout goes through its setter, so an unlisted device value shows as 15000, and
            // GetLedValues then sends 15000 because it differs from the response.
            if (msg.backlight_max_timeout_in_msec != null)
            {
                GaugeBacklightTimeoutInMSec = msg.backlight_max_timeout_in_msec.value;
            }
        }
        
        private void GetIncidentShortTestValues(SLSSettingsSetRequest msg)
        {
            // Each incident-check field is sent only when there is no baseline or when it differs
            // from the baseline.
            if (_originalMessage == null || _originalMessage.scba_check_threshold_in_bar == null || _originalMessage.scba_check_threshold_in_bar.value != IncidentShortCheckMinPressureLevel)
            {
                msg.scba_check_threshold_in_bar = new SLSSettingsValueInt()
                {
                    value = IncidentShortCheckMinPressureLevel,
                };
            }

            if (_originalMessage == null || _originalMessage.scba_check_time_window_to_start_in_sec == null || _originalMessage.scba_check_time_window_to_start_in_sec.value != IncidentShortCheckActivationTimeInSec)
            {
                msg.scba_check_time_window_to_start_in_sec = new SLSSettingsValueInt()
                {
                    value = IncidentShortCheckActivationTimeInSec,
                };
            }

            if (_originalMessage == null || _originalMessage.scba_check_duration_in_msec == null || _originalMessage.scba_check_duration_in_msec.value != IncidentShortCheckDurationInMSec)
            {
                msg.scba_check_duration_in_msec = new SLSSettingsValueInt()
                {
                    value = IncidentShortCheckDurationInMSec,
                };
                // The allowed pressure drop follows the duration and is sent only together with a
                // changed duration. 15000 gives 2, 45000 gives 6, 60000 gives 10, and 30000 or
                // anything else gives 4. When the duration is unchanged, no drop value is
                // assigned.
                int allow_pressure_drop_in_bar;
                switch (IncidentShortCheckDurationInMSec)
                {
                    case 15000:
                        allow_pressure_drop_in_bar = 2;
                        break;
                    case 45000:
                        allow_pressure_drop_in_bar = 6;
                        break;
                    case 60000:
                        allow_pressure_drop_in_bar = 10;
                        break;
                    default:
                        allow_pressure_drop_in_bar = 4;
                        break;
                }
                msg.scba_check_allow_pressure_drop_in_bar = new SLSSettingsValueInt()
                {
                    value = allow_pressure_drop_in_bar,
                };
            }
        }
        
        private void SetIncidentShortTestValues(SLSSettingsGetResponse msg)
        {
            // Values pass through the setters. The threshold is taken as it is, while unlisted
            // activation times and durations snap to 30 and 30000, which
            // GetIncidentShortTestValues then sends because they differ from the response.
            if (msg.scba_check_threshold_in_bar != null)
            {
                IncidentShortCheckMinPressureLevel = msg.scba_check_threshold_in_bar.value;
            }
            
            if (msg.scba_check_time_window_to_start_in_sec != null)
            {
                IncidentShortCheckActivationTimeInSec = msg.scba_check_time_window_to_start_in_sec.value;
            }
            
            if (msg.scba_check_duration_in_msec != null)
            {
                IncidentShortCheckDurationInMSec = msg.scba_check_duration_in_msec.value;
            }
        }

        void SetData(SlsSettings settings)
        {
            // Assigning SetTimeFromPC, whatever its value, replaces the clock with the current
            // time.
            SetTimeFromPC = settings.SetTimeFromPC;
            // The flag is set before the thresholds because their setters compare against getters
            // that report 0 while disabled. Pre is set before full because setting pre shifts
            // full.
            MotionDetectionIsEnabled = settings.MotionDetectionIsEnabled;
            MotionDetectionPreAlarmThreshold = settings.MotionDetectionPreAlarmThreshold;
            MotionDetectionFullAlarmThreshold = settings.MotionDetectionFullAlarmThreshold;
            // High is set before mid, and the mid setter may then push high up so that mid ≤ high
            // holds; the LED pair below works the same way with its 10 gap.
            PressureWarningsHighThreshold = settings.PressureWarningsHighThreshold;
            PressureWarningsMidThreshold = settings.PressureWarningsMidThreshold;
            PressureWarningsIsEnabled = settings.PressureWarningsIsEnabled;
            LedHighThreshold = settings.LedHighThreshold;
            LedMidThreshold = settings.LedMidThreshold;
            LedIsEnabled = settings.LedIsEnabled;
            GaugeBacklightTimeoutInMSec = settings.GaugeBacklightInMSec;
            IncidentShortCheckMinPressureLevel = settings.IncidentShortCheckMinPressureLevel;
            IncidentShortCheckActivationTimeInSec = settings.IncidentShortCheckActivationTimeInSec;
            IncidentShortCheckDurationInMSec = settings.IncidentShortCheckDurationInMSec;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "_validation is disposed in Dispose(bool disposing)")]
        protected virtual IValidationHelper InitializeValidation()
        {
            // No helper is created here; a derived class supplies one by overriding this method.
            return null;
        }
    }

    /// <summary>
    /// Flat persisted shape of the settings, copied field by field by SaveDefault and the private
    /// SetData. The Setting attributes declare each default, and these defaults satisfy the
    /// view-model rules: full 30 lies within 23..48 for pre 18, and LED 100 over 60 keeps a gap of
    /// 40.
    /// </summary>
    class SlsSettings
    {
        [Setting(DefaultValue = true)]
        public bool SetTimeFromPC { get; set; }

        [Setting(DefaultValue = true)]
        public bool MotionDetectionIsEnabled { get; set; }

        [Setting(DefaultValue = 18)]
        public int MotionDetectionPreAlarmThreshold { get; set; }

        [Setting(DefaultValue = 30)]
        public int MotionDetectionFullAlarmThreshold { get; set; }

        [Setting(DefaultValue = true)]
        public bool PressureWarningsIsEnabled { get; set; }

        [Setting(DefaultValue = 150)]
        public int PressureWarningsHighThreshold { get; set; }

        [Setting(DefaultValue = 100)]
        public int PressureWarningsMidThreshold { get; set; }

        [Setting(DefaultValue = true)]
        public bool LedIsEnabled { get; set; }

        [Setting(DefaultValue = 100)]
        public int LedHighThreshold { get; set; }

        [Setting(DefaultValue = 60)]
        public int LedMidThreshold { get; set; }

        [Setting(DefaultValue = 15000)]
        public int GaugeBacklightInMSec { get; set; }

        [Setting(DefaultValue = 160)]
        public int IncidentShortCheckMinPressureLevel { get; set; }

        [Setting(DefaultValue = 30)]
        public int IncidentShortCheckActivationTimeInSec { get; set; }

        [Setting(DefaultValue = 30000)]
        public int IncidentShortCheckDurationInMSec { get; set; }
    }

    /// <summary>
    /// Same shape stored under its own Setting name; Reset reads it, and this class never writes
    /// it.
    /// </summary>
    [Setting(Name = "SingleLineScoutFactorySettings")]
    class SlsFactorySettings : SlsSettings { }

    /// <summary>
    /// Read by LoadDefault and written by SaveDefault, kept apart from the factory section by its
    /// Setting name.
    /// </summary>
    [Setting(Name = "SingleLineScoutDefaultSettings")]
    class SlsDefaultSettings : SlsSettings { }
}

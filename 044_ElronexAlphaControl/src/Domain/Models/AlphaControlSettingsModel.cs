/*
 * Edits the application-wide settings. The constructor copies each value from the
 * IGlobalSettingMapper resolved through ServiceLocator into a notifying property, then registers
 * range rules. The two telemetry pressure thresholds keep each other ordered, so Low never ends
 * above Middle after either setter runs. Changing the pressure unit also announces the thresholds
 * and PressureMaximum, so bindings that read them refresh. The other setters store and notify
 * unconditionally.
 */
using System.Linq.Expressions;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Domain.Models
{
    public class AlphaControlSettingsModel : ValidationModelBase
    {
        private int _pressureDropPerMinute;
        private int _minuteForRemaingTimeAlarm;
        private int _thresholdValueForPressureAlarm;
        private int _telemetryMiddlePressureThreshold;
        private int _telemetryLowPressureThreshold;
        private PressureScale _displayPressureUnit;
        private TemperatureScale _displayTemperatureUnit;
        private DisplayTimerType _displayTimerType;
        private PressureThresholdCompliance _pressureThresholdCompliance;
        private PressureThresholdNfpaAlarm _pressureThresholdNfpaAlarm;
        private bool _isSingleEvacuationEnabled;
        private bool _isAdditionalDevicesEnabled;

        public AlphaControlSettingsModel()
        {
            // The mapper is read once here; later changes to the global settings are not picked up
            // by this instance.
            var settings = Elronex.Library.ServiceLocator.Instance.Resolve<IGlobalSettingMapper>();

            DisplayPressureUnit = settings.PressureScale;
            DisplayTemperatureUnit = settings.TemperatureScale;
            PressureDropPerMinute = settings.PressureDropPerMinute;
            ThresholdValueForPressureAlarm = settings.ThresholdValueForPressureAlarm;
            MinuteForRemaingTimeAlarm = settings.MinuteForRemaingTimeAlarm;
            IsSingleEvacuationEnabled = settings.IsSingleEvacuationEnabled;
            IsAdditionalDevicesEnabled = settings.IsAdditionalDevicesEnabled;
            // Low is assigned before Middle, and the clamping setters decide the result. With
            // stored Low 30 and Middle 50, the Low setter stores 30, sees Middle still 0 and
            // raises Middle to 30; Middle 50 is then stored and Low stays 30. With Low 60 and
            // Middle 50, the final pair is 50 and 50, because the Middle setter pulls Low down.
            TelemetryLowPressureThreshold = settings.TelemetryLowPressureThreshold;
            TelemetryMiddlePressureThreshold = settings.TelemetryMiddlePressureThreshold;
            DisplayTimerType = settings.DisplayTimerType;
            PressureThresholdCompliance = settings.PressureThresholdCompliance;
            PressureThresholdNfpaAlarm = settings.PressureThresholdNfpaAlarm;

            // Rules are registered only after the setters above have run. Each uses
            // IsIntegerInRange with bounds 0 and 120, and the telemetry thresholds get no range
            // rule here.
            _validation = this
                    .WithValidations()
                    .ValidateThat<IsIntegerInRange, int>(() => PressureDropPerMinute, 0, 120)
                    .ValidateThat<IsIntegerInRange, int>(() => MinuteForRemaingTimeAlarm, 0, 120)
                    .ValidateThat<IsIntegerInRange, int>(() => ThresholdValueForPressureAlarm, 0, 120);
        }

        public PressureScale DisplayPressureUnit
        {
            get { return _displayPressureUnit; }
            set
            {
                _displayPressureUnit = value;
                NotifyOfPropertyChange(() => DisplayPressureUnit);
                // The thresholds' stored numbers are not converted when the unit changes; only
                // their change notices are raised.
                NotifyOfPropertyChange(() => TelemetryLowPressureThreshold);
                NotifyOfPropertyChange(() => TelemetryMiddlePressureThreshold);
                NotifyOfPropertyChange(() => PressureMaximum);
            }
        }

        public TemperatureScale DisplayTemperatureUnit
        {
            get { return _displayTemperatureUnit; }
            set
            {
                _displayTemperatureUnit = value;
                NotifyOfPropertyChange(() => DisplayTemperatureUnit);
            }
        }

        public DisplayTimerType DisplayTimerType
        {
            get { return _displayTimerType; }
            set
            {
                _displayTimerType = value;
                NotifyOfPropertyChange(() => DisplayTimerType);
            }
        }

        public PressureThresholdCompliance PressureThresholdCompliance
        {
            get { return _pressureThresholdCompliance; }
            set
            {
                _pressureThresholdCompliance = value;
                NotifyOfPropertyChange(() => PressureThresholdCompliance);
            }
        }

        public PressureThresholdNfpaAlarm PressureThresholdNfpaAlarm
        {
            get { return _pressureThresholdNfpaAlarm; }
            set
            {
                _pressureThresholdNfpaAlarm = value;
                NotifyOfPropertyChange(() => PressureThresholdNfpaAlarm);
            }
        }

        public int PressureDropPerMinute
        {
            get { return _pressureDropPerMinute; }
            set
            {
                _pressureDropPerMinute = value;
                NotifyOfPropertyChange(() => PressureDropPerMinute);
            }
        }

        public int ThresholdValueForPressureAlarm
        {
            get { return _thresholdValueForPressureAlarm; }
            set
            {
                _thresholdValueForPressureAlarm = value;
                NotifyOfPropertyChange(() => ThresholdValueForPressureAlarm);
            }
        }

        public int MinuteForRemaingTimeAlarm
        {
            get { return _minuteForRemaingTimeAlarm; }
            set
            {
                _minuteForRemaingTimeAlarm = value;
                NotifyOfPropertyChange(() => MinuteForRemaingTimeAlarm);
            }
        }

        public bool IsSingleEvacuationEnabled
        {
            get { return _isSingleEvacuationEnabled; }
            set
            {
                _isSingleEvacuationEnabled = value;
                NotifyOfPropertyChange(() => IsSingleEvacuationEnabled);
            }
        }

        public bool IsAdditionalDevicesEnabled
        {
            get { return _isAdditionalDevicesEnabled; }
            set
            {
                _isAdditionalDevicesEnabled = value;
                NotifyOfPropertyChange(() => IsAdditionalDevicesEnabled);
            }
        }

        public int TelemetryMiddlePressureThreshold
        {
            get { return _telemetryMiddlePressureThreshold; }
            set
            {
                _telemetryMiddlePressureThreshold = value;
                // Lowering Middle to or below Low drags Low down to the same value; for example,
                // Low 40 followed by Middle 25 leaves both at 25. Because the test is >=, equal
                // values also call the Low setter, which re-stores the same number and raises an
                // extra notice.
                if (TelemetryLowPressureThreshold >= _telemetryMiddlePressureThreshold)
                {
                    TelemetryLowPressureThreshold = _telemetryMiddlePressureThreshold;
                }

                NotifyOfPropertyChange(() => TelemetryMiddlePressureThreshold);
            }
        }

        public int TelemetryLowPressureThreshold
        {
            get { return _telemetryLowPressureThreshold; }

            set
            {
                _telemetryLowPressureThreshold = value;

                // Raising Low above Middle lifts Middle to match; for example, Middle 30 followed
                // by Low 45 leaves both at 45. The nested Middle setter then finds Low equal and
                // re-assigns it. The recursion ends there because the strict < test is false on
                // the second pass.
                if (TelemetryMiddlePressureThreshold < _telemetryLowPressureThreshold)
                {
                    TelemetryMiddlePressureThreshold = _telemetryLowPressureThreshold;
                }

                NotifyOfPropertyChange(() => TelemetryLowPressureThreshold);
            }
        }

        /// <summary>
        /// Fixed at 450 whatever DisplayPressureUnit holds, even though the unit setter announces
        /// it as changed.
        /// </summary>
        public int PressureMaximum => 450;
    }
}

using System;
using Elronex.Detector;
using Elronex.Stellar.Data;
using Elronex.Stellar.Limits;
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar
{
    /// <summary>
    /// Which settings each instrument model offers. The single-gas ALTAIR (disposable) and
    /// ALTAIR PRO keep only their alarm setpoints; the multi-gas models keep the full set; the
    /// periodic log features follow the device list's supportsPeriodic.
    /// </summary>
    public static class DeviceRuleHelper
    {
        public static bool IsAltairOrAltPro(GasDetector detector)
        {
            return detector.Is(ModelNames.Altair) || detector.Is(ModelNames.AltairPro);
        }

        private static bool IsMultiGas(GasDetector detector)
        {
            return !IsAltairOrAltPro(detector) && !detector.Is(ModelNames.Unknown);
        }

        public static bool HasGeneralOptions(GasDetector detector)
        {
            return detector.HasGeneralOptions();
        }

        public static bool HasAlarmOptions(GasDetector detector)
        {
            return detector.HasAlarmOptions();
        }

        public static bool HasPeriodicFeature(GasDetector detector)
        {
            return detector.SupportsPeriodic;
        }

        public static bool HasPeriodicPeakFeature(GasDetector detector)
        {
            return detector.SupportsPeriodic;
        }

        public static bool HasPeriodicAverageFeature(GasDetector detector)
        {
            return detector.SupportsPeriodic;
        }

        public static bool HasCalibrationDueFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasBumpDueFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasNameFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasCompanyNameFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasDepartmentNameFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasTwaPageOnStartupFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasStelPageOnStartupFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasPeakPageOnStartupFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasOperatingBeepFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasMilitaryTimeFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasFreshAirSetupFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasConfidenceLedFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool HasBacklightFeature(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool CanChangeLanguage(GasDetector detector)
        {
            return IsMultiGas(detector) && !detector.Is(ModelNames.Solaris);
        }

        public static bool CanToggleAlarmEnable(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool CanChangeSensorUnits(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool CanChangeCombustibleGasType(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool CanLatchAny(GasDetector detector)
        {
            return !detector.Is(ModelNames.Altair);
        }

        public static bool CanChangeTwaLatch(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        public static bool CanChangeStelLatch(GasDetector detector)
        {
            return IsMultiGas(detector);
        }

        /// <summary>
        /// Response factors (PID compounds) exist on the PID models, and only when the unit
        /// reports sensors.
        /// </summary>
        public static bool CanChangeResponseFactors(GasDetector detector, InstrumentInfo info)
        {
            return IsPidModel(detector.ModelName) && info != null && info.Sites.ToByte() != 0;
        }

        public static bool CanChangeResponseFactors(Model model, InstrumentInfo info)
        {
            return IsPidModel(model.Name) && info != null && info.Sites.ToByte() != 0;
        }

        private static bool IsPidModel(string name)
        {
            return name == ModelNames.Sirius || name == ModelNames.AltairFivePid || name == ModelNames.AltairFiveXPid || name == "A5PID";
        }

        public static bool ShouldDrawAlarmLine(Alarm alarm)
        {
            return alarm.Enable && alarm.AlarmType != AlarmType.None;
        }

        /// <summary>
        /// Clips a value to the model's predefined range for the gas and unit (limits.xml) and to
        /// the setpoint limits the unit reported.
        /// </summary>
        public static double ClipToLimit(RangeType rangeType, double value, SensorInfo info, string modelName, AlarmLimits limits)
        {
            var range = new PredefinedSensorRange(SensorRangeFactory.GetPredifinedRanges())
                .GetRange(rangeType, modelName, info.CellTypeName, info.UnitLabel);
            var low = range.Low;
            var high = range.High;
            if (limits != null && limits.HighLimit > limits.LowLimit)
            {
                low = Math.Max(low, limits.LowLimit);
                high = Math.Min(high, limits.HighLimit);
            }
            return Math.Max(low, Math.Min(high, value));
        }

        /// <summary>
        /// A calibration gas concentration lies between zero and the sensor's full scale.
        /// </summary>
        public static double ClipCalLimit(double value, SensorInfo info)
        {
            var high = info.ScaledSensorLimit > 0 ? info.ScaledSensorLimit : double.PositiveInfinity;
            return Math.Max(0, Math.Min(high, value));
        }
    }
}

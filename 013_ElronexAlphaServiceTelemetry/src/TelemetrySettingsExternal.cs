using Elronex.Library;
using Elronex.Library.Settings;

namespace Elronex.AlphaService.Telemetry
{
    /// <summary>
    /// Telemetry configuration settings that are hold with TelemetryService
    /// </summary>
    public class TelemetrySettingsExternal : TelemetrySettingsDefault
    {
        /// <summary>
        /// Get or set the remaining time alarm threshold
        /// </summary>
        [Setting(DefaultValue = 10)]
        public override int RemainingTimeAlarmThreshold
        {
            get
            {
                // Prefers the ITelemetrySettings registered in the service locator and falls back
                // to the local value only when none is registered. The other getters below follow
                // the same rule.
                return ServiceLocator.Instance.Contains<ITelemetrySettings>() ? 
                    ServiceLocator.Instance.Resolve<ITelemetrySettings>().RemainingTimeAlarmThreshold :
                    base.RemainingTimeAlarmThreshold;
            }
            // Setters always write the local value, so while an instance is registered a set value
            // is not returned by the getter.
            set { base.RemainingTimeAlarmThreshold = value; }
        }

        /// <summary>
        /// Defines the supposely compliance check for Floor protection.
        /// </summary>
        /// <value>
        /// The floor protection.
        /// </value>
        public override PressureThresholdComplianceMode PressureThresholdCompliance
        {
            get
            {
                return ServiceLocator.Instance.Contains<ITelemetrySettings>() ?
                    ServiceLocator.Instance.Resolve<ITelemetrySettings>().PressureThresholdCompliance :
                    base.PressureThresholdCompliance;
            }
            set { base.PressureThresholdCompliance = value; }
        }

        /// <summary>
        /// Floor alarm mode for NFPA (Low or High)
        /// </summary>
        /// <value>
        /// The floor protection.
        /// </value>
        public override PressureThresholdNfpaAlarmMode PressureThresholdNfpaAlarm
        {
            get
            {
                return ServiceLocator.Instance.Contains<ITelemetrySettings>() ?
                    ServiceLocator.Instance.Resolve<ITelemetrySettings>().PressureThresholdNfpaAlarm :
                    base.PressureThresholdNfpaAlarm;
            }
            set { base.PressureThresholdNfpaAlarm = value; }
        }

        /// <summary>
        /// Floor alarm mode for EN/UK (Low or High)
        /// </summary>
        /// <value>
        /// The floor protection.
        /// </value>
        public override PressureThresholdEnUkAlarmMode PressureThresholdEnUkAlarm
        {
            get
            {
                return ServiceLocator.Instance.Contains<ITelemetrySettings>() ?
                    ServiceLocator.Instance.Resolve<ITelemetrySettings>().PressureThresholdEnUkAlarm :
                    base.PressureThresholdEnUkAlarm;
            }
            set { base.PressureThresholdEnUkAlarm = value; }
        }

        public override void Invalidate()
        {
            // With no registered instance there is nothing to invalidate, and the local values
            // stay as they are.
            if (ServiceLocator.Instance.Contains<ITelemetrySettings>())
            {
                ServiceLocator.Instance.Resolve<ITelemetrySettings>().Invalidate();
            }
        }
    }
}

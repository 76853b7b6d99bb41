using Elronex.Library.Settings;
using System;

// ReSharper disable RedundantAccessibilityModifier

namespace Elronex.AlphaService.Telemetry
{
    /// <summary>
    /// Registered as the "Telemetry" settings section; the Setting attributes on properties carry
    /// their default values.
    /// </summary>
    [Setting(Name = "Telemetry")]
    public class TelemetrySettingsDefault : ITelemetrySettings
    {
        /// <summary>
        /// A single lock guards every field, so a read never overlaps a write from another thread.
        /// </summary>
        private readonly object _syncObj = new object();

        public DateTime Now
        {
            // Returns local time, not UTC.
            get { lock (_syncObj) return DateTime.Now; }
        }

        #region Floor Protection

        /// <summary>
        /// Defines the supposely compliance check for Floor protection.
        /// </summary>
        /// <value>
        /// The floor protection.
        /// </value>
        private PressureThresholdComplianceMode _pressureThresholdCompliance;
        /// <summary>
        /// Virtual so TelemetrySettingsExternal can forward reads to a settings instance registered
        /// in the service locator.
        /// </summary>
        public virtual PressureThresholdComplianceMode PressureThresholdCompliance
        {
            get { lock (_syncObj) return _pressureThresholdCompliance; }
            set { lock (_syncObj) _pressureThresholdCompliance = value; }
        }

        /// <summary>
        /// Floor alarm mode for NFPA (Low or High)
        /// </summary>
        /// <value>
        /// The floor protection.
        /// </value>
        private PressureThresholdNfpaAlarmMode _pressureThresholdNfpaAlarm = PressureThresholdNfpaAlarmMode.High;
        /// <summary>
        /// Starts as High unless configured otherwise.
        /// </summary>
        public virtual PressureThresholdNfpaAlarmMode PressureThresholdNfpaAlarm
        {
            get { lock(_syncObj) return _pressureThresholdNfpaAlarm; }
            set { lock (_syncObj) _pressureThresholdNfpaAlarm = value; }
        }

        /// <summary>
        /// Floor alarm mode for EN/UK (Low or High)
        /// </summary>
        /// <value>
        /// The floor protection.
        /// </value>
        private PressureThresholdEnUkAlarmMode _pressureThresholdEnUkAlarm = PressureThresholdEnUkAlarmMode.HighUk;
        /// <summary>
        /// Starts as HighUk unless configured otherwise.
        /// </summary>
        public virtual PressureThresholdEnUkAlarmMode PressureThresholdEnUkAlarm
        {
            get { lock (_syncObj) return _pressureThresholdEnUkAlarm; }
            set { lock (_syncObj) _pressureThresholdEnUkAlarm = value; }
        }

        #endregion

        #region Other Settings

        private int _broadcastInterval;
        /// <summary>
        /// Gets or sets the broadcast interval.
        /// </summary>
        /// <value>
        /// The broadcast interval.
        /// </value>
        [Setting(DefaultValue = 20)]
        public int BroadcastStateInterval
        {
            get { lock (_syncObj) return _broadcastInterval; }
            set { lock (_syncObj) _broadcastInterval = value; }
        }

        /// <summary>
        /// The remaining time alarm threshold
        /// </summary>
        private int _remainingTimeAlarmThreshold;

        /// <summary>
        /// Get or set the remaining time alarm threshold
        /// </summary>
        [Setting(DefaultValue = 10)]
        public virtual int RemainingTimeAlarmThreshold
        {
            get { lock (_syncObj) return _remainingTimeAlarmThreshold; }
            set { lock (_syncObj) _remainingTimeAlarmThreshold = value; }
        }
        #endregion

        /// <summary>
        /// Does nothing here; TelemetrySettingsExternal overrides it to forward the call to the
        /// registered instance.
        /// </summary>
        public virtual void Invalidate()
        {
            // nothing to do.
        }
    }
}

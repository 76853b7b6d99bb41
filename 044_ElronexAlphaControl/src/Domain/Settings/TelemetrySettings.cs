/*
 * Telemetry options published next to CommonSettings when a settings file changes. The timer
 * direction defaults to Down, and both flags default to false.
 */
using System.Collections.Generic;
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Domain.Settings
{
    public class TelemetrySettings
    {
        /// <summary>
        /// Creating the list here means a new instance starts with an empty list rather than null.
        /// </summary>
        public TelemetrySettings()
        {
            MonitoredAlphabases = new List<string>();
        }

        [Setting(DefaultValue = TelemetryTimerDirection.Down)]
        public TelemetryTimerDirection TimerDirection { get; set; }

        [Setting()]
        public IList<string> MonitoredAlphabases { get; set; }

        [Setting(DefaultValue = false)]
        public bool AllowOnlyPrivateIncidents { get; set; }

        [Setting(DefaultValue = false)]
        public bool CanShowNumericKeypad { get; set; }
    }
}

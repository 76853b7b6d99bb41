/*
 * Carries the common and telemetry settings together in one message.
 */
using Elronex.AlphaControl.Domain.Settings;

namespace Elronex.AlphaControl.Domain.Messages
{
    public class SettingsChangedMessage
    {
        public CommonSettings Common { get; set; }
        public TelemetrySettings Telemetry { get; set; }
    }
}

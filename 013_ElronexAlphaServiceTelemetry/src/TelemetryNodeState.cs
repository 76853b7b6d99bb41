using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry
{
    /// <summary>
    /// Representation of state received from other Telemetry nodes.
    /// </summary>
    public enum TelemetryNodeState
    {
        #region Values
        /// <summary>
        /// Node is connected. No state updates have been missed.
        /// </summary>
        Connected,
        /// <summary>
        /// Node is lost. State Update has been missed. Data is up-to-date.
        /// </summary>
        Lost,
        Disconnected = Lost
        #endregion
    }
}

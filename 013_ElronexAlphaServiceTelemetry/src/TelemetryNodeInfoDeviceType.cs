using Elronex.AlphaService.Telemetry.Messages;
using System;

namespace Elronex.AlphaService.Telemetry
{
    /// <summary>
    /// Node device types; Unknown is the default value zero.
    /// </summary>
    public enum TelemetryNodeInfoDeviceType
    {
        #region Values
        /// <summary>
        /// Unknown Device-Type.
        /// </summary>
        Unknown,
        /// <summary>
        /// Hub50-Compatible device.
        /// </summary>
        Legacy,
        /// <summary>
        /// EBC/Hub60-Compatible device.
        /// </summary>
        Hub,
        /// <summary>
        /// EBC60.
        /// </summary>
        Ecb,
        /// <summary>
        /// Local Monitoring Device
        /// </summary>
        LocalMonitoring,
        /// <summary>
        /// Cloud, no physical device
        /// </summary>
        Cloud,
        /// <summary>
        /// The service add-in and alphaCONTROL run on a local monitoring PC.
        /// </summary>
        Addin = LocalMonitoring,
        A2 = LocalMonitoring
        #endregion
    }
}

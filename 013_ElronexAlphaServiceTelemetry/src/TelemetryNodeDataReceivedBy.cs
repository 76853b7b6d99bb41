using System;

namespace Elronex.AlphaService.Telemetry
{
    /// <summary>
    /// Representation of data determined by received by Cloud or LAN (Backup)
    /// </summary>
    [Flags]
    public enum TelemetryNodeDataReceivedBy
    {
        #region Values
        /// <summary>
        /// Data received by none.
        /// </summary>
        Unknown = 0x00,
        /// <summary>
        /// Data received by LAN-Backup
        /// </summary>
        LocalNetwork = 0x01,
        /// <summary>
        /// Data received by Cloud
        /// </summary>
        CloudConnection = 0x02,
        /// <summary>
        /// Data received by LAN-Backup and Cloud
        /// </summary>
        Both = LocalNetwork | CloudConnection,
        Local = LocalNetwork,
        Cloud = CloudConnection
        #endregion
    }
}

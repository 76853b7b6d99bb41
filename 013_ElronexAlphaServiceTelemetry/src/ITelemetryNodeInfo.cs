/*
 * Describes the device behind a telemetry node: its name, version with suffix, and device type,
 * convertible to and from TelemetryStateNodeInfo.
 */
using Elronex.AlphaService.Telemetry.Messages;
using System;

namespace Elronex.AlphaService.Telemetry
{
    public interface ITelemetryNodeInfo
    {
        string DeviceName { get; set; }
        Version DeviceVersion { get; set; }
        string DeviceVersionSuffix { get; set; }
        TelemetryNodeInfoDeviceType DeviceType { get; set; }

        #region ProtoBuf
        TelemetryStateNodeInfo ToProtoBuf();
        /// <summary>
        /// The isReplay flag is passed through so a replayed message can be treated differently
        /// from a live one.
        /// </summary>
        void FromProtoBuf(TelemetryStateNodeInfo protoBuf, bool isReplay);
        #endregion
    }
}

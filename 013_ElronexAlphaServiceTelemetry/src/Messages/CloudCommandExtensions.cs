/*
 * Converts ICloudCommand wire fields to .NET types and back: the node id is a Guid stored as a
 * byte array, and the timestamp is a long converted by the ToDateTime and ToProtoBuf helpers.
 */
using System;
using Elronex.AlphaService.Telemetry.Messages.Interfaces;
using Elronex.AlphaService.Messages.Helper;

namespace Elronex.AlphaService.Telemetry.Messages
{
    public static class CloudCommandExtensions
    {
        public static Guid GetNodeId(this ICloudCommand cloudCommand)
        {
            // new Guid(byte[]) needs exactly 16 bytes and throws on null, so this fails when
            // node_id was never set.
            return new Guid(cloudCommand.node_id);
        }

        public static void SetNodeId(this ICloudCommand cloudCommand, Guid nodeId)
        {
            // ToByteArray and new Guid(byte[]) use the same byte order, so SetNodeId followed by
            // GetNodeId gives back the same Guid.
            cloudCommand.node_id = nodeId.ToByteArray();
        }

        public static DateTime GetTimeStamp(this ICloudCommand cloudCommand)
        {
            return cloudCommand.timestamp.ToDateTime();
        }

        public static void SetTimeStamp(this ICloudCommand cloudCommand, DateTime timeStamp)
        {
            cloudCommand.timestamp = timeStamp.ToProtoBuf();
        }

    }
}

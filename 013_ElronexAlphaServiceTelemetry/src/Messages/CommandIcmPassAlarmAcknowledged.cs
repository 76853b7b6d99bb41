/*
 * Protobuf command that acknowledges a pass alarm for the item named by a required byte id. Unlike
 * the evacuation and par check commands, it has no AwsMessage attribute and no base class.
 */
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandIcmPassAlarmAcknowledged")]
    public class CommandIcmPassAlarmAcknowledged : ITelemetryMessage, IExtensible
    {
        private byte[] _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] id
        {
            get => _id;
            set => _id = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

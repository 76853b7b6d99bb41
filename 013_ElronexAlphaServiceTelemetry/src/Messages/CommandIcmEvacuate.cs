/*
 * Protobuf command that requests an evacuation for the item named by a required byte id, sent as
 * "command_evacuate_request" with buffering disabled.
 */
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [AwsMessage(MessageType = "command_evacuate_request", CanBeBuffered = false)]
    [ProtoContract(Name = "CommandIcmEvacuate")]
    public class CommandIcmEvacuate : CommandIcmEvacuateBase, ITelemetryMessage, IExtensible
    {
        private byte[] _id;
        private IExtension extensionObject;

        /// <summary>
        /// Marked required; the base ParentNode has no ProtoMember and is not mapped by attribute.
        /// </summary>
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

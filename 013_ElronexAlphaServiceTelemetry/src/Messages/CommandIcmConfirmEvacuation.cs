/*
 * Protobuf command that confirms an evacuation for the item named by a required byte id, sent as
 * "command_evacuate_confirm" with buffering disabled.
 */
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [AwsMessage(MessageType = "command_evacuate_confirm", CanBeBuffered = false)]
    [ProtoContract(Name = "CommandIcmConfirmEvacuation")]
    public class CommandIcmConfirmEvacuation : CommandIcmEvacuateBase, ITelemetryMessage, IExtensible
    {
        private byte[] _id;
        private IExtension extensionObject;

        /// <summary>
        /// The only mapped field; ParentNode from CommandIcmEvacuateBase carries no ProtoMember.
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

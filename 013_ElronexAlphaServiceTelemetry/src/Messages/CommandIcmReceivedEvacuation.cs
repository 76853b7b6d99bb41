/*
 * Protobuf command reporting that an evacuation was received for the item named by a required byte
 * id, sent as "command_evacuate_received" with buffering disabled.
 */
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [AwsMessage(MessageType = "command_evacuate_received", CanBeBuffered = false)]
    [ProtoContract(Name = "CommandIcmReceivedEvacuation")]
    public class CommandIcmReceivedEvacuation : CommandIcmEvacuateBase, ITelemetryMessage, IExtensible
    {
        private byte[] _id;
        private IExtension extensionObject;

        /// <summary>
        /// The only mapped field; the inherited ParentNode has no ProtoMember.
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

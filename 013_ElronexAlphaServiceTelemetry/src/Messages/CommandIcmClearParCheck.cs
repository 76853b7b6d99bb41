/*
 * Protobuf command to clear the par check for the item named by a required byte id, sent as
 * "command_par_check_clear" with buffering disabled.
 */
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [AwsMessage(MessageType = "command_par_check_clear", CanBeBuffered = false)]
    [ProtoContract(Name = "CommandIcmClearParCheck")]
    public class CommandIcmClearParCheck : CommandIcmParCheckBase, IExtensible, ITelemetryMessage
    {
        private byte[] _id;
        private IExtension extensionObject;

        /// <summary>
        /// ParentNode from CommandIcmParCheckBase has no ProtoMember, so only this id is mapped to
        /// the wire by attribute.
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

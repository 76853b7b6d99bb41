/*
 * Protobuf command that confirms a par check for the item named by a required byte id, sent as
 * "command_par_check_confirm" with buffering disabled.
 */
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [AwsMessage(MessageType = "command_par_check_confirm", CanBeBuffered = false)]
    [ProtoContract(Name = "CommandIcmConfirmParCheck")]
    public class CommandIcmConfirmParCheck : CommandIcmParCheckBase, IExtensible, ITelemetryMessage
    {
        private byte[] _id;
        private IExtension extensionObject;

        /// <summary>
        /// Field 1 is the only ProtoMember; the inherited ParentNode is not mapped by attribute.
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

/*
 * Protobuf command reporting that a par check was received for the device with a required long
 * serialnumber, registered as "lunar_par_check_received". Its AwsMessage attribute leaves
 * CanBeBuffered unset, unlike the ICM par check commands.
 */
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [AwsMessage(MessageType = "lunar_par_check_received")]
    [ProtoContract(Name = "CommandLunarReceivedParCheck")]
    public class CommandLunarReceivedParCheck : CommandLunarParCheckBase, ITelemetryMessage, IExtensible
    {
        private long _serialnumber;
        private IExtension extensionObject;

        /// <summary>
        /// Encoded as a plain varint, so negative numbers take ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"serialnumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long serialnumber
        {
            get => _serialnumber;
            set => _serialnumber = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

/*
 * Protobuf command that changes the addable-device state of the item named by id, carrying the new
 * AddableDevice value and a long "when". All three fields are marked required, and the extension
 * object keeps unknown fields across a round trip.
 */
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandIcmChangeAddableDeviceState")]
    public class CommandIcmChangeAddableDeviceState : ITelemetryMessage, IExtensible
    {
        private byte[] _id;
        private AddableDevice _addable_device;
        private long _when;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] id
        {
            get => _id;
            set => _id = value;
        }

        [ProtoMember(2, IsRequired = true, Name = @"addable_device", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public AddableDevice addable_device
        {
            get => _addable_device;
            set => _addable_device = value;
        }

        /// <summary>
        /// Encoded as a plain varint, so a negative value costs ten bytes on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"when", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long when
        {
            get => _when;
            set => _when = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

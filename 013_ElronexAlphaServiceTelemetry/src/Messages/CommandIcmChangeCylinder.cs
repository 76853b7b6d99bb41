/*
 * Protobuf command that pairs a required byte id with an optional virtual-cylinder state; a null
 * cylinder is left off the wire. Id is a Guid view over the id bytes.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandIcmChangeCylinder")]
    public class CommandIcmChangeCylinder : ITelemetryMessage, IExtensible
    {
        private byte[] _id;
        private TelemetryStateVirtualCylinder _cylinder;
        private IExtension extensionObject;

        public Guid Id
        {
            // new Guid needs exactly 16 bytes and throws on null or any other length. The setter
            // writes the 16-byte ToByteArray layout, so values round-trip.
            get => new Guid(id);
            set => id = value.ToByteArray();
        }


        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] id
        {
            get => _id;
            set => _id = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"cylinder", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public TelemetryStateVirtualCylinder cylinder
        {
            get => _cylinder;
            set => _cylinder = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

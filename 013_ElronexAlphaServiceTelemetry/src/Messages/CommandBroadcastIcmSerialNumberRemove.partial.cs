/*
 * Protobuf contract for a routed, forwarded message of type icm_serialnumber_remove. It carries a
 * required serial number as raw bytes plus an optional node id, node name and timestamp, which
 * satisfy ICloudCommand, and it keeps unknown fields through IExtensible.
 */
using System;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    using System.ComponentModel;
    using Elronex.AlphaService.Messages;

    [AwsMessage(MessageHandling = AwsMessageHandling.Routed, MessageType = "icm_serialnumber_remove", IsForwarded = true)]
    [global::ProtoBuf.ProtoContract(Name = @"CommandBroadcastIcmSerialNumberRemove")]
    public class CommandBroadcastIcmSerialNumberRemove : ITelemetryMessage, Interfaces.ICloudCommand, global::ProtoBuf.IExtensible
    {
        private byte[] _serialNumber;
        // for legacy reasons only the low-order 24 bits of _serialNumber should be used
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"serialNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] serialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        // only the low-order 24 bits of _serialNumber are used, the rest is set to zero
        public uint SerialNumber
        {
            // BitConverter reads the first four bytes in machine byte order, so an array shorter
            // than four bytes or null throws. For example, 0x12345678 masks to 0x00345678.
            get { return BitConverter.ToUInt32(_serialNumber, 0) & 0x00ffffff; }
            // The value is masked before storing, so the four stored bytes never hold a top byte
            // other than zero. For example, 0xFF000001 is stored as 0x00000001.
            set { _serialNumber = BitConverter.GetBytes(value & 0x00ffffff); }
        }

        private byte[] _node_id = null;

        /// <summary>
        /// Field numbers 1 to 4 identify the fields on the wire, so changing them breaks
        /// compatibility with messages already encoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"node_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public byte[] node_id
        {
            get { return _node_id; }
            set { _node_id = value; }
        }

        private string _node_name = "";
        /// <summary>
        /// When a value equals its DefaultValue, protobuf-net can omit the field when writing, and
        /// it restores the default when the field is absent on reading.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"node_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string node_name
        {
            get { return _node_name; }
            set { _node_name = value; }
        }

        private long _timestamp = default(long);
        /// <summary>
        /// ZigZag encoding keeps small negative longs short on the wire, unlike plain varint
        /// encoding, which spends ten bytes on any negative value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(long))]
        public long timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        /// <summary>
        /// Holds fields read from the wire that this class does not declare, so they can be written
        /// back out again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }


}

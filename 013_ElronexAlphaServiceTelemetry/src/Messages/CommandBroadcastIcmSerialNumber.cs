/*
 * Protobuf message that broadcasts a device serial number stored as raw bytes, optionally with a
 * node id, node name, timestamp and counter. The AwsMessage attribute registers it as
 * "icm_serialnumber_add", handled on local controller messages and marked as forwarded.
 * SerialNumber is a uint view over the serialNumber bytes that keeps only the low 24 bits, both
 * when it reads them and when it writes them.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Telemetry.Messages.Interfaces;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [AwsMessage(MessageType = "icm_serialnumber_add", MessageHandling = AwsMessageHandling.OnLocalControllerMessages, IsForwarded = true)]
    [ProtoContract(Name = "CommandBroadcastIcmSerialNumber")]
    public class CommandBroadcastIcmSerialNumber : ITelemetryMessage, ICloudCommand, IExtensible
    {
        private byte[] _serialNumber;
        private byte[] _node_id;
        private long _timestamp;
        private int _counter;
        private IExtension extensionObject;

        public uint SerialNumber
        {
            // Reads the first four bytes in machine byte order and drops the top byte. On a
            // little-endian host, {0x01,0x02,0x03,0x04} gives 0x04030201, which the mask turns
            // into 0x030201. Throws when the array is null or shorter than four bytes.
            get => BitConverter.ToUInt32(_serialNumber, 0) & 0xFFFFFF;
            // Always stores four bytes with a zero top byte, so setting 0x12345678 keeps 0x345678.
            set => _serialNumber = BitConverter.GetBytes(value & 0xFFFFFF);
        }

        private string _node_name = "";

        [ProtoMember(1, IsRequired = true, Name = @"serialNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] serialNumber
        {
            get => _serialNumber;
            set => _serialNumber = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"node_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] node_id
        {
            get => _node_id;
            set => _node_id = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"node_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string node_name
        {
            get => _node_name;
            set => _node_name = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long timestamp
        {
            get => _timestamp;
            set => _timestamp = value;
        }

        [ProtoMember(5, IsRequired = false, Name = @"counter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(int))]
        public int counter
        {
            get => _counter;
            set => _counter = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

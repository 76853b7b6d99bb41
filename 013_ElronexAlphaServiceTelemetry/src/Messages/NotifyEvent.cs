/*
 * Protobuf notification carrying a required guid, a notify type, a serial number, a timestamp, two
 * sequence numbers, an opaque byte value and a firefighter name. Its attributes register it as AWS
 * message type "notify" with buffering disabled and mark it with NetworkIgnoreMessage in the
 * default direction. Unlike the command classes in this namespace, it does not implement
 * ITelemetryMessage. Guid and Timestamp are typed views that convert to and from the guid bytes
 * and the long time_stamp.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Helper;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [AwsMessage(MessageType = "notify", CanBeBuffered = false)]
    [NetworkIgnoreMessage(NetworkIgnoreDirection.Default)]
    [ProtoContract(Name = "NotifyEvent")]
    public class NotifyEvent : IExtensible
    {
        private byte[] _guid;
        private NotifyMessageType _notify_type;
        private int _serial_number;
        private long _time_stamp;
        private int _sequential_number_notify;
        private int _sequential_number_telemetry_state;
        private byte[] _value;
        private IExtension extensionObject;
        /// <summary>
        /// Starts as an empty string to match its DefaultValue, so an unset name is left off the
        /// wire.
        /// </summary>
        private string _firefighter_name = "";

        public NotifyEvent()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] guid
        {
            get => _guid;
            set => _guid = value;
        }
        
        /// <summary>
        /// NOTIFY_DEVICE_NEW is the default. That type is not written, and an event whose field is
        /// absent reads back as NOTIFY_DEVICE_NEW.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"notify_type", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(NotifyMessageType.NOTIFY_DEVICE_NEW)]
        public NotifyMessageType notify_type
        {
            get => _notify_type;
            set => _notify_type = value;
        }
        
        /// <summary>
        /// FixedSize spends four bytes on the serial number whenever it is written, even for small
        /// values.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"serial_number", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(int))]
        public int serial_number
        {
            get => _serial_number;
            set => _serial_number = value;
        }
        
        [ProtoMember(4, IsRequired = false, Name = @"time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long time_stamp
        {
            get => _time_stamp;
            set => _time_stamp = value;
        }
        
        /// <summary>
        /// Both sequence numbers are fixed four-byte ints; zero equals the default and is omitted.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"sequential_number_notify", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(int))]
        public int sequential_number_notify
        {
            get => _sequential_number_notify;
            set => _sequential_number_notify = value;
        }
        
        [ProtoMember(6, IsRequired = false, Name = @"sequential_number_telemetry_state", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(int))]
        public int sequential_number_telemetry_state
        {
            get => _sequential_number_telemetry_state;
            set => _sequential_number_telemetry_state = value;
        }
        
        /// <summary>
        /// Raw bytes that this class passes through without interpreting; null is the default and
        /// is not written.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] value
        {
            get => _value;
            set => _value = value;
        }
        
        [ProtoMember(8, IsRequired = false, Name = @"firefighter_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string firefighter_name
        {
            get => _firefighter_name;
            set => _firefighter_name = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        public Guid Guid
        {
            // Throws when guid is null or not exactly 16 bytes.
            get => new Guid(guid);
            set => guid = value.ToByteArray();
        }
        
        public DateTime Timestamp
        {
            get => time_stamp.ToDateTime();
            set => time_stamp = value.ToProtoBuf();
        }
    }
}

/*
 * Protobuf-net contracts for asking which base stations are available and answering with one entry
 * per device. The request has no fields, so it encodes to zero bytes. The response holds a
 * repeated list of nested BaseStationDevice records, and their tag numbers, not member order, fix
 * the wire layout. Each class keeps an extension object, so fields it does not declare are kept
 * when a message is read and then written again. The Serializer in this assembly picks these
 * classes up through their IExtensible interface and registers them by full type name.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Elronex.AlphaService.Messages
{

    [global::ProtoBuf.ProtoContract(Name=@"AvailableBaseStationsRequest")]
    public partial class AvailableBaseStationsRequest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Store for fields this contract does not declare; GetExtensionObject below allocates it
        /// lazily, when protobuf-net calls with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name=@"AvailableBaseStationsResponse")]
    public partial class AvailableBaseStationsResponse : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list is created once and exposed without a setter, so protobuf-net appends decoded
        /// devices to this instance and callers fill it with Add rather than replacing it. An empty
        /// list writes nothing for tag 1.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AvailableBaseStationsResponse.BaseStationDevice> _devices = new global::System.Collections.Generic.List<AvailableBaseStationsResponse.BaseStationDevice>();
        [global::ProtoBuf.ProtoMember(1, Name=@"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AvailableBaseStationsResponse.BaseStationDevice> devices
        {
            get { return _devices; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

            [global::ProtoBuf.ProtoContract(Name=@"BaseStationDevice")]
        public partial class BaseStationDevice : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Tag 1 is the one required field of a device; unlike the others it has no
            /// DefaultValue, and it stays null until set.
            /// </summary>
            private byte[] _guid;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public byte[] guid
            {
                get { return _guid; }
                set { _guid = value; }
            }
            /// <summary>
            /// Defaults to virtual_device because BaseStationType has no zero member. protobuf-net
            /// skips writing the field while it equals the DefaultValue, and a reader that finds no
            /// tag 2 sees virtual_device.
            /// </summary>
            private AvailableBaseStationsResponse.BaseStationType _device_type = AvailableBaseStationsResponse.BaseStationType.virtual_device;
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"device_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(AvailableBaseStationsResponse.BaseStationType.virtual_device)]
            public AvailableBaseStationsResponse.BaseStationType device_type
            {
                get { return _device_type; }
                set { _device_type = value; }
            }
            /// <summary>
            /// The three strings start as empty strings, not null, and empty matches their
            /// DefaultValue, so they are left off the wire until given text.
            /// </summary>
            private string _name = "";
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string name
            {
                get { return _name; }
                set { _name = value; }
            }
            private string _serial_number = "";
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"serial_number", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string serial_number
            {
                get { return _serial_number; }
                set { _serial_number = value; }
            }
            private string _usb_serial_number = "";
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"usb_serial_number", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string usb_serial_number
            {
                get { return _usb_serial_number; }
                set { _usb_serial_number = value; }
            }
            /// <summary>
            /// The firmware version is split across tags 6 and 7 as plain varints (TwosComplement);
            /// a value of 0 matches the default and is not written.
            /// </summary>
            private int _firmware_version_major = default(int);
            [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"firmware_version_major", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int firmware_version_major
            {
                get { return _firmware_version_major; }
                set { _firmware_version_major = value; }
            }
            private int _firmware_version_minor = default(int);
            [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"firmware_version_minor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int firmware_version_minor
            {
                get { return _firmware_version_minor; }
                set { _firmware_version_minor = value; }
            }
            /// <summary>
            /// Both false here and 0 for power are defaults, so a device reporting no power loss
            /// and zero power adds no bytes for tags 8 and 9.
            /// </summary>
            private bool _is_power_lost = default(bool);
            [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"is_power_lost", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(default(bool))]
            public bool is_power_lost
            {
                get { return _is_power_lost; }
                set { _is_power_lost = value; }
            }
            private int _power = default(int);
            [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int power
            {
                get { return _power; }
                set { _power = value; }
            }
            /// <summary>
            /// type_id is a separate integer at tag 10, independent of device_type at tag 2.
            /// </summary>
            private int _type_id = default(int);
            [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"type_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int type_id
            {
                get { return _type_id; }
                set { _type_id = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

            /// <summary>
            /// Wire values 1 and 2 are pinned by ProtoEnum; renumbering them changes what existing
            /// peers decode.
            /// </summary>
            [global::ProtoBuf.ProtoContract(Name=@"BaseStationType")]
        public enum BaseStationType
        {

            [global::ProtoBuf.ProtoEnum(Name=@"virtual_device", Value=1)]
            virtual_device = 1,

            [global::ProtoBuf.ProtoEnum(Name=@"alpha_base", Value=2)]
            alpha_base = 2
        }

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

/*
 * Carries a serial id string and a firmware major and minor number as protobuf fields 1 to 3, and
 * builds a System.Version from the two numbers for callers. Fields at their default values are
 * left off the wire, so an absent field reads back as an empty string or 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"AlphaBaseBaseInformation")]
    public class AlphaBaseBaseInformation : IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private Version _firmware;
        public Version Firmware
        {
            // Built on the first read and then cached, so setting firmware_major or firmware_minor
            // later does not change it. For example, major 3 and minor 12 give 3.12. It is not
            // serialized, and Version throws if either number is negative.
            get { return _firmware ?? (_firmware = new Version(firmware_major, firmware_minor)); }
        }
        /// <summary>
        /// Starts as an empty string rather than null, so a message without field 1 still yields a
        /// non-null value.
        /// </summary>
        private string _serial_id = "";
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"serial_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string serial_id
        {
            get { return _serial_id; }
            set { _serial_id = value; }
        }

        private int _firmware_major;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"firmware_major", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firmware_major
        {
            get { return _firmware_major; }
            set { _firmware_major = value; }
        }

        private int _firmware_minor;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"firmware_minor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firmware_minor
        {
            get { return _firmware_minor; }
            set { _firmware_minor = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

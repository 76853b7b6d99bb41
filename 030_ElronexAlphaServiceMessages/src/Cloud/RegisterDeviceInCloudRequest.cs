/*
 * Protobuf-net contract for a request carrying an email, a password and a device name as optional
 * strings in fields 1 to 3; unrecognised fields are kept in the extension object.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Messages.Cloud
{
    [ProtoContract(Name = "RegisterDeviceInCloudRequest")]
    public class RegisterDeviceInCloudRequest : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Each field starts as an empty string, matching its DefaultValue, so a message without
        /// that field reads back as empty rather than null.
        /// </summary>
        private string _email = "";
        private string _password = "";
        private string _deviceName = "";
        
        [ProtoMember(1, IsRequired = false, Name = @"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"deviceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string deviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }
        
        /// <summary>
        /// Explicit IExtensible member used by protobuf-net; the extension holder is created only
        /// when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

/*
 * Protobuf-net contract answering a connect request. It echoes the device guid bytes, reports a
 * required ConnectToDeviceState and may add a details string. Fields the contract does not declare
 * are held in the extension object.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Messages
{
    [ProtoContract(Name = "ConnectToG1CanBusDeviceResponse")]
    public class ConnectToG1CanBusDeviceResponse : IExtensible
    {
        private byte[] _guid;
        [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
        public byte[] guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ConnectToDeviceState _state;
        /// <summary>
        /// TwosComplement writes the enum's numeric value as a plain varint, not a zigzag-encoded
        /// one.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "state", DataFormat = DataFormat.TwosComplement)]
        public ConnectToDeviceState state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Starts as an empty string rather than null, matching its DefaultValue, so a response
        /// sent without details reads back as empty.
        /// </summary>
        private string _details = "";
        [ProtoMember(3, IsRequired = false, Name = "details", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string details
        {
            get { return _details; }
            set { _details = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

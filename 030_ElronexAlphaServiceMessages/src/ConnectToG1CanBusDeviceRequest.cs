/*
 * Protobuf-net contract asking to connect to one G1 CAN bus device, which it names by its raw guid
 * bytes in required field 1. Fields the contract does not declare are kept in the extension
 * object.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Messages
{
    [ProtoContract(Name = "ConnectToG1CanBusDeviceRequest")]
    public class ConnectToG1CanBusDeviceRequest : IExtensible
    {
        private byte[] _guid;
        [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
        public byte[] guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

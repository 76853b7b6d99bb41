using ProtoBuf;

namespace Elronex.AlphaService.Messages.Cloud
{
    /// <summary>
    /// Field numbering starts at 2 here; field 1 is not declared, so a peer sending field 1 has it
    /// kept only in the extension object.
    /// </summary>
    [ProtoContract(Name = "RegisterNodeInCloudRequest")]
    public class RegisterNodeInCloudRequest : IExtensible
    {
        private IExtension extensionObject;
        private string _code = "";
        
        [ProtoMember(2, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }
        
        /// <summary>
        /// Lets protobuf-net keep fields this contract does not declare, so they survive a read and
        /// write round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

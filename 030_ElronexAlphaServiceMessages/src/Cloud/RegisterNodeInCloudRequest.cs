/*
 * Protobuf-net contract for registering a node: two optional strings, with unrecognised fields
 * kept in the extension object.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Messages.Cloud
{
    /// <summary>
    /// The node's name (field 1) and the registration code (field 2).
    /// </summary>
    [ProtoContract(Name = "RegisterNodeInCloudRequest")]
    public class RegisterNodeInCloudRequest : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Declaration order differs from tag order; the wire layout follows the ProtoMember
        /// numbers, so reordering these fields changes nothing on the wire, while changing a number
        /// does. Both start empty, so a missing field reads as empty.
        /// </summary>
        private string _code = "";
        private string _name = "";

        [ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        [ProtoMember(2, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

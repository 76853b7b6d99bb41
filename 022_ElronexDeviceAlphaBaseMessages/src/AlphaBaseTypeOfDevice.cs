/*
 * Carries one integer type_id as protobuf field 1, plus extension storage for unrecognised fields.
 */
using System.ComponentModel;
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"AlphaBaseTypeOfDevice")]
    public class AlphaBaseTypeOfDevice : IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private int _type_id;
        /// <summary>
        /// Optional field. A value of 0 is not written, and a message without field 1 reads back 0.
        /// Negative ids take ten bytes as varints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type_id
        {
            get { return _type_id; }
            set { _type_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Carries one boolean flag as protobuf field 1, and its default is true rather than false.
 */
using System.ComponentModel;
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"AlphaBaseRadiomoduleNotPowered")]
    public class AlphaBaseRadiomoduleNotPowered : IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The initializer and DefaultValue both say true, so true is never written and a message
        /// lacking field 1 reads as true. Only false travels on the wire.
        /// </summary>
        private bool _power_lost = true;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"power_lost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(true)]
        public bool power_lost
        {
            get { return _power_lost; }
            set { _power_lost = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

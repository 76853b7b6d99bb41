/*
 * Carries one unsigned icm serial number as protobuf field 1, together with the extension support
 * used by every message here.
 */
using System.ComponentModel;
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"AlphaBaseBroadcastIcmSerialNumber")]
    public class AlphaBaseBroadcastIcmSerialNumber : IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private uint _icm_serial_number;
        /// <summary>
        /// Written as a plain varint. A value of 0 equals the default and is left off the wire, so
        /// 0 and an absent field read back the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"icm_serial_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint icm_serial_number
        {
            get { return _icm_serial_number; }
            set { _icm_serial_number = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

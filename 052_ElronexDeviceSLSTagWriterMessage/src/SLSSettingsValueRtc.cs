/*
 * Protobuf-net message carrying one signed 64-bit time in field 1. ZigZag encoding maps -1 to 1
 * and 1 to 2, which keeps small negative values short on the wire; 0 is the declared default and
 * reads back the same whether it was sent or absent.
 */
namespace Elronex.Device.SLS.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name = "SLSSettingsValueRtc")]
    public class SLSSettingsValueRtc : global::ProtoBuf.IExtensible
    {
        public SLSSettingsValueRtc() { }

        private long _time;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long time
        {
            get { return _time; }
            set { _time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

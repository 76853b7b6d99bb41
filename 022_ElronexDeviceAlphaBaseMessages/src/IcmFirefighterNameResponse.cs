/*
 * Carries the vcn, vcn_source and is_relayed header as fields 1 to 3, plus a firefighter_name
 * string as field 4. Every optional field at its default is left off the wire and reads back as
 * that default.
 */
using System.ComponentModel;
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"IcmFirefighterNameResponse")]
    public class IcmFirefighterNameResponse : IAlphaBasePayloadMessage, IAlphaBaseMessageWithVcn, IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private int _vcn;
        /// <summary>
        /// Required, so it is written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"vcn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vcn
        {
            get { return _vcn; }
            set { _vcn = value; }
        }

        private int _vcn_source;
        /// <summary>
        /// A value of 0 is omitted, and a message without field 2 reads 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"vcn_source", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vcn_source
        {
            get { return _vcn_source; }
            set { _vcn_source = value; }
        }

        private bool _is_relayed;
        /// <summary>
        /// Only true is serialized, and false is assumed when field 3 is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"is_relayed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_relayed
        {
            get { return _is_relayed; }
            set { _is_relayed = value; }
        }

        private string _firefighter_name = "";
        /// <summary>
        /// Starts as an empty string, so a message without field 4 yields an empty name rather than
        /// null. An empty name equals the DefaultValue and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"firefighter_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string firefighter_name
        {
            get { return _firefighter_name; }
            set { _firefighter_name = value; }
        }
        /// <summary>
        /// Holds unrecognised fields from reading, created only when needed, so they are preserved
        /// when the message is written again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

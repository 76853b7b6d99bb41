/*
 * Defines the protobuf-net message for a home-reset request. It carries only three header fields:
 * vcn, vcn_source and is_relayed. Each is a property over a private field, bound to a fixed field
 * number.
 */
using ProtoBuf;
using System.ComponentModel;
#pragma warning disable CS1591

namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Sends AlphaMitter to basestation (ie: the home) only works on LTE0 model. If the request is successful, the IcmStatus will be changed with a selected basestation value.
    /// </summary>
    [ProtoContract(Name = @"IcmResetHome")]
    public class IcmResetHome : IAlphaBasePayloadMessage, IAlphaBaseMessageWithVcn, IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private int _vcn;
        private int _vcn_source;
        private bool _is_relayed;

        /// <summary>
        /// Field 1 is required, so it is written even when vcn is 0. TwosComplement encodes it as a
        /// plain varint, so a negative vcn takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"vcn", DataFormat = DataFormat.TwosComplement)]
        public int vcn
        {
            get => _vcn;
            set => _vcn = value;
        }
        /// <summary>
        /// Optional with default 0, so a 0 is left out on write and an absent field reads back as
        /// 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"vcn_source", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vcn_source
        {
            get => _vcn_source;
            set => _vcn_source = value;
        }
        [ProtoMember(3, IsRequired = false, Name = @"is_relayed", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_relayed
        {
            get => _is_relayed;
            set => _is_relayed = value;
        }
        /// <summary>
        /// Holds fields this class does not declare so they round-trip.
        /// Extensible.GetExtensionObject creates it only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

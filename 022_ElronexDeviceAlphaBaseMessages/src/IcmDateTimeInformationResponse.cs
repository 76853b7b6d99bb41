/*
 * Carries the vcn, vcn_source and is_relayed header as fields 1 to 3, plus a minute count and a
 * block_icm flag as fields 4 and 5. The DateTime property converts between that count and a
 * calendar time counted from baseTime, so only whole minutes travel on the wire.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"IcmDateTimeInformationResponse")]
    public class IcmDateTimeInformationResponse : IAlphaBasePayloadMessage, IAlphaBaseMessageWithVcn, IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Epoch for the minute count. Its Kind is Unspecified, and the setter's comparison and
        /// subtraction ignore Kind on the incoming value.
        /// </summary>
        static DateTime baseTime = new DateTime(2000, 1, 1);

        private int _vcn;
        /// <summary>
        /// Required, so it is always written, including 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"vcn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vcn
        {
            get { return _vcn; }
            set { _vcn = value; }
        }

        private int _vcn_source;
        /// <summary>
        /// A vcn_source of 0 is omitted and reads back as 0.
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
        /// Only true is written.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"is_relayed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_relayed
        {
            get { return _is_relayed; }
            set { _is_relayed = value; }
        }

        private int _minutes;
        /// <summary>
        /// A value of 0 is left off the wire and reads back as the epoch itself. Negative counts
        /// received here would give times before baseTime.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"minutes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int minutes
        {
            get { return _minutes; }
            set { _minutes = value; }
        }
        public DateTime DateTime
        {
            // Adds the stored minutes to the epoch. For example, 90 gives the epoch plus one hour
            // thirty.
            get { return baseTime.AddMinutes(minutes); }
            // Times at or before the epoch clamp to 0, and later times are truncated to whole
            // minutes. For example, the epoch plus 1 h 30 min 45 s stores 90, so a round trip
            // drops the seconds. Not serialized itself.
            set { minutes = value <= baseTime ? 0 : (int)((value - baseTime).TotalMinutes); }
        }

        private bool _block_icm;
        /// <summary>
        /// Optional flag. False is not written, and an absent field reads as false.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"block_icm", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool block_icm
        {
            get { return _block_icm; }
            set { _block_icm = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

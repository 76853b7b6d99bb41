/*
 * Carries the result of a tag search as a protobuf-net contract: a required success flag, a
 * numeric tag type, the ID length in bits and the ID bytes. Unlike the sibling messages, Equals
 * compares the fields directly and the ID by content, while GetHashCode joins the fields as text.
 * TagTypeName turns the numeric type into a display name through the TAG_TYPE enum, and Copy moves
 * all four fields from another reply.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Elronex.Library.Extensions;
using Elronex.Library.Extensions.Enum;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"TWN4SearchTagResponse")]
    public class TWN4SearchTagResponse : ITWN4Message, IExtensible
    {
    #region Equality operators
        /// <summary>
        /// Compares the scalars first, then the ID. The same array or two nulls count as equal and
        /// a single null does not; otherwise SequenceEqual checks the length and each byte in
        /// order.
        /// </summary>
        public bool Equals(TWN4SearchTagResponse other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            return result == other.result && tag_type == other.tag_type && id_bit_count == other.id_bit_count
                && (id == other.id || (id != null && other.id != null && id.SequenceEqual(other.id)));
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            // Only the exact runtime type passes, so a derived instance never equals a base one.
            if (obj.GetType() != typeof(TWN4SearchTagResponse)) { return false; }
            return Equals((TWN4SearchTagResponse)obj);
        }

        /// <summary>
        /// Assigns the id array by reference, so both replies share one array afterwards and a
        /// change to its bytes shows in both. A null source throws NullReferenceException.
        /// </summary>
        public void Copy(TWN4SearchTagResponse source)
        {
            this.result = source.result;
            this.id = source.id;
            this.id_bit_count = source.id_bit_count;
            this.tag_type = source.tag_type;
        }

        /// <summary>
        /// Equal replies build equal text and so equal hashes, since each part reads a field that
        /// Equals also compares.
        /// </summary>
        public override int GetHashCode()
        {
            // The parts are joined with no separator. For example, tag_type 1 with id_bit_count 23
            // and tag_type 12 with id_bit_count 3 both yield "123" before the ID, so such replies
            // share a hash code.
            var concat = result.ToString() + tag_type.ToString() + id_bit_count.ToString() + id.ToHex();
            return concat.GetHashCode();
        }

        /// <summary>
        /// Uses object.Equals, so two null references are equal and a null against an instance is
        /// not.
        /// </summary>
        public static bool operator ==(TWN4SearchTagResponse left, TWN4SearchTagResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TWN4SearchTagResponse left, TWN4SearchTagResponse right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public interface

        /// <summary>
        /// Any tag_type value without a case gives null, including TAG_TYPE members not listed
        /// here, so callers must handle null.
        /// </summary>
        public string TagTypeName {
            get
            {
                // Each case compares the int against an enum member cast to int, so tag_type must
                // hold that member's numeric value.
                switch (tag_type)
                {
                    // LF
                    case (int)TAG_TYPE.TAG_TYPE_EM410X:
                        return "EM4x02/CASI-RUSCO";
                    case (int)TAG_TYPE.TAG_TYPE_HITAGS256:
                        return "HITAG 1/HITAG S";
                    case (int)TAG_TYPE.TAG_TYPE_HITAGS2048:
                        return "HITAG 2";
                    case (int)TAG_TYPE.TAG_TYPE_EM4X50:
                        return "EM4x50";
                    case (int)TAG_TYPE.TAG_TYPE_T55x7:
                        return "T55x7";
                    case (int)TAG_TYPE.TAG_TYPE_ISOFDX:
                        return "ISO FDX-B";
                    case (int)TAG_TYPE.TAG_TYPE_EM4026:
                        return "EM4026";
                    case (int)TAG_TYPE.TAG_TYPE_HITAGU:
                        return "HITAGU";
                    case (int)TAG_TYPE.TAG_TYPE_EM4305:
                        return "EM4305";
                    case (int)TAG_TYPE.TAG_TYPE_HID_PROX:
                        return "HID Prox";
                    case (int)TAG_TYPE.TAG_TYPE_ISOHDX:
                        return "ISO HDX/TIRIS";
                    case (int)TAG_TYPE.TAG_TYPE_COTAG:
                        return "Cotag";
                    case (int)TAG_TYPE.TAG_TYPE_IOPROX:
                        return "ioProx";
                    case (int)TAG_TYPE.TAG_TYPE_INDALA:
                        return "Indala";
                    case (int)TAG_TYPE.TAG_TYPE_NEXWATCH:
                        return "NexWatch";
                    case (int)TAG_TYPE.TAG_TYPE_AWID:
                        return "AWID";
                    case (int)TAG_TYPE.TAG_TYPE_GPROX:
                        return "G-Prox";
                    case (int)TAG_TYPE.TAG_TYPE_PYRAMID:
                        return "Pyramid";
                    case (int)TAG_TYPE.TAG_TYPE_KERI:
                        return "Keri";
                    case (int)TAG_TYPE.TAG_TYPE_DEISTER:
                        return "DEISTER";
                    case (int)TAG_TYPE.TAG_TYPE_CARDAX:
                        return "CARDAX";
                    case (int)TAG_TYPE.TAG_TYPE_NEDAP:
                        return "NEDAP";

                    // HF
                    case (int)TAG_TYPE.TAG_TYPE_ISO14443A:
                        return "ISO14443A/MIFARE";
                    case (int)TAG_TYPE.TAG_TYPE_ISO14443B:
                        return "ISO14443B";
                    case (int)TAG_TYPE.TAG_TYPE_ISO15693:
                        return "ISO15693";
                    case (int)TAG_TYPE.TAG_TYPE_LEGIC:
                        return "LEGIC";
                    case (int)TAG_TYPE.TAG_TYPE_ICLASS:
                        return "HID iCLASS";
                    case (int)TAG_TYPE.TAG_TYPE_FELICA:
                        return "FeliCa";
                    case (int)TAG_TYPE.TAG_TYPE_SRX:
                        return "SRX";
                    case (int)TAG_TYPE.TAG_TYPE_NFC:
                        return "NFC Peer-to-Peer";
                    case (int)TAG_TYPE.TAG_TYPE_BLE:
                        return "Bluetooth Low Energy";
                    default:
                        return null;
                }
            }
        }


        private bool _result;
        /// <summary>
        /// IsRequired makes protobuf-net write result even when it is false.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// tag_type and id_bit_count default to 0 and are omitted while 0.
        /// </summary>
        private int _tag_type = default;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"tag_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tag_type
        {
            get { return _tag_type; }
            set { _tag_type = value; }
        }

        private int _id_bit_count = default;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"id_bit_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id_bit_count
        {
            get { return _id_bit_count; }
            set { _id_bit_count = value; }
        }

        /// <summary>
        /// Defaults to null. Equals treats a null id differently from an empty array, since
        /// SequenceEqual runs only when both sides are non-null.
        /// </summary>
        private byte[] _id;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] id
        {
            get { return _id; }
            set { _id = value; }
        }
    /// <summary>
    /// Keeps unknown protobuf fields from a decoded reply.
    /// </summary>
    private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        #endregion
    }
}

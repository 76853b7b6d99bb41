/*
 * Models a system-information reply as a protobuf-net contract: a required result flag, four flags
 * saying which optional parts were reported, a UID byte array, and five integer fields. Equality
 * and hashing both go through GetHashCode, which joins the flags, the UID as hex and the integers
 * into one string, and Equals then compares the two hash codes. The operators defer to
 * object.Equals. Unknown protobuf fields are kept in an extension object.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Elronex.Library.Extensions;
using Elronex.Library.Extensions.Enum;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693GetSystemInformationResponse")]
    public class ISO15693GetSystemInformationResponse : ITWN4Message, IExtensible
    {
        #region Equality operators
        /// <summary>
        /// Decides equality by comparing hash codes, so the result follows exactly the fields
        /// GetHashCode reads, and result is not among them.
        /// </summary>
        public bool Equals(ISO15693GetSystemInformationResponse other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            return Equals(other.GetHashCode(), GetHashCode());
        }

        /// <summary>
        /// Only an object of exactly this runtime type passes, so a derived instance never equals a
        /// base one.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != typeof(ISO15693GetSystemInformationResponse)) { return false; }
            return Equals((ISO15693GetSystemInformationResponse)obj);
        }

        /// <summary>
        /// Assigns result from source; a null source throws NullReferenceException when its field
        /// is read.
        /// </summary>
        public void Copy(ISO15693GetSystemInformationResponse source)
        {
            this.result = source.result;
        }

        /// <summary>
        /// Bools append as True or False and ints in decimal, with no separator. For example, dsfid
        /// 1 with afi 23 gives the same text as dsfid 12 with afi 3.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new StringBuilder();
            hash.Append(dsfid_present);
            hash.Append(afi_present);
            hash.Append(vicc_memory_size_present);
            hash.Append(ic_reference_present);
            hash.Append(uid.ToHex());
            hash.Append(dsfid);
            hash.Append(afi);
            hash.Append(block_size);
            hash.Append(number_of_blocks);
            hash.Append(ic_reference);
            return hash.ToString().GetHashCode();
        }

        /// <summary>
        /// object.Equals returns true for two nulls and false when only one side is null, and
        /// otherwise calls the overridden Equals.
        /// </summary>
        public static bool operator ==(ISO15693GetSystemInformationResponse left, ISO15693GetSystemInformationResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ISO15693GetSystemInformationResponse left, ISO15693GetSystemInformationResponse right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public interface

        private bool _result;
        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it is false.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// The presence flags in fields 2 to 5 default to false and are left out of the encoded
        /// message while false.
        /// </summary>
        private bool _dsfid_present = default;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"dsfid_present", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool dsfid_present
        {
            get { return _dsfid_present; }
            set { _dsfid_present = value; }
        }
        private bool _afi_present = default;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"afi_present", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool afi_present
        {
            get { return _afi_present; }
            set { _afi_present = value; }
        }
        private bool _vicc_memory_size_present = default;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"vicc_memory_size_present", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool vicc_memory_size_present
        {
            get { return _vicc_memory_size_present; }
            set { _vicc_memory_size_present = value; }
        }
        private bool _ic_reference_present = default;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"ic_reference_present", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool ic_reference_present
        {
            get { return _ic_reference_present; }
            set { _ic_reference_present = value; }
        }
        /// <summary>
        /// Defaults to null, and a null array is not written.
        /// </summary>
        private byte[] _uid = default;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// The integer fields 7 to 11 use TwosComplement, a plain varint, so a negative value takes
        /// ten bytes. Zero matches DefaultValue and is not written.
        /// </summary>
        private int _dsfid = default;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"dsfid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dsfid
        {
            get { return _dsfid; }
            set { _dsfid = value; }
        }

        private int _afi = default;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"afi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int afi
        {
            get { return _afi; }
            set { _afi = value; }
        }

        private int _block_size = default;

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"block_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int block_size
        {
            get { return _block_size; }
            set { _block_size = value; }
        }

        private int _number_of_blocks = default;

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"number_of_blocks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int number_of_blocks
        {
            get { return _number_of_blocks; }
            set { _number_of_blocks = value; }
        }

        private int _ic_reference = default;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"ic_reference", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ic_reference
        {
            get { return _ic_reference; }
            set { _ic_reference = value; }
        }

        /// <summary>
        /// Holds fields the contract does not define, so protobuf-net can keep them across a read
        /// and a later write. It is created only when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        #endregion
    }
}

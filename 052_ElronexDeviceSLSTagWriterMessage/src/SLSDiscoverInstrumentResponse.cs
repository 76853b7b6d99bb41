/*
 * Reply to an instrument discovery, with an optional success flag, an optional search-tag result
 * and optional instrument info as protobuf fields 1 to 3. Equality is hash-based. GetHashCode
 * builds text only from the search-tag result's id, id bit count and tag type, and Equals compares
 * those hashes.
 */
using Elronex.Library.Extensions;
using System.ComponentModel;
using System.Text;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"SLSDiscoverInstrumentResponse")]
    public class SLSDiscoverInstrumentResponse : ISLSMessage, ITWN4Message, IExtensible
    {
        #region ISLSMessage Members
        #endregion
        #region Public Methods
        public bool Equals(SLSDiscoverInstrumentResponse other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // result and sls_info never enter the hash, so replies that differ only there compare
            // equal. Two replies with no search-tag result both hash the empty string and are
            // equal.
            return Equals(other.GetHashCode(), GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(SLSDiscoverInstrumentResponse))
            {
                return false;
            }
            return Equals((SLSDiscoverInstrumentResponse)obj);
        }

        public override int GetHashCode()
        {
            var sb = new StringBuilder();

            // search_tag_response defaults to null; when absent, nothing is appended.
            if (search_tag_response != null)
            {
                // The id bytes go through ToHex, so the array's own identity hash is not used. The
                // three values are joined with no separator.
                sb.Append(search_tag_response.id.ToHex());
                sb.Append(search_tag_response.id_bit_count);
                sb.Append(search_tag_response.tag_type);
            }

            return (sb.ToString().GetHashCode());
        }
        #endregion
        #region Operators

        public static bool operator ==(SLSDiscoverInstrumentResponse left, SLSDiscoverInstrumentResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SLSDiscoverInstrumentResponse left, SLSDiscoverInstrumentResponse right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors

        public SLSDiscoverInstrumentResponse() {
        }
        #endregion

        #region Properties

        private bool _result;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(false)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private TWN4SearchTagResponse _search_tag_response;
        /// <summary>
        /// A null value is left off the wire and reads back as null.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"search_tag_response", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public TWN4SearchTagResponse search_tag_response
        {
            get { return _search_tag_response; }
            set { _search_tag_response = value; }
        }
        private SLSInfoResponse _sls_info;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"sls_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public SLSInfoResponse sls_info
        {
            get { return _sls_info; }
            set { _sls_info = value; }
        }
        #endregion

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}

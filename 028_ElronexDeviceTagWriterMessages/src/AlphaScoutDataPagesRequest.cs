/*
 * Carries an instrument id, a first page index and a page count as a three-field protobuf-net
 * message. Each int is written as a varint and skipped when it is 0. Unknown tags from input are
 * kept in extensionObject. Equals, GetHashCode and the == and != operators compare all three ints
 * plus the extension object.
 */
using System.ComponentModel;
using Elronex.Device.TagWriter.Extensions;
using ProtoBuf;

// ReSharper disable InconsistentNaming
// ReSharper disable ConvertPropertyToExpressionBody
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedMember.Global
// ReSharper disable AutoPropertyCanBeMadeGetOnly.Global
// ReSharper disable PropertyCanBeMadeInitOnly.Global
// ReSharper disable RedundantUsingDirective
// ReSharper disable RedundantNameQualifier
namespace Elronex.Device.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name=@"AlphaScoutDataPagesRequest")]
    public class AlphaScoutDataPagesRequest : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage, global::ProtoBuf.IExtensible
    {
        private int _instrument_id;
        /// <summary>
        /// first_page and number_of_pages are stored as given, with no check that the count is
        /// positive or that the range fits in int.
        /// </summary>
        private int _first_page;
        private int _number_of_pages;

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime type comparison, so a derived type never matches.
            return obj.GetType() == typeof(AlphaScoutDataPagesRequest) && Equals((AlphaScoutDataPagesRequest) obj);
        }

        public bool Equals(AlphaScoutDataPagesRequest other)
        {
            // Uses the overloaded == operator, which ends in static object.Equals without
            // recursing into this method.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // All three ints must match, and the extension objects must also compare equal.
            return other._instrument_id == _instrument_id && other._first_page == _first_page && other._number_of_pages == _number_of_pages && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: instrument_id 1, first_page 0, number_of_pages 4 and no extension give
                // 397, then 397 * 397 ^ 4 = 157609 ^ 4 = 157613, then 157613 * 397 ^ 0 = 62572361.
                var hashCode = _instrument_id;
                hashCode = (hashCode * 397) ^ _first_page;
                hashCode = (hashCode * 397) ^ _number_of_pages;
                hashCode = (hashCode * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(AlphaScoutDataPagesRequest left, AlphaScoutDataPagesRequest right)
        {
            // Static object.Equals returns true for two nulls and false for one null before it
            // calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutDataPagesRequest left, AlphaScoutDataPagesRequest right)
        {
            return !Equals(left, right);
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int instrument_id
        {
            get { return _instrument_id; }
            set { _instrument_id = value; }
        }
        /// <summary>
        /// A first_page of 0 is never written. The reader gets 0 from the default, so page 0 still
        /// arrives intact.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"first_page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int first_page
        {
            get { return _first_page; }
            set { _first_page = value; }
        }
        /// <summary>
        /// A count of 0 is likewise absent on the wire and reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"number_of_pages", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int number_of_pages
        {
            get { return _number_of_pages; }
            set { _number_of_pages = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net creates the extension object only when one is missing and createIfMissing
        /// is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

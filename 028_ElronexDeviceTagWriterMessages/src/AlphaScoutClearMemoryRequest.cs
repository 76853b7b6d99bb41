/*
 * Protobuf-net message with an instrument id, a first page and a page count, all optional signed
 * varints that default to 0. The values are stored as given, and nothing here checks that they are
 * positive or in range. Messages compare by value over the three ints and the extension object.
 * The hash code folds the fields in the same order as Equals. The explicit IExtensible member
 * holds fields the serializer does not map.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages
{
    [ProtoContract(Name = @"AlphaScoutClearMemoryRequest")]
    public class AlphaScoutClearMemoryRequest : ITagWriterAlphaScoutMessageData, IExtensible
    {
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"instrument_id", DataFormat = DataFormat.TwosComplement)]
        public int instrument_id
        {
            get => _instrument_id;
            set => _instrument_id = value;
        }

        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"first_page", DataFormat = DataFormat.TwosComplement)]
        public int first_page
        {
            get => _first_page;
            set => _first_page = value;
        }

        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"number_of_pages", DataFormat = DataFormat.TwosComplement)]
        public int number_of_pages
        {
            get => _number_of_pages;
            set => _number_of_pages = value;
        }

        private IExtension extensionObject;
        int _instrument_id;
        int _first_page;
        int _number_of_pages;

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }

            if (ReferenceEquals(this, obj)) { return true; }

            if (obj.GetType() != typeof(AlphaScoutClearMemoryRequest)) { return false; }

            return Equals((AlphaScoutClearMemoryRequest)obj);
        }

        public bool Equals(AlphaScoutClearMemoryRequest other)
        {
            if (other == null) { return false; }

            if (ReferenceEquals(this, other)) { return true; }

            // All three ints must match before the extension objects are compared. Swapping
            // first_page and number_of_pages gives a different message.
            return other._instrument_id == _instrument_id && other._first_page == _first_page && other._number_of_pages == _number_of_pages && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies the running value by 397 and XORs in the next field, with
                // overflow wrapping. Example: ids 1, 2 and 3 with no extension give ((397 ^ 2) *
                // 397 ^ 3) * 397, and because of the order this differs from 1, 3, 2.
                return ((((_instrument_id*397) ^ _first_page)*397) ^ _number_of_pages)*397 ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        public static bool operator ==(AlphaScoutClearMemoryRequest left, AlphaScoutClearMemoryRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutClearMemoryRequest left, AlphaScoutClearMemoryRequest right)
        {
            return !Equals(left, right);
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

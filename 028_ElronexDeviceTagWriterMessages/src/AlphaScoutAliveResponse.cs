/*
 * Protobuf-net message with an instrument id and a serial id, both optional signed varints that
 * default to 0. Instances compare by value over both ids and the extension object. Equality, the
 * hash code and both operators lead back to the typed Equals. The explicit IExtensible member
 * lazily creates the store for fields the serializer does not map.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages
{
    [ProtoContract(Name = @"AlphaScoutAliveResponse")]
    public class AlphaScoutAliveResponse : ITagWriterAlphaScoutMessageData, IExtensible
    {
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"instrument_id", DataFormat = DataFormat.TwosComplement)]
        public int instrument_id
        {
            get => _instrument_id;
            set => _instrument_id = value;
        }

        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"serial_id", DataFormat = DataFormat.TwosComplement)]
        public int serial_id
        {
            get => _serial_id;
            set => _serial_id = value;
        }

        private IExtension extensionObject;
        int _instrument_id;
        int _serial_id;

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }

            if (ReferenceEquals(this, obj)) { return true; }

            if (obj.GetType() != typeof(AlphaScoutAliveResponse)) { return false; }

            return Equals((AlphaScoutAliveResponse)obj);
        }

        public bool Equals(AlphaScoutAliveResponse other)
        {
            if (other == null) { return false; }

            if (ReferenceEquals(this, other)) { return true; }

            // Both ids must match. Extension objects are compared with object.Equals, so two
            // messages that both lack extension data match on the ids alone.
            return other._instrument_id == _instrument_id && other._serial_id == _serial_id && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the fields in order with multiply-by-397 and XOR, and unchecked lets
                // overflow wrap. Example: instrument 2 and serial 5 with no extension gives (794 ^
                // 5) * 397 = 799 * 397 = 317203.
                return ((_instrument_id*397) ^ _serial_id)*397 ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        public static bool operator ==(AlphaScoutAliveResponse left, AlphaScoutAliveResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutAliveResponse left, AlphaScoutAliveResponse right)
        {
            return !Equals(left, right);
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

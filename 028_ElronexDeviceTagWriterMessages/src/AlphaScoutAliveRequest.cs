/*
 * Protobuf-net message that carries only an instrument id, with value equality over that id and
 * any extension data. The serializer reads and writes the public property, which is backed by a
 * private field. The explicit IExtensible member gives protobuf-net somewhere to keep fields it
 * does not map. Equality, the hash code and both operators all lead back to the typed Equals.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages
{
    [ProtoContract(Name = @"AlphaScoutAliveRequest")]
    public class AlphaScoutAliveRequest : ITagWriterAlphaScoutMessageData, IExtensible
    {
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"instrument_id", DataFormat = DataFormat.TwosComplement)]
        public int instrument_id
        {
            get => _instrument_id;
            set => _instrument_id = value;
        }

        /// <summary>
        /// Starts null and is created on demand by Extensible.GetExtensionObject when
        /// createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        int _instrument_id;

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }

            if (ReferenceEquals(this, obj)) { return true; }

            if (obj.GetType() != typeof(AlphaScoutAliveRequest)) { return false; }

            return Equals((AlphaScoutAliveRequest)obj);
        }

        public bool Equals(AlphaScoutAliveRequest other)
        {
            if (other == null) { return false; }

            if (ReferenceEquals(this, other)) { return true; }

            return other._instrument_id == _instrument_id && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (_instrument_id*397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        public static bool operator ==(AlphaScoutAliveRequest left, AlphaScoutAliveRequest right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal, and
            // otherwise calls the virtual Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutAliveRequest left, AlphaScoutAliveRequest right)
        {
            return !Equals(left, right);
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

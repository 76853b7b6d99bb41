/*
 * Protobuf-net message that carries only an instrument id, with the same value equality as the
 * other single-id messages. The public property maps to field 1 through a private backing field.
 * Extension data is kept in a lazily created object reached through the explicit IExtensible
 * member. The typed Equals is the one comparison that the object override and both operators end
 * in.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages
{
    [ProtoContract(Name = @"AlphaScoutCalibrationRequest")]
    public class AlphaScoutCalibrationRequest : ITagWriterAlphaScoutMessageData, IExtensible
    {
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"instrument_id", DataFormat = DataFormat.TwosComplement)]
        public int instrument_id
        {
            get => _instrument_id;
            set => _instrument_id = value;
        }

        private IExtension extensionObject;
        int _instrument_id;

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }

            if (ReferenceEquals(this, obj)) { return true; }

            // An exact type match is required, so an instance of a derived class never equals this
            // one, even with the same id.
            if (obj.GetType() != typeof(AlphaScoutCalibrationRequest)) { return false; }

            return Equals((AlphaScoutCalibrationRequest)obj);
        }

        public bool Equals(AlphaScoutCalibrationRequest other)
        {
            if (other == null) { return false; }

            if (ReferenceEquals(this, other)) { return true; }

            return other._instrument_id == _instrument_id && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // With no extension the hash is just the id times 397 with overflow wrapping, for
                // example 3 gives 1191.
                return (_instrument_id*397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        public static bool operator ==(AlphaScoutCalibrationRequest left, AlphaScoutCalibrationRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutCalibrationRequest left, AlphaScoutCalibrationRequest right)
        {
            return !Equals(left, right);
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

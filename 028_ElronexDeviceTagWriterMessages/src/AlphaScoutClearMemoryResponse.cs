/*
 * Protobuf-net reply with an instrument id and an ack int, both optional varints that default to
 * 0. Instances compare by value over these two fields and the extension object. The typed Equals
 * holds that comparison, and the object override and both operators call into it. The explicit
 * IExtensible member creates the extension store only when asked to.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages
{
    [ProtoContract(Name = @"AlphaScoutClearMemoryResponse")]
    public class AlphaScoutClearMemoryResponse : ITagWriterAlphaScoutMessageData, IExtensible
    {
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"instrument_id", DataFormat = DataFormat.TwosComplement)]
        public int instrument_id
        {
            get => _instrument_id;
            set => _instrument_id = value;
        }

        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"ack", DataFormat = DataFormat.TwosComplement)]
        public int ack
        {
            get => _ack;
            set => _ack = value;
        }
        
        private IExtension extensionObject;
        int _instrument_id;
        int _ack;

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }

            if (ReferenceEquals(this, obj)) { return true; }

            // GetType must match exactly, so equality also fails against other reply types that
            // have the same two fields.
            if (obj.GetType() != typeof(AlphaScoutClearMemoryResponse)) { return false; }

            return Equals((AlphaScoutClearMemoryResponse)obj);
        }

        public bool Equals(AlphaScoutClearMemoryResponse other)
        {
            if (other == null) { return false; }

            if (ReferenceEquals(this, other)) { return true; }

            return other._instrument_id == _instrument_id && other._ack == _ack && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes match for equal objects because both this and Equals use the same fields.
                // Instrument 2 with ack 5 and no extension gives 317203.
                return ((_instrument_id*397) ^ _ack)*397 ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        public static bool operator ==(AlphaScoutClearMemoryResponse left, AlphaScoutClearMemoryResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutClearMemoryResponse left, AlphaScoutClearMemoryResponse right)
        {
            return !Equals(left, right);
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

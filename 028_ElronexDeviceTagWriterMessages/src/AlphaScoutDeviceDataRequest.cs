/*
 * Carries only an instrument id as a one-field protobuf-net message. The id is written as a varint
 * and left out when it is 0, so a message for id 0 serialises to no declared fields at all.
 * Unknown tags that arrive are kept in extensionObject. Equality, hashing and the == and !=
 * operators use the id and that extension object.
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
    [global::ProtoBuf.ProtoContract(Name=@"AlphaScoutDeviceDataRequest")]
    public class AlphaScoutDeviceDataRequest : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage, global::ProtoBuf.IExtensible
    {
        private int _instrument_id;

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime type comparison, so a subclass instance never equals this type.
            return obj.GetType() == typeof(AlphaScoutDeviceDataRequest) && Equals((AlphaScoutDeviceDataRequest) obj);
        }

        public bool Equals(AlphaScoutDeviceDataRequest other)
        {
            // Uses the overloaded == operator, which ends in static object.Equals and does not
            // recurse here.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return other._instrument_id == _instrument_id && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: instrument_id 5 with no extension gives (5 * 397) ^ 0 = 1985.
                var hashCode = _instrument_id;
                hashCode = (hashCode * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(AlphaScoutDeviceDataRequest left, AlphaScoutDeviceDataRequest right)
        {
            // Two nulls compare equal, one null compares unequal, and otherwise the override
            // decides.
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutDeviceDataRequest left, AlphaScoutDeviceDataRequest right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Tag 1 is this message's only declared field. Unknown tags still go to the extension
        /// object.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int instrument_id
        {
            get { return _instrument_id; }
            set { _instrument_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net creates the extension object on demand and writes it back through the ref
        /// field.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

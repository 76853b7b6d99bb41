/*
 * Carries an instrument id and an integer acknowledgement as a two-field protobuf-net message.
 * Either field is left out of the output when it is 0. Unknown tags read from input are kept in
 * extensionObject. Equality, hashing and the == and != operators use both ints plus that extension
 * object.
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
    [global::ProtoBuf.ProtoContract(Name=@"AlphaScoutCylinderTypeResponse")]
    public class AlphaScoutCylinderTypeResponse : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage, global::ProtoBuf.IExtensible
    {
        private int _instrument_id;
        /// <summary>
        /// ack is a plain int with no named values here. 0 is both its default and a value the wire
        /// can't tell from an absent field.
        /// </summary>
        private int _ack;

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type matching, so a subclass instance with identical fields still compares
            // unequal.
            return obj.GetType() == typeof(AlphaScoutCylinderTypeResponse) && Equals((AlphaScoutCylinderTypeResponse) obj);
        }

        public bool Equals(AlphaScoutCylinderTypeResponse other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // The ints compare by value. The extension object goes through static object.Equals,
            // so kept unknown fields also take part in equality.
            return other._instrument_id == _instrument_id && other._ack == _ack && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: instrument_id 1, ack 2 and no extension give (1 * 397) ^ 2 = 399, then
                // 399 * 397 ^ 0 = 158403. unchecked lets larger ids wrap rather than throw.
                var hashCode = _instrument_id;
                hashCode = (hashCode * 397) ^ _ack;
                hashCode = (hashCode * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(AlphaScoutCylinderTypeResponse left, AlphaScoutCylinderTypeResponse right)
        {
            // Static object.Equals handles null on either side before it reaches the override.
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutCylinderTypeResponse left, AlphaScoutCylinderTypeResponse right)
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
        /// Tag 2 is varint-encoded. A negative ack would take ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ack
        {
            get { return _ack; }
            set { _ack = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The extension object is created lazily by protobuf-net and written back through the ref
        /// field.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

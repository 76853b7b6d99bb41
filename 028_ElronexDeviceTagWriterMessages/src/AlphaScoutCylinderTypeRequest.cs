/*
 * Carries an instrument id and a cylinder type as a two-field protobuf-net message. Tag 1 holds an
 * int and tag 2 holds an enum, and values equal to their defaults are not written to the wire.
 * Unknown tags that arrive are kept in extensionObject. Equals, GetHashCode and the == and !=
 * operators compare both fields plus that extension object.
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
    [global::ProtoBuf.ProtoContract(Name=@"AlphaScoutCylinderTypeRequest")]
    public class AlphaScoutCylinderTypeRequest : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage, global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both fields start at 0, so a new instance has instrument id 0 and cylinder type LP until
        /// set.
        /// </summary>
        private int _instrument_id;
        private CylinderType _cylinder_type;

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // A derived-type instance never equals this type, because the test compares exact
            // runtime types.
            return obj.GetType() == typeof(AlphaScoutCylinderTypeRequest) && Equals((AlphaScoutCylinderTypeRequest) obj);
        }

        public bool Equals(AlphaScoutCylinderTypeRequest other)
        {
            // Goes through the overloaded == operator, which ends in static object.Equals and does
            // not recurse here.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // The cylinder type comparison boxes both enums and compares their values.
            return other._instrument_id == _instrument_id && Equals(other._cylinder_type, _cylinder_type) && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: instrument_id 3, cylinder_type HP (170) and no extension give (3 * 397)
                // ^ 170 = 1191 ^ 170 = 1037, then 1037 * 397 ^ 0 = 411689.
                var hashCode = _instrument_id;
                hashCode = (hashCode * 397) ^ _cylinder_type.GetHashCode();
                hashCode = (hashCode * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(AlphaScoutCylinderTypeRequest left, AlphaScoutCylinderTypeRequest right)
        {
            // Static object.Equals treats two nulls as equal and one null as unequal before it
            // calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutCylinderTypeRequest left, AlphaScoutCylinderTypeRequest right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// This enum is a separate type from AlphaScoutConfigurationResponse.CylinderType, even
        /// though the names and numbers match. Moving a value between the two needs an explicit
        /// cast through int.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"CylinderType")]
        public enum CylinderType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"LP", Value=0)]
            LP = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"MP", Value=187)]
            MP = 187,
            
            [global::ProtoBuf.ProtoEnum(Name=@"HP", Value=170)]
            HP = 170
        }

        /// <summary>
        /// Tag 1 is written only when non-zero, because 0 is the declared default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int instrument_id
        {
            get { return _instrument_id; }
            set { _instrument_id = value; }
        }
        /// <summary>
        /// LP has wire value 0, so choosing LP sends no tag 2 at all, and a reader sees LP through
        /// the default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cylinder_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CylinderType.LP)]
        public CylinderType cylinder_type
        {
            get { return _cylinder_type; }
            set { _cylinder_type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net creates the extension object only on demand and stores it back through the
        /// ref field.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

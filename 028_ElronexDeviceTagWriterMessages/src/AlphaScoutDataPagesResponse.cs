/*
 * Carries an instrument id, a byte payload and an integer check value as a protobuf-net message.
 * The payload is written as length-delimited bytes, and a null payload is not written. Unknown
 * tags from input are kept in extensionObject. The == and != operators go through Equals, and
 * Equals and GetHashCode are overridden together.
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
    [global::ProtoBuf.ProtoContract(Name=@"AlphaScoutDataPagesResponse")]
    public class AlphaScoutDataPagesResponse : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage, global::ProtoBuf.IExtensible
    {
        private int _instrument_id;
        /// <summary>
        /// The array reference is stored as given. Callers that change the array after setting it
        /// change the message's content too.
        /// </summary>
        private byte[] _data;
        private int _datalog_crc;

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime type comparison, so a derived type never matches.
            return obj.GetType() == typeof(AlphaScoutDataPagesResponse) && Equals((AlphaScoutDataPagesResponse) obj);
        }

        public bool Equals(AlphaScoutDataPagesResponse other)
        {
            // The overloaded == ends in static object.Equals, so this null test does not recurse.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return other._instrument_id == _instrument_id && Equals(other._data, _data) && Equals(other.extensionObject, extensionObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply by 397 wrap instead of throwing.
                var hashCode = _instrument_id;
                hashCode = (hashCode * 397) ^ (_data != null ? _data.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(AlphaScoutDataPagesResponse left, AlphaScoutDataPagesResponse right)
        {
            // Static object.Equals handles null on either side before it calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutDataPagesResponse left, AlphaScoutDataPagesResponse right)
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
        /// DataFormat.Default for a byte array means a length-prefixed byte field. With a null
        /// default, a null array is skipped on output.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(byte[]))]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }
        /// <summary>
        /// Tag 3 is a varint int, written only when non-zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"datalog_crc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int datalog_crc
        {
            get { return _datalog_crc; }
            set { _datalog_crc = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Lazily creates the extension object through protobuf-net and stores it back through the
        /// ref field.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

/*
 * Abstract base for serializable messages: subclasses supply the byte encoding, size and write
 * steps, while the base keeps one UnknownFields store per instance. Extensions live in that same
 * store, so SetExtension, ClearExtension and GetExtension each read the wire type from the low
 * bits of the tag to pick which typed list to touch. The internal WriteTo and GetSerializedSize
 * let other code in the assembly reach the protected abstract Write and SerializedSize.
 */
using System.IO;

namespace VarintEncodingBase
{
    public abstract class Message : IMessage
    {
        /// <summary>
        /// Holds both fields the subclass parser did not recognise and values set through
        /// SetExtension; WriteUnknownFields writes them and UnknownFieldsSerializedSize counts
        /// them.
        /// </summary>
        protected readonly UnknownFields UnknownFields = new UnknownFields();

        protected Message()
        {
        }

        public abstract byte[] GetBytes();

        public abstract byte[] GetBytesDelimited(int address);

        public abstract void WriteTo(Stream output);

        public abstract void WriteDelimitedTo(Stream output, int address);

        protected abstract void Write(CodedOutputStream output);

        protected abstract int SerializedSize();

        /// <summary>
        /// Reads the field's value from input according to the tag's wire type and appends it, so
        /// repeated occurrences of one field are all kept.
        /// </summary>
        protected void ParseUnknownField(int tag, CodedInputStream input)
        {
            UnknownFields.ParseUnknownField(input, tag);
        }

        protected void WriteUnknownFields(CodedOutputStream output)
        {
            UnknownFields.Write(output);
        }

        protected int UnknownFieldsSerializedSize
        {
            get { return UnknownFields.SerializedSize(); }
        }

        /// <summary>
        /// Replaces the first entry with the exact same tag. The boxed type must match the wire
        /// type: varint and fixed64 need a long and fixed32 an int, since unboxing a boxed int as
        /// long throws InvalidCastException. For length-delimited tags only a string, a Message or
        /// null is stored; any other object, and group wire types, are ignored without error.
        /// </summary>
        protected void SetExtension(int tag, object value)
        {
            int tagWireType = WireFormat.getTagWireType(tag);

            switch (tagWireType)
            {
                case WireFormat.WIRETYPE_VARINT:
                    UnknownFields.SetVarintUnknownField(tag, (long) value);
                    break;

                case WireFormat.WIRETYPE_FIXED32:
                    UnknownFields.SetFixed32UnknownField(tag, (int) value);
                    break;

                case WireFormat.WIRETYPE_FIXED64:
                    UnknownFields.SetFixed64UnknownField(tag, (long) value);
                    break;

                case WireFormat.WIRETYPE_LENGTH_DELIMITED:
                    if (value is string)
                    {
                        UnknownFields.SetLengthDelimitedUnknownField(tag,
                                                                     CodedOutputStream.EncodeStringNoTag((string) value));
                    }
                    else if (value is Message)
                    {
                        UnknownFields.SetLengthDelimitedUnknownField(tag,
                                                                     CodedOutputStream.EncodeMessageNoTag((Message)
                                                                                                          value));
                    }
                    else if (value == null)
                    {
                        UnknownFields.SetLengthDelimitedUnknownField(tag, CodedOutputStream.EncodeMessageNoTag(null));
                    }
                    break;
            }
        }

        /// <summary>
        /// Matches on the whole tag, so the wire type must be the one used when setting; only the
        /// first matching entry is removed.
        /// </summary>
        protected void ClearExtension(int tag)
        {
            int tagWireType = WireFormat.getTagWireType(tag);

            switch (tagWireType)
            {
                case WireFormat.WIRETYPE_VARINT:
                    UnknownFields.ClearVarintUnknownField(tag);
                    break;

                case WireFormat.WIRETYPE_FIXED32:
                    UnknownFields.ClearFixed32UnknownField(tag);
                    break;

                case WireFormat.WIRETYPE_FIXED64:
                    UnknownFields.ClearFixed64UnknownField(tag);
                    break;

                case WireFormat.WIRETYPE_LENGTH_DELIMITED:
                    UnknownFields.ClearLengthDelimitedUnknownField(tag);
                    break;
            }
        }

        /// <summary>
        /// Looks up by field number in the list chosen by the tag's wire type and returns the first
        /// match boxed as long, int or byte[], or null if absent. For tag 24 (field 3, varint) it
        /// returns the long stored for field 3. A string or Message set earlier comes back as the
        /// byte array built when it was set.
        /// </summary>
        protected object GetExtension(int tag)
        {
            int tagWireType = WireFormat.getTagWireType(tag);
            int fieldNumber = WireFormat.getTagFieldNumber(tag);
            long longValue;
            int intValue;
            byte[] bytesValue;

            switch (tagWireType)
            {
                case WireFormat.WIRETYPE_VARINT:
                    if (UnknownFields.TryFindVarintUnknown(fieldNumber, out longValue))
                    {
                        return longValue;
                    }
                    break;

                case WireFormat.WIRETYPE_FIXED32:
                    if (UnknownFields.TryFindFixed32Unknown(fieldNumber, out intValue))
                    {
                        return intValue;
                    }
                    break;

                case WireFormat.WIRETYPE_FIXED64:
                    if (UnknownFields.TryFindFixed64Unknown(fieldNumber, out longValue))
                    {
                        return longValue;
                    }
                    break;

                case WireFormat.WIRETYPE_LENGTH_DELIMITED:
                    if (UnknownFields.TryFindDelimitedUnknown(fieldNumber, out bytesValue))
                    {
                        return bytesValue;
                    }
                    break;
            }

            return null;
        }

        internal void WriteTo(CodedOutputStream output)
        {
            Write(output);
        }

        internal int GetSerializedSize()
        {
            return SerializedSize();
        }
    }
}

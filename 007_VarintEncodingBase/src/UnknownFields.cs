/*
 * Stores protocol-buffer fields by wire type in four lists, each entry keeping its full tag,
 * derived field number and value. Parsing appends every occurrence, setting replaces the first
 * entry with the same tag, and lookups return the first entry with a matching field number. Each
 * add or removal sets updated, which makes SerializedSize recompute and re-memoize the encoded
 * size, and Write emits the lists in the same fixed order the size is computed in. Parse, Write
 * and the size recomputation take syncLock, while the set, clear and find methods do not.
 */
using System.Collections.Generic;

namespace VarintEncodingBase
{
    public class UnknownFields
    {
        #region Helper Types
        /// <summary>
        /// Entry for one stored field; FieldNumber is derived once from the tag, so tag 26 gives
        /// field number 3.
        /// </summary>
        private class UnknownField<T>
        {
	        public int Tag { get; private set; }
	        public int FieldNumber { get; private set; }
	        public T Value { get; private set; }

	        public UnknownField(int tag, T value)
	        {
                this.Tag = tag;
                this.FieldNumber = WireFormat.getTagFieldNumber(tag);
		        this.Value = value;
	        }
        }
        #endregion

        /// <summary>
        /// Set by each add or removal so the next SerializedSize call ignores the memoized value.
        /// </summary>
        private bool updated = false;
        /// <summary>
        /// -1 means no size has been computed yet.
        /// </summary>
        private int memoizedSerializedSize = -1;
        private readonly object syncLock = new object();
        private readonly List<UnknownField<long>> varint = new List<UnknownField<long>>();
        private readonly List<UnknownField<int>> fixed32 = new List<UnknownField<int>>();
        private readonly List<UnknownField<long>> fixed64 = new List<UnknownField<long>>();
        private readonly List<UnknownField<byte[]>> lengthDelimited = new List<UnknownField<byte[]>>();

        /// <summary>
        /// Returns the first varint entry for the field, or false with value 0 when none exists;
        /// later duplicates from parsing are never seen here.
        /// </summary>
        internal bool TryFindVarintUnknown(int fieldNumber, out long value)
        {
            value = 0;
            foreach (UnknownField<long> item in varint)
            {
                if (item.FieldNumber == fieldNumber)
                {
                    value = item.Value;
                    return true;
                }
            }
            return false;
        }

        internal bool TryFindFixed32Unknown(int fieldNumber, out int value)
        {
            value = 0;
            foreach (UnknownField<int> item in fixed32)
            {
                if (item.FieldNumber == fieldNumber)
                {
                    value = item.Value;
                    return true;
                }
            }
            return false;
        }

        internal bool TryFindFixed64Unknown(int fieldNumber, out long value)
        {
            value = 0;
            foreach (UnknownField<long> item in fixed64)
            {
                if (item.FieldNumber == fieldNumber)
                {
                    value = item.Value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On a miss the out value is an empty array, not null, so callers must use the return
        /// value to tell absence from an empty field.
        /// </summary>
        internal bool TryFindDelimitedUnknown(int fieldNumber, out byte[] value)
        {
            value = new byte[0];
            foreach(UnknownField<byte[]> item in lengthDelimited)
            {
                if(item.FieldNumber == fieldNumber)
                {
                    value = item.Value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Consumes the field's payload from input based on the tag's wire type; groups and wire
        /// types 6 and 7 throw InvalidProtocolBufferException before anything is added, leaving
        /// updated unchanged.
        /// </summary>
        internal void ParseUnknownField(CodedInputStream input, int tag)
        {
            lock (syncLock)
            {
                switch (WireFormat.getTagWireType(tag))
                {
                    case WireFormat.WIRETYPE_VARINT:
                        // Varints are read with readInt64, so each varint field is held as a long
                        // whatever width the message would use.
                        varint.Add(new UnknownField<long>(tag, input.readInt64()));
                        break;

                    case WireFormat.WIRETYPE_FIXED64:
                        fixed64.Add(new UnknownField<long>(tag, input.readFixed64()));
                        break;

                    case WireFormat.WIRETYPE_LENGTH_DELIMITED:
                        lengthDelimited.Add(new UnknownField<byte[]>(tag, input.readBytes()));
                        break;

                    case WireFormat.WIRETYPE_FIXED32:
                        fixed32.Add(new UnknownField<int>(tag, input.readFixed32()));
                        break;

                    default:
                        throw new
                            InvalidProtocolBufferException(
                                string.Format(
                                    "Invalid WireType for Unknown Field: {0} tag - {1} field number - {2} wire type",
                                    tag, WireFormat.getTagFieldNumber(tag), WireFormat.getTagWireType(tag) )
                            );
                }
                updated = true;
            }
        }

        /// <summary>
        /// Clearing first removes the first entry with this exact tag before the new value is
        /// appended at the end, so a field parsed several times keeps its later duplicates.
        /// </summary>
        internal void SetLengthDelimitedUnknownField(int tag, byte[] value)
        {
            ClearLengthDelimitedUnknownField(tag);
            lengthDelimited.Add(new UnknownField<byte[]>(tag, value));
            updated = true;
        }

        internal void SetFixed32UnknownField(int tag, int value)
        {
            ClearFixed32UnknownField(tag);
            fixed32.Add(new UnknownField<int>(tag, value));
            updated = true;
        }

        internal void SetFixed64UnknownField(int tag, long value)
        {
            ClearFixed64UnknownField(tag);
            fixed64.Add(new UnknownField<long>(tag, value));
            updated = true;
        }

        internal void SetVarintUnknownField(int tag, long value)
        {
            ClearVarintUnknownField(tag);
            varint.Add(new UnknownField<long>(tag, value));
            updated = true;
        }

        /// <summary>
        /// Removes only the first entry whose full tag matches; the break is required because
        /// removing from a List during foreach makes the enumerator throw on its next step.
        /// </summary>
        internal void ClearLengthDelimitedUnknownField(int tag)
        {
            foreach (UnknownField<byte[]> item in lengthDelimited)
            {
                if(item.Tag == tag)
                {
                    lengthDelimited.Remove(item);
                    updated = true;
                    break;
                }
            }
        }

        internal void ClearFixed32UnknownField(int tag)
        {
            foreach (UnknownField<int> item in fixed32)
            {
                if (item.Tag == tag)
                {
                    fixed32.Remove(item);
                    updated = true;
                    break;
                }
            }
        }

        internal void ClearFixed64UnknownField(int tag)
        {
            foreach (UnknownField<long> item in fixed64)
            {
                if (item.Tag == tag)
                {
                    fixed64.Remove(item);
                    updated = true;
                    break;
                }
            }
        }

        internal void ClearVarintUnknownField(int tag)
        {
            foreach (UnknownField<long> item in varint)
            {
                if (item.Tag == tag)
                {
                    varint.Remove(item);
                    updated = true;
                    break;
                }
            }                
        }

        /// <summary>
        /// Calls SerializedSize first so the memoized size is current, then writes by field number
        /// in the order varint, fixed64, length-delimited, fixed32, so fields of different wire
        /// types lose their parsed order.
        /// </summary>
        internal void Write(CodedOutputStream output)
        {
            lock (syncLock)
            {
                SerializedSize();
                foreach (UnknownField<long> item in varint)
                {
                    output.writeInt64(item.FieldNumber, item.Value);
                }
                foreach (UnknownField<long> item in fixed64)
                {
                    output.writeFixed64(item.FieldNumber, item.Value);
                }
                foreach (UnknownField<byte[]> item in lengthDelimited)
                {
                    output.writeBytes(item.FieldNumber, item.Value);
                }
                foreach (UnknownField<int> item in fixed32)
                {
                    output.writeFixed32(item.FieldNumber, item.Value);
                }
            }
        }
        
        internal int SerializedSize()
        {
            // The fast path reads the memo outside the lock; when nothing changed since the last
            // computation the cached total is returned.
            int serializedSize = memoizedSerializedSize;
            if (serializedSize != -1 && !updated)
                return serializedSize;
               
            lock (syncLock)
            {
                // Sums each entry's encoded size in the same list order Write uses; an empty store
                // yields 0, which is memoized like any other total.
                serializedSize = 0;
                foreach (UnknownField<long> item in varint)
                {
                    serializedSize += CodedOutputStream.computeInt64Size(item.FieldNumber, item.Value);
                }
                foreach (UnknownField<long> item in fixed64)
                {
                    serializedSize += CodedOutputStream.computeFixed64Size(item.FieldNumber, item.Value);
                }
                foreach (UnknownField<byte[]> item in lengthDelimited)
                {
                    serializedSize += CodedOutputStream.computeBytesSize(item.FieldNumber, item.Value);
                }
                foreach (UnknownField<int> item in fixed32)
                {
                    serializedSize += CodedOutputStream.computeFixed32Size(item.FieldNumber, item.Value);
                }
                memoizedSerializedSize = serializedSize;
                // Clearing updated here, under the lock, makes later calls return the memo until
                // the next change.
                updated = false;
            }
            return serializedSize;
        }
    }
}

/*
 * Carries a byte-array request identifier and an unsigned size value, encoded as fields 1 and 3;
 * no field 2 is declared. Setters change a field and raise updated under a lock shared by every
 * instance, and SerializedSize recomputes its cached field size only while that flag is set.
 * WriteTo and WriteDelimitedTo get the size first and then call Write, and the GetBytes methods
 * capture that output in memory. The parser maps tag 10 and tag 24 to the two fields and keeps any
 * other tag as an unknown field.
 */
using System.IO;
using VarintEncodingBase;
using static VarintEncodingBase.CodedOutputStream;

namespace Elronex.Device.M1.Bt.Messages
{
    public class M1BluetoothLogInfoResponse
        : Message
    {
        private bool updated = false;
        /// <summary>
        /// Static, so it serializes access across every instance of this class.
        /// </summary>
        private static readonly object M1BluetoothLogInfoResponseSyncLock = new object();
        public const int REQUESTID_FIELD_NUMBER = 1;
        private byte[] m_requestId = null;
        public bool HasRequestId
        {
            get { return m_requestId != null; }
        }
        public byte[] requestId
        {
            // Returns a new empty array each time the identifier is unset, so field 1 is written
            // even when HasRequestId is false.
            get { return m_requestId ?? new byte[0]; }
            set
            {
                if (m_requestId != value)
                {
                    lock (M1BluetoothLogInfoResponseSyncLock)
                    {
                        m_requestId = value;
                        updated = true;
                    }
                }
            }
        }
        /// <summary>
        /// The field numbers jump from 1 to 3. A field 2 arriving on input is handled as an unknown
        /// field and written back out unchanged.
        /// </summary>
        public const int SIZE_FIELD_NUMBER = 3;
        private uint? m_size = null;
        public bool HasSize
        {
            get { return m_size != null; }
        }
        public uint size
        {
            // Reads as 0 when never set, and that 0 is serialized as field 3.
            get { return m_size ?? default(uint); }
            set
            {
                // Comparing against the nullable backing field means the first assignment always
                // counts as a change, even of 0.
                if (m_size != value)
                {
                    lock (M1BluetoothLogInfoResponseSyncLock)
                    {
                        m_size = value;
                        updated = true;
                    }
                }
            }
        }
        public override void WriteTo(Stream output)
        {
            lock (M1BluetoothLogInfoResponseSyncLock)
            {
                // This local named size hides the size property inside the method; it holds the
                // encoded byte count.
                var size = SerializedSize();
                var messageStream = newInstance(output, size);
                this.Write(messageStream);

                messageStream.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (M1BluetoothLogInfoResponseSyncLock)
            {
                // Example: a 6-byte body and address 300 (two varint bytes) give size 8, and the
                // one-byte prefix makes the buffer 9 bytes.
                int size = SerializedSize() + computeUInt32SizeNoTag(address);

                var messageStream = newInstance(output, size + computeInt32SizeNoTag(size));

                messageStream.writeInt32NoTag(size);
                messageStream.writeUInt32NoTag(address);

                Write(messageStream);

                messageStream.flush();
            }
        }

        public override byte[] GetBytes()
        {
            lock (M1BluetoothLogInfoResponseSyncLock)
            {
                byte[] payload;
                using (var stream = new MemoryStream())
                {
                    WriteTo(stream);

                    // Rewinding to the start is needed before Read, because WriteTo left the
                    // position at the end of the data.
                    stream.Seek(0, SeekOrigin.Begin);

                    payload = new byte[stream.Length];
                    stream.Read(payload, 0, (int)stream.Length);
                }
                return payload;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (M1BluetoothLogInfoResponseSyncLock)
            {
                byte[] payload;
                using (var stream = new MemoryStream())
                {
                    WriteDelimitedTo(stream, address);

                    stream.Seek(0, SeekOrigin.Begin);

                    payload = new byte[stream.Length];
                    stream.Read(payload, 0, (int)stream.Length);
                }
                return payload;
            }
        }




        #region Standard Message Implementation...
        protected override void Write(CodedOutputStream output)
        {
            lock (M1BluetoothLogInfoResponseSyncLock)
            {
                output.writeBytes(1, this.requestId);
                // The uint is cast to int to match writeUInt32's parameter. The bit pattern is
                // kept, and the parser casts back to uint.
                output.writeUInt32(3, (int)this.size);
                WriteUnknownFields(output);
            }
        }


        int memoizedSerializedSize = -1;
        protected override int SerializedSize()
        {
            int unknownFieldsSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // When the cache is valid, this returns without locking. Unknown-field bytes are never
            // cached and are added on each call.
            if (size != -1 && !updated) return size + unknownFieldsSize;

            lock (M1BluetoothLogInfoResponseSyncLock)
            {
                size = 0;

                size += computeBytesSize(1, this.requestId);
                // The explicit this is required: without it, size would refer to the local byte
                // counter, not the property.
                size += computeUInt32Size(3, (int)this.size);
                memoizedSerializedSize = size;
                // Resets the change flag so later calls reuse the count just stored.
                updated = false;
            }
            return size + unknownFieldsSize;
        }

        #endregion
        /// <summary>
        /// An adapter that lets generic MessageBuilder code create this type through the private
        /// parser.
        /// </summary>
        public sealed class M1BluetoothLogInfoResponseBuilder : MessageBuilder<M1BluetoothLogInfoResponse>
        {
            protected override M1BluetoothLogInfoResponse Parse(CodedInputStream input)
            { return ParseM1BluetoothLogInfoResponse(input); }
        }

        public static M1BluetoothLogInfoResponse ParseM1BluetoothLogInfoResponse(byte[] bytes)
        {
            return ParseM1BluetoothLogInfoResponse(CodedInputStream.newInstance(bytes));
        }

        public static M1BluetoothLogInfoResponse ParseM1BluetoothLogInfoResponse(byte[] bytes, int offset, int length)
        {
            return ParseM1BluetoothLogInfoResponse(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static M1BluetoothLogInfoResponse ParseM1BluetoothLogInfoResponse(Stream stream)
        {
            return ParseM1BluetoothLogInfoResponse(CodedInputStream.newInstance(stream));
        }

        private static M1BluetoothLogInfoResponse ParseM1BluetoothLogInfoResponse(CodedInputStream input)
        {
            M1BluetoothLogInfoResponse message = new M1BluetoothLogInfoResponse();

            int tag;
            while ((tag = input.readTag()) != 0)
            {
                switch (tag)
                {
                    // Tag 10 = (1 << 3) | 2: field 1 holds length-delimited bytes.
                    case 10:
                        message.requestId = input.readBytes();
                        break;
                    // Tag 24 = (3 << 3) | 0: field 3 as a varint, cast back to uint.
                    case 24:
                        message.size = (uint)input.readUInt32();
                        break;
                    default:
                        {
                            // Unrecognized tags are kept by the base class for WriteUnknownFields
                            // to emit.
                            message.ParseUnknownField(tag, input);
                            break;
                        }
                }
            }

            return message;
        }
    }
}

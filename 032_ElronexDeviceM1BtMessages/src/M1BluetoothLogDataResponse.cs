/*
 * Carries a byte-array request identifier, an unsigned block number and a byte-array data payload,
 * and encodes them as fields 1, 2 and 3. Setters record the value and raise updated under the
 * static lock, which makes SerializedSize recompute the cached size. Write and SerializedSize
 * always handle the three fields in the same order with the same field numbers, so the precomputed
 * count matches what is written. Parsing reads tags until readTag yields 0, assigning known fields
 * through the setters and passing any other tag to the base class.
 */
using System.IO;
using VarintEncodingBase;
using static VarintEncodingBase.CodedOutputStream;

namespace Elronex.Device.M1.Bt.Messages
{
    public class M1BluetoothLogDataResponse
        : Message
    {
        private bool updated = false;
        /// <summary>
        /// Shared across all instances of this type, so writes on two different objects also wait
        /// for each other.
        /// </summary>
        private static readonly object M1BluetoothLogDataResponseSyncLock = new object();
        public const int REQUESTID_FIELD_NUMBER = 1;
        private byte[] m_requestId = null;
        public bool HasRequestId
        {
            get { return m_requestId != null; }
        }
        public byte[] requestId
        {
            // Like data, an unset identifier reads as a new empty array instead of null.
            get { return m_requestId ?? new byte[0]; }
            set
            {
                // Only assigning a different array reference marks a change. Writing into the
                // existing array does not.
                if (m_requestId != value)
                {
                    lock (M1BluetoothLogDataResponseSyncLock)
                    {
                        m_requestId = value;
                        updated = true;
                    }
                }
            }
        }
        public const int DATABLOCK_FIELD_NUMBER = 2;
        /// <summary>
        /// Null until assigned. HasDataBlock tells an unset block apart from block 0.
        /// </summary>
        private uint? m_dataBlock = null;
        public bool HasDataBlock
        {
            get { return m_dataBlock != null; }
        }
        public uint dataBlock
        {
            // An unset block reads as 0 and is serialized as 0.
            get { return m_dataBlock ?? default(uint); }
            set
            {
                // A uint compared with a null uint? is unequal, so assigning 0 to an unset field
                // still raises updated.
                if (m_dataBlock != value)
                {
                    lock (M1BluetoothLogDataResponseSyncLock)
                    {
                        m_dataBlock = value;
                        updated = true;
                    }
                }
            }
        }
        public const int DATA_FIELD_NUMBER = 3;
        private byte[] m_data = null;
        public bool HasData
        {
            get { return m_data != null; }
        }
        public byte[] data
        {
            // An unset payload is serialized as an empty byte field through this fallback.
            get { return m_data ?? new byte[0]; }
            set
            {
                if (m_data != value)
                {
                    lock (M1BluetoothLogDataResponseSyncLock)
                    {
                        m_data = value;
                        updated = true;
                    }
                }
            }
        }
        public override void WriteTo(Stream output)
        {
            lock (M1BluetoothLogDataResponseSyncLock)
            {
                var size = SerializedSize();
                var messageStream = newInstance(output, size);
                this.Write(messageStream);

                messageStream.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (M1BluetoothLogDataResponseSyncLock)
            {
                // The address is part of the counted length. For a 20-byte body and address 1 (one
                // varint byte), size is 21 and the prefix adds one byte, 22 in total.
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
            lock (M1BluetoothLogDataResponseSyncLock)
            {
                byte[] payload;
                using (var stream = new MemoryStream())
                {
                    WriteTo(stream);

                    stream.Seek(0, SeekOrigin.Begin);

                    // The buffer length comes from stream.Length, which the cast to int limits to
                    // int.MaxValue bytes.
                    payload = new byte[stream.Length];
                    stream.Read(payload, 0, (int)stream.Length);
                }
                return payload;
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (M1BluetoothLogDataResponseSyncLock)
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
            lock (M1BluetoothLogDataResponseSyncLock)
            {
                output.writeBytes(1, this.requestId);
                // The uint is cast to int because writeUInt32 takes an int. The cast keeps the
                // same 32 bits, so 4294967295 is passed as -1, and the parser's cast to uint turns
                // it back.
                output.writeUInt32(2, (int)this.dataBlock);
                output.writeBytes(3, this.data);
                WriteUnknownFields(output);
            }
        }


        int memoizedSerializedSize = -1;
        protected override int SerializedSize()
        {
            int unknownFieldsSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // This path returns the cached size plus the current unknown-field size, without
            // locking, whenever no setter has run since the last computation.
            if (size != -1 && !updated) return size + unknownFieldsSize;

            lock (M1BluetoothLogDataResponseSyncLock)
            {
                size = 0;

                size += computeBytesSize(1, this.requestId);
                // This uses the same int cast as Write, so the size is computed from the same
                // value that will be emitted.
                size += computeUInt32Size(2, (int)this.dataBlock);
                size += computeBytesSize(3, this.data);
                memoizedSerializedSize = size;
                // Clearing updated inside the lock pairs the cached size with the field values it
                // was computed from.
                updated = false;
            }
            return size + unknownFieldsSize;
        }

        #endregion
        public sealed class M1BluetoothLogDataResponseBuilder : MessageBuilder<M1BluetoothLogDataResponse>
        {
            protected override M1BluetoothLogDataResponse Parse(CodedInputStream input)
            { return ParseM1BluetoothLogDataResponse(input); }
        }

        public static M1BluetoothLogDataResponse ParseM1BluetoothLogDataResponse(byte[] bytes)
        {
            return ParseM1BluetoothLogDataResponse(CodedInputStream.newInstance(bytes));
        }

        public static M1BluetoothLogDataResponse ParseM1BluetoothLogDataResponse(byte[] bytes, int offset, int length)
        {
            return ParseM1BluetoothLogDataResponse(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static M1BluetoothLogDataResponse ParseM1BluetoothLogDataResponse(Stream stream)
        {
            return ParseM1BluetoothLogDataResponse(CodedInputStream.newInstance(stream));
        }

        private static M1BluetoothLogDataResponse ParseM1BluetoothLogDataResponse(CodedInputStream input)
        {
            M1BluetoothLogDataResponse message = new M1BluetoothLogDataResponse();

            int tag;
            while ((tag = input.readTag()) != 0)
            {
                switch (tag)
                {
                    // Tag 10 = (1 << 3) | 2: field 1 as length-delimited bytes.
                    case 10:
                        message.requestId = input.readBytes();
                        break;
                    // Tag 16 = (2 << 3) | 0: field 2 as a varint. The int result is cast back to
                    // uint, restoring the bits Write passed in.
                    case 16:
                        message.dataBlock = (uint)input.readUInt32();
                        break;
                    // Tag 26 = (3 << 3) | 2: field 3 as length-delimited bytes.
                    case 26:
                        message.data = input.readBytes();
                        break;
                    default:
                        {
                            // Any other tag, including one of these field numbers under a
                            // different wire type, goes to the base class as an unknown field.
                            message.ParseUnknownField(tag, input);
                            break;
                        }
                }
            }

            return message;
        }
    }
}

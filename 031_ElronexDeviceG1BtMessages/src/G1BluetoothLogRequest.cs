/*
 * Models a log request carrying a request id as field 1 and a single embedded device as field 2.
 * It uses the same size-then-write serialisation and tag-driven parsing as the other messages
 * here. Setters mark the object updated so SerializedSize recomputes its memoized size. WriteTo,
 * WriteDelimitedTo and both GetBytes methods all route through SerializedSize and Write under one
 * static lock shared by every instance. SkipSetTime is a plain property that neither Write nor the
 * parser touches, so it never travels on the wire.
 */
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages {
    // Message class: G1BluetoothLogRequest
    public class G1BluetoothLogRequest : Message {
        private readonly static object G1BluetoothLogRequestSyncLock = new object();

        private bool updated = false;
        public const int REQUESTID_FIELD_NUMBER = 1;
        private byte[] m_requestId = null;
        public const int DEVICE_FIELD_NUMBER = 2;
        /// <summary>
        /// A single embedded message, unlike the device list in the firmware program request. Null
        /// means unset.
        /// </summary>
        private G1BluetoothDevice m_device = null;
        /// <summary>
        /// Not serialised: Write, SerializedSize and the parser ignore it, so a parsed instance
        /// always has false here.
        /// </summary>
        public bool SkipSetTime { get; set; }

        public bool HasRequestId {
            get { return m_requestId != null; }
        }
        public byte[] requestId {
            // An unset id yields an empty array, so field 1 is always emitted, as a zero-length
            // byte string when unset.
            get { return m_requestId ?? new byte[]{}; }
            set { lock (G1BluetoothLogRequestSyncLock) { if (m_requestId != value) { m_requestId = value; updated = true; } } }
        }

        public bool HasDevice {
            get { return m_device != null; }
        }
        public G1BluetoothDevice device {
            get { return m_device; }
            // Reference comparison: assigning the same device object again does not mark the
            // message updated, and edits inside that device are not seen by this flag.
            set { lock (G1BluetoothLogRequestSyncLock) { if (m_device != value) { m_device = value; updated = true; } } }
        }

        public override void WriteTo(Stream output) {
            lock (G1BluetoothLogRequestSyncLock) {
                int size = this.SerializedSize(); // Cache serialized size
                var codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address) {
            lock (G1BluetoothLogRequestSyncLock) {
                // Example: a 10-byte body and address 200, whose varint needs 2 bytes, give size
                // 12. The prefix for 12 is 1 byte, so the buffer is 13 bytes.
                int size = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                int totalBufferSize = size;
                totalBufferSize += CodedOutputStream.computeInt32SizeNoTag(size);
                var codedOutput = CodedOutputStream.newInstance(output, totalBufferSize);
                codedOutput.writeInt32NoTag(size);
                codedOutput.writeUInt32NoTag(address);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }

        public override byte[] GetBytes() {
            lock (G1BluetoothLogRequestSyncLock) {
                byte[] result;
                using (var memStream = new MemoryStream()) {
                    this.WriteTo(memStream);
                    // Rewind so the copy starts from the first byte WriteTo wrote.
                    memStream.Seek(0, SeekOrigin.Begin);
                    result = new byte[memStream.Length];
                    memStream.Read(result, 0, (int)memStream.Length);
                }
                return result;
            }
        }

        public override byte[] GetBytesDelimited(int address) {
            lock (G1BluetoothLogRequestSyncLock) {
                byte[] result;
                using (var memStream = new MemoryStream()) {
                    this.WriteDelimitedTo(memStream, address);
                    memStream.Seek(0, SeekOrigin.Begin);
                    result = new byte[memStream.Length];
                    memStream.Read(result, 0, (int)memStream.Length);
                }
                return result;
            }
        }

        protected override void Write(CodedOutputStream output) {
            lock (G1BluetoothLogRequestSyncLock) {
                // Both known fields are written unconditionally, in field order 1 then 2.
                output.writeBytes(1, this.requestId);
                output.writeMessage(2, (Message)this.device);
                this.WriteUnknownFields(output);
            }
        }

        protected override int SerializedSize() {
            int unkminedSerializedSize = this.UnknownFieldsSerializedSize;
            int cachedRetSize = this.memoizedSerializedSize;
            // -1 means never sized. The cached path skips the lock.
            if ((cachedRetSize != -1) && !this.updated)
                return cachedRetSize + unkminedSerializedSize;

            lock (G1BluetoothLogRequestSyncLock) {
                int calcRetSize = 0;
                // Must mirror Write field for field, because WriteTo creates its buffer from this
                // total.
                calcRetSize += CodedOutputStream.computeBytesSize(1, this.requestId);
                calcRetSize += CodedOutputStream.computeMessageSize(2, (Message)this.device);

                this.memoizedSerializedSize = calcRetSize; // Cache the serialized size for later use
                this.updated = false;
                return calcRetSize + unkminedSerializedSize;
            }
        }

        // Method to deserialize G1BluetoothLogRequest
        public static G1BluetoothLogRequest ParseG1BluetoothLogRequest(byte[] bytes) {
            return ParseG1BluetoothLogRequest(CodedInputStream.newInstance(bytes));
        }

        public static G1BluetoothLogRequest ParseG1BluetoothLogRequest(byte[] bytes, int offset, int length) {
            return ParseG1BluetoothLogRequest(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static G1BluetoothLogRequest ParseG1BluetoothLogRequest(Stream stream) {
            return ParseG1BluetoothLogRequest(CodedInputStream.newInstance(stream));
        }

        private static G1BluetoothLogRequest ParseG1BluetoothLogRequest(CodedInputStream input) {
            G1BluetoothLogRequest value = new G1BluetoothLogRequest();
            // Tag 10 is field 1 with length-delimited wire type (1 << 3 | 2), and tag 18 is field
            // 2 likewise. A second device entry replaces the first.
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
                switch (tag) {
                case 10: {
                    value.requestId = input.readBytes();
                    break;
                }
                case 18: {
                    value.device = input.readMessage<G1BluetoothDevice>(new G1BluetoothDevice.G1BluetoothDeviceBuilder());
                    break;
                }
                default: {
                    // Unrecognised tags are handed to ParseUnknownField, whose size SerializedSize
                    // adds outside the cache.
                    value.ParseUnknownField(tag, input);
                    break;
                }
                }

            return value;
        }

        /// <summary>
        /// Lets enclosing messages parse an embedded log request through readMessage.
        /// </summary>
        public sealed class G1BluetoothLogRequestBuilder : MessageBuilder<G1BluetoothLogRequest> {
            protected override G1BluetoothLogRequest Parse(CodedInputStream input) {
                return ParseG1BluetoothLogRequest(input);
            }
        }

        /// <summary>
        /// -1 until SerializedSize first runs.
        /// </summary>
        private int memoizedSerializedSize = -1; // Initialize memoizedSerializedSize
    }
}

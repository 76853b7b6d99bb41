/*
 * Describes one firmware file to transfer and is nested inside the firmware program request's
 * transfer list. It carries a 64-bit size, a number of parts, a file number and a FirmwareType,
 * serialised as fields 1 to 4. Setters mark the object updated so SerializedSize recomputes, and
 * WriteTo sizes first and then calls Write with the same field set. Parsing maps varint tags 8,
 * 16, 24 and 32 back onto the setters. isExtraCM is a plain property kept only in memory; it is
 * neither written nor parsed.
 */
using System;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages {
    // Message class: G1FirmwareTransferRequest
    public class G1FirmwareTransferRequest : Message {
        private readonly static object G1FirmwareTransferRequestSyncLock = new object();

        private bool updated = false;
        public const int FIRMWARESIZE_FIELD_NUMBER = 1;
        private long? m_firmwareSize = null;
        /// <summary>
        /// Not part of the wire format, so a parsed instance always starts with false here.
        /// </summary>
        public bool isExtraCM { get; set; }
        public const int NUMBEROFPARTS_FIELD_NUMBER = 2;
        private int? m_numberOfParts = null;
        public const int FILENUMBER_FIELD_NUMBER = 3;
        private int? m_fileNumber = null;
        public const int TYPE_FIELD_NUMBER = 4;
        /// <summary>
        /// Null means unset; the getter then reports FirmwareType_None.
        /// </summary>
        private FirmwareType? m_type = null;

        #region FirmwareType Enum
        // Enum: FirmwareType
        public enum FirmwareType {
            /// <summary>
            /// Also what the type getter returns when no type was set, so an unset type and an
            /// explicit None serialise identically.
            /// </summary>
            FirmwareType_None = 0,
            FirmwareType_CM = 1,
            FirmwareType_SSM = 2,
            FirmwareType_PM = 3,
            FirmwareType_CM_Graphics = 4,
            FirmwareType_TIC = 5,
            FirmwareType_TIC_Data = 6,
        }
        #endregion

        public bool HasFirmwareSize {
            get { return m_firmwareSize != null; }
        }
        public long firmwareSize {
            get { return m_firmwareSize ?? 0L; }
            // Lifted comparison: an unset size differs from every long, so assigning 0 sets
            // HasFirmwareSize.
            set { lock (G1FirmwareTransferRequestSyncLock) { if (m_firmwareSize != value) { m_firmwareSize = value; updated = true; } } }
        }

        public bool HasNumberOfParts {
            get { return m_numberOfParts != null; }
        }
        public int numberOfParts {
            get { return m_numberOfParts ?? 0; }
            set { lock (G1FirmwareTransferRequestSyncLock) { if (m_numberOfParts != value) { m_numberOfParts = value; updated = true; } } }
        }

        public bool HasFileNumber {
            get { return m_fileNumber != null; }
        }
        public int fileNumber {
            get { return m_fileNumber ?? 0; }
            set { lock (G1FirmwareTransferRequestSyncLock) { if (m_fileNumber != value) { m_fileNumber = value; updated = true; } } }
        }

        public bool HasType {
            get { return m_type != null; }
        }
        public FirmwareType type {
            get { return m_type ?? FirmwareType.FirmwareType_None; }
            set { lock (G1FirmwareTransferRequestSyncLock) { if (m_type != value) { m_type = value; updated = true; } } }
        }

        public override void WriteTo(Stream output) {
            lock (G1FirmwareTransferRequestSyncLock) {
                int size = this.SerializedSize(); // Cache serialized size
                var codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address) {
            lock (G1FirmwareTransferRequestSyncLock) {
                // Example: a 12-byte body and address 1 give size 13, a 1-byte prefix and a
                // 14-byte buffer.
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
            lock (G1FirmwareTransferRequestSyncLock) {
                byte[] result;
                using (var memStream = new MemoryStream()) {
                    this.WriteTo(memStream);
                    // Rewind so Read copies from the start.
                    memStream.Seek(0, SeekOrigin.Begin);
                    result = new byte[memStream.Length];
                    memStream.Read(result, 0, (int)memStream.Length);
                }
                return result;
            }
        }

        public override byte[] GetBytesDelimited(int address) {
            lock (G1FirmwareTransferRequestSyncLock) {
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
            lock (G1FirmwareTransferRequestSyncLock) {
                // All four fields are always written, with defaults 0 and FirmwareType_None when
                // unset, so the Has properties do not affect the output.
                output.writeInt64(1, this.firmwareSize);
                output.writeInt32(2, this.numberOfParts);
                output.writeInt32(3, this.fileNumber);
                // The enum goes out as its underlying int, a varint under field 4.
                output.writeEnum(4, (int)this.type);
                this.WriteUnknownFields(output);
            }
        }

        protected override int SerializedSize() {
            int unkminedSerializedSize = this.UnknownFieldsSerializedSize;
            // -1 means never sized. The fast path reads the cache without locking.
            int cachedRetSize = this.memoizedSerializedSize;
            if ((cachedRetSize != -1) && !this.updated)
                return cachedRetSize + unkminedSerializedSize;

            lock (G1FirmwareTransferRequestSyncLock) {
                int calcRetSize = 0;
                // Each term must match the corresponding write in Write. A varint carries 7 data
                // bits per byte, so a firmwareSize of 300 takes a 1-byte tag plus 2 value bytes, 3
                // in all.
                calcRetSize += CodedOutputStream.computeInt64Size(1, this.firmwareSize);
                calcRetSize += CodedOutputStream.computeInt32Size(2, this.numberOfParts);
                calcRetSize += CodedOutputStream.computeInt32Size(3, this.fileNumber);
                calcRetSize += CodedOutputStream.computeEnumSize(4, (int)this.type);

                this.memoizedSerializedSize = calcRetSize; // Cache the serialized size for later use
                this.updated = false;
                return calcRetSize + unkminedSerializedSize;
            }
        }

        // Method to deserialize G1FirmwareTransferRequest
        public static G1FirmwareTransferRequest ParseG1FirmwareTransferRequest(byte[] bytes) {
            return ParseG1FirmwareTransferRequest(CodedInputStream.newInstance(bytes));
        }

        public static G1FirmwareTransferRequest ParseG1FirmwareTransferRequest(byte[] bytes, int offset, int length) {
            return ParseG1FirmwareTransferRequest(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static G1FirmwareTransferRequest ParseG1FirmwareTransferRequest(Stream stream) {
            return ParseG1FirmwareTransferRequest(CodedInputStream.newInstance(stream));
        }

        private static G1FirmwareTransferRequest ParseG1FirmwareTransferRequest(CodedInputStream input) {
            G1FirmwareTransferRequest value = new G1FirmwareTransferRequest();
            // Each tag is the field number << 3 with wire type 0 (varint), so 8, 16, 24 and 32 are
            // fields 1 to 4. The loop stops when readTag returns 0.
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
                switch (tag) {
                case 8: {
                    value.firmwareSize = input.readInt64();
                    break;
                }
                case 16: {
                    value.numberOfParts = input.readInt32();
                    break;
                }
                case 24: {
                    value.fileNumber = input.readInt32();
                    break;
                }
                case 32: {
                    // The cast accepts any integer, so a value outside FirmwareType is stored as
                    // is rather than rejected.
                    value.type = (FirmwareType)input.readEnum();
                    break;
                }
                default: {
                    // Unrecognised tags go to ParseUnknownField, including fields 1 to 4 sent with
                    // another wire type.
                    value.ParseUnknownField(tag, input);
                    break;
                }
                }

            return value;
        }

        /// <summary>
        /// Used as the builder in the firmware program request's readMessage call for field 6.
        /// </summary>
        public sealed class G1FirmwareTransferRequestBuilder : MessageBuilder<G1FirmwareTransferRequest> {
            protected override G1FirmwareTransferRequest Parse(CodedInputStream input) {
                return ParseG1FirmwareTransferRequest(input);
            }
        }

        /// <summary>
        /// -1 until the first SerializedSize call.
        /// </summary>
        private int memoizedSerializedSize = -1; // Initialize memoizedSerializedSize
    }
}

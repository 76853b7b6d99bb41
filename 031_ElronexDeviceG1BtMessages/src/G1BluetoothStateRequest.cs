/*
 * Represents a state request with no fields of its own, so its serialised form holds only whatever
 * unknown fields parsing kept. It follows the same pattern as the sibling messages: it sizes
 * through SerializedSize before Write and parses tags in a loop. All of this runs under a static
 * lock shared by every instance.
 */
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages {
    // Message class: G1BluetoothStateRequest
    public class G1BluetoothStateRequest : Message {
        private readonly static object G1BluetoothStateRequestSyncLock = new object();

        /// <summary>
        /// Nothing in this class sets it to true. After the first SerializedSize call, the cached
        /// known-field size of 0 is always reused.
        /// </summary>
        private bool updated = false;

        public override void WriteTo(Stream output) {
            lock (G1BluetoothStateRequestSyncLock) {
                int size = this.SerializedSize(); // Cache serialized size
                var codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address) {
            lock (G1BluetoothStateRequestSyncLock) {
                // With no known fields, size is the unknown-field size plus the address varint
                // length. Example: with an unknown-field size of 0 and address 5, size is 1, the
                // prefix is 1 byte, and the 2-byte buffer holds 1 then 5.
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
            lock (G1BluetoothStateRequestSyncLock) {
                byte[] result;
                using (var memStream = new MemoryStream()) {
                    this.WriteTo(memStream);
                    // Rewind so the copy starts from the first written byte.
                    memStream.Seek(0, SeekOrigin.Begin);
                    result = new byte[memStream.Length];
                    memStream.Read(result, 0, (int)memStream.Length);
                }
                return result;
            }
        }

        public override byte[] GetBytesDelimited(int address) {
            lock (G1BluetoothStateRequestSyncLock) {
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
            lock (G1BluetoothStateRequestSyncLock) {
                // Unknown fields are the only content written.
                this.WriteUnknownFields(output);
            }
        }

        protected override int SerializedSize() {
            int unkminedSerializedSize = this.UnknownFieldsSerializedSize;
            int cachedRetSize = this.memoizedSerializedSize;
            if ((cachedRetSize != -1) && !this.updated)
                return cachedRetSize + unkminedSerializedSize;

            lock (G1BluetoothStateRequestSyncLock) {
                // There are no known fields, so the memoized part is always 0 and the result
                // equals the unknown-field size.
                int calcRetSize = 0;

                this.memoizedSerializedSize = calcRetSize; // Cache the serialized size for later use
                this.updated = false;
                return calcRetSize + unkminedSerializedSize;
            }
        }

        // Method to deserialize G1BluetoothStateRequest
        public static G1BluetoothStateRequest ParseG1BluetoothStateRequest(byte[] bytes) {
            return ParseG1BluetoothStateRequest(CodedInputStream.newInstance(bytes));
        }

        public static G1BluetoothStateRequest ParseG1BluetoothStateRequest(byte[] bytes, int offset, int length) {
            return ParseG1BluetoothStateRequest(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static G1BluetoothStateRequest ParseG1BluetoothStateRequest(Stream stream) {
            return ParseG1BluetoothStateRequest(CodedInputStream.newInstance(stream));
        }

        private static G1BluetoothStateRequest ParseG1BluetoothStateRequest(CodedInputStream input) {
            G1BluetoothStateRequest value = new G1BluetoothStateRequest();
            // Every tag, whatever its number, goes to ParseUnknownField. The loop stops when
            // readTag returns 0.
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
                switch (tag) {
                default: {
                    value.ParseUnknownField(tag, input);
                    break;
                }
                }

            return value;
        }

        /// <summary>
        /// Parses an embedded state request for enclosing messages' readMessage calls.
        /// </summary>
        public sealed class G1BluetoothStateRequestBuilder : MessageBuilder<G1BluetoothStateRequest> {
            protected override G1BluetoothStateRequest Parse(CodedInputStream input) {
                return ParseG1BluetoothStateRequest(input);
            }
        }

        /// <summary>
        /// Starts at -1 and becomes 0 on the first sizing.
        /// </summary>
        private int memoizedSerializedSize = -1; // Initialize memoizedSerializedSize
    }
}

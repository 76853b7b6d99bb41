/*
 * Holds a firmware-programming request and converts it to and from a protobuf-style wire format.
 * The request is made of an optional request id, a list of devices, a part size, a list of
 * firmware transfer requests and an optional reset timeout. Setters and list mutators mark the
 * object updated, so SerializedSize recomputes its memoized byte count. WriteTo and
 * WriteDelimitedTo size the message first and then call Write, which must emit exactly the fields
 * SerializedSize counted, in the same order. Parsing reads tags until readTag returns 0 and routes
 * each field through the same setters and Add methods. All locking uses one static object shared
 * by every instance; C# locks are re-entrant, so the nested calls from GetBytes down to Write do
 * not block.
 */
using System;
using System.IO;
using System.Collections.Generic;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages {
    // Message class: G1BluetoothFirmwareProgramRequest
    public class G1BluetoothFirmwareProgramRequest : Message {
        /// <summary>
        /// Static, so one lock serialises access across all instances of this class, not per
        /// object.
        /// </summary>
        private readonly static object G1BluetoothFirmwareProgramRequestSyncLock = new object();

        /// <summary>
        /// Set by every setter, Add, Remove and Clear method and by TransferList, and cleared only
        /// in SerializedSize after it recomputes. Changes made inside a contained device or
        /// transfer message do not set it.
        /// </summary>
        private bool updated = false;
        public const int REQUESTID_FIELD_NUMBER = 1;
        /// <summary>
        /// Null means unset. HasRequestId tests this, while the getter substitutes an empty array.
        /// </summary>
        private byte[] m_requestId = null;
        public const int DEVICE_FIELD_NUMBER = 2;
        private readonly List<G1BluetoothDevice> m_device = new List<G1BluetoothDevice>();
        public const int PARTSIZE_FIELD_NUMBER = 5;
        /// <summary>
        /// Nullable so that HasPartSize can tell an explicit 0 apart from a value that was never
        /// set.
        /// </summary>
        private int? m_partSize = null;
        public const int FILETRANSFERS_FIELD_NUMBER = 6;
        private readonly List<G1FirmwareTransferRequest> m_fileTransfers = new List<G1FirmwareTransferRequest>();
        public const int RESETTIMEOUT_FIELD_NUMBER = 10;
        private int? m_resetTimeout = null;

        /// <summary>
        /// TransferList returns the live list, so adding to it bypasses AddFileTransfersItem;
        /// reading it sets updated so the cached size is recomputed.
        /// </summary>
        public List<G1FirmwareTransferRequest> TransferList { get { lock (G1BluetoothFirmwareProgramRequestSyncLock) { updated = true; } return m_fileTransfers; } }

        public bool HasRequestId {
            get { return m_requestId != null; }
        }
        public byte[] requestId {
            // Returns a fresh empty array when unset, so Write and SerializedSize still emit field
            // 1, as a zero-length byte string.
            get { return m_requestId ?? new byte[]{}; }
            // Compares references, not contents: assigning a different array with equal bytes
            // still marks the message updated.
            set { lock (G1BluetoothFirmwareProgramRequestSyncLock) { if (m_requestId != value) { m_requestId = value; updated = true; } } }
        }

        public IEnumerable<G1BluetoothDevice> device {
            // Returns the backing list itself, typed only as IEnumerable, so the caller sees later
            // additions and removals.
            get { return m_device; }
        }
        public bool HasDevice {
            get { return m_device.Count > 0; }
        }
        public void AddDeviceItem(G1BluetoothDevice item) {
            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                m_device.Add(item);
                updated = true;
            }
        }
        public void RemoveDeviceItem(G1BluetoothDevice item) {
            // List.Remove deletes only the first item equal to the argument. An absent item leaves
            // updated untouched.
            if (m_device.Contains(item)) {
                lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                    m_device.Remove(item);
                    updated = true;
                }
            }
        }
        public G1BluetoothDevice GetDeviceAtIndex(int index) {
            // Throws IndexOutOfRangeException when index is at or past Count.
            if (m_device.Count > index)
                return m_device[index];
            throw new IndexOutOfRangeException();
        }
        public void ClearDevice() {
            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                m_device.Clear();
                updated = true;
            }
        }

        public bool HasPartSize {
            get { return m_partSize != null; }
        }
        public int partSize {
            get { return m_partSize ?? 0; }
            // The int? comparison treats null as different from every int, so assigning 0 to an
            // unset field stores 0 and makes HasPartSize true.
            set { lock (G1BluetoothFirmwareProgramRequestSyncLock) { if (m_partSize != value) { m_partSize = value; updated = true; } } }
        }

        public IEnumerable<G1FirmwareTransferRequest> fileTransfers {
            get { return m_fileTransfers; }
        }
        public bool HasFileTransfers {
            get { return m_fileTransfers.Count > 0; }
        }
        public void AddFileTransfersItem(G1FirmwareTransferRequest item) {
            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                m_fileTransfers.Add(item);
                updated = true;
            }
        }
        public void RemoveFileTransfersItem(G1FirmwareTransferRequest item) {
            if (m_fileTransfers.Contains(item)) {
                lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                    m_fileTransfers.Remove(item);
                    updated = true;
                }
            }
        }
        public G1FirmwareTransferRequest GetFileTransfersAtIndex(int index) {
            if (m_fileTransfers.Count > index)
                return m_fileTransfers[index];
            throw new IndexOutOfRangeException();
        }
        public void ClearFileTransfers() {
            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                m_fileTransfers.Clear();
                updated = true;
            }
        }

        public bool HasResetTimeout {
            get { return m_resetTimeout != null; }
        }
        /// <summary>
        /// Returning to null removes field 10 from both the size and the output. Setting 0 instead
        /// still writes it.
        /// </summary>
        public void ClearResetTimeout() {
            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                m_resetTimeout = null;
                updated = true;
            }
        }
        public int resetTimeout {
            get { return m_resetTimeout ?? 0; }
            set { lock (G1BluetoothFirmwareProgramRequestSyncLock) { if (m_resetTimeout != value) { m_resetTimeout = value; updated = true; } } }
        }

        public override void WriteTo(Stream output) {
            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                int size = this.SerializedSize(); // Cache serialized size
                // The size is given to the coded stream as its buffer size, so it must match what
                // Write emits.
                var codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address) {
            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                // The length prefix covers the address varint plus the message body. Example: a
                // 20-byte body and address 3 give size 20 + 1 = 21; the prefix for 21 takes 1
                // byte, so the buffer is 22 bytes, laid out as prefix, address, body.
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
            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                byte[] result;
                using (var memStream = new MemoryStream()) {
                    this.WriteTo(memStream);
                    // WriteTo leaves the position at the end, so rewind before copying the whole
                    // stream into the array.
                    memStream.Seek(0, SeekOrigin.Begin);
                    result = new byte[memStream.Length];
                    memStream.Read(result, 0, (int)memStream.Length);
                }
                return result;
            }
        }
        public override byte[] GetBytesDelimited(int address) {
            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                byte[] result;
                using (var memStream = new MemoryStream()) {
                    // Same copy as GetBytes, but the bytes start with the length prefix and the
                    // address.
                    this.WriteDelimitedTo(memStream, address);
                    memStream.Seek(0, SeekOrigin.Begin);
                    result = new byte[memStream.Length];
                    memStream.Read(result, 0, (int)memStream.Length);
                }
                return result;
            }
        }

        protected override void Write(CodedOutputStream output) {
            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                // Fields are written in ascending field number order: 1, 2, 5, 6, 10. requestId
                // and partSize are always written, using their empty or zero defaults when unset.
                output.writeBytes(1, this.requestId);
                // Each device becomes its own field 2 entry, one per list item, in list order.
                foreach (G1BluetoothDevice field in this.m_device) {
                    output.writeMessage(2, (Message)field);
                }
                output.writeInt32(5, this.partSize);
                foreach (G1FirmwareTransferRequest field in this.m_fileTransfers) {
                    output.writeMessage(6, (Message)field);
                }
                // Only field 10 is conditional. HasResetTimeout is true once any value, including
                // 0, has been assigned.
                if (this.HasResetTimeout) {
                    output.writeInt32(G1BluetoothFirmwareProgramRequest.RESETTIMEOUT_FIELD_NUMBER, this.resetTimeout);
                }
                // Unknown fields kept from parsing follow the known ones.
                this.WriteUnknownFields(output);
            }
        }

        protected override int SerializedSize() {
            // The unknown-field size is added on every call outside the cache, so only the
            // known-field total is memoized.
            int unkminedSerializedSize = this.UnknownFieldsSerializedSize;
            int cachedRetSize = this.memoizedSerializedSize;
            // -1 means never computed. This fast path reads the cache without taking the lock.
            if ((cachedRetSize != -1) && !this.updated)
                return cachedRetSize + unkminedSerializedSize;

            lock (G1BluetoothFirmwareProgramRequestSyncLock) {
                int calcRetSize = 0;
                // Must count exactly the fields and defaults that Write emits, since WriteTo sizes
                // the output buffer from this total.
                calcRetSize += CodedOutputStream.computeBytesSize(1, this.requestId);
                foreach (G1BluetoothDevice field in this.m_device) {
                    calcRetSize += CodedOutputStream.computeMessageSize(2, (Message)field);
                }
                calcRetSize += CodedOutputStream.computeInt32Size(5, this.partSize);
                foreach (G1FirmwareTransferRequest field in this.m_fileTransfers) {
                    calcRetSize += CodedOutputStream.computeMessageSize(6, (Message)field);
                }
                if (this.HasResetTimeout) {
                    calcRetSize += CodedOutputStream.computeInt32Size(G1BluetoothFirmwareProgramRequest.RESETTIMEOUT_FIELD_NUMBER, this.resetTimeout);
                }

                this.memoizedSerializedSize = calcRetSize; // Cache the serialized size for later use
                // Clearing the flag here is what lets the next call take the cached path.
                this.updated = false;
                return calcRetSize + unkminedSerializedSize;
            }
        }

        // Method to deserialize G1BluetoothFirmwareProgramRequest
        public static G1BluetoothFirmwareProgramRequest ParseG1BluetoothFirmwareProgramRequest(byte[] bytes) {
            return ParseG1BluetoothFirmwareProgramRequest(CodedInputStream.newInstance(bytes));
        }

        public static G1BluetoothFirmwareProgramRequest ParseG1BluetoothFirmwareProgramRequest(byte[] bytes, int offset, int length) {
            return ParseG1BluetoothFirmwareProgramRequest(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static G1BluetoothFirmwareProgramRequest ParseG1BluetoothFirmwareProgramRequest(Stream stream) {
            return ParseG1BluetoothFirmwareProgramRequest(CodedInputStream.newInstance(stream));
        }

        private static G1BluetoothFirmwareProgramRequest ParseG1BluetoothFirmwareProgramRequest(CodedInputStream input) {
            G1BluetoothFirmwareProgramRequest value = new G1BluetoothFirmwareProgramRequest();
            // readTag returns 0 at end of input, which ends the loop. Each tag is the field number
            // shifted left by 3 plus the wire type. So 10 is field 1 length-delimited, 40 is field
            // 5 varint (5 << 3 | 0), and 80 is field 10 varint.
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
                switch (tag) {
                case 10: {
                    // A repeated scalar tag overwrites the earlier value. Each setter also marks
                    // the message updated, so the first sizing recomputes.
                    value.requestId = input.readBytes();
                    break;
                }
                case 18: {
                    // Each tag 18 appends one device, so repeated entries keep their wire order.
                    value.AddDeviceItem(input.readMessage<G1BluetoothDevice>(new G1BluetoothDevice.G1BluetoothDeviceBuilder()));
                    break;
                }
                case 40: {
                    value.partSize = input.readInt32();
                    break;
                }
                case 50: {
                    value.AddFileTransfersItem(input.readMessage<G1FirmwareTransferRequest>(new G1FirmwareTransferRequest.G1FirmwareTransferRequestBuilder()));
                    break;
                }
                case 80: {
                    value.resetTimeout = input.readInt32();
                    break;
                }
                default: {
                    // Any tag not matched above goes to ParseUnknownField. This includes a known
                    // field number arriving with an unexpected wire type, such as 41 for field 5.
                    value.ParseUnknownField(tag, input);
                    break;
                }
                }

            return value;
        }

        /// <summary>
        /// Lets other messages' readMessage calls parse an embedded
        /// G1BluetoothFirmwareProgramRequest through the same private parser.
        /// </summary>
        public sealed class G1BluetoothFirmwareProgramRequestBuilder : MessageBuilder<G1BluetoothFirmwareProgramRequest> {
            protected override G1BluetoothFirmwareProgramRequest Parse(CodedInputStream input) {
                return ParseG1BluetoothFirmwareProgramRequest(input);
            }
        }

        /// <summary>
        /// -1 marks the size as not yet computed; SerializedSize replaces it with the known-field
        /// total.
        /// </summary>
        private int memoizedSerializedSize = -1; // Initialize memoizedSerializedSize
    }
}

/*
 * Carries the result of a Bluetooth device scan, which is a status plus a repeated list of device
 * sub-messages, and turns it to and from protobuf wire bytes with the VarintEncodingBase coded
 * streams. Every setter and list method sets updated under the lock, which makes SerializedSize
 * recompute its cached size. The writers always size first and then call Write, and the GetBytes
 * methods run those writers into a MemoryStream. Parsing reads tags until it gets 0 and fills a
 * new instance through the same public setters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
    ///<summary>to be sent when b/t find scan completes </summary>
    public class G1BluetoothFindDevicesCompleteResponse : Message
    {
        #region STATUS
        /// <summary>
        /// Status is field 1 encoded as a varint, so its wire tag is 1 &lt;&lt; 3 | 0 = 8, which is
        /// the case the parser matches.
        /// </summary>
        public const int STATUS_FIELD_NUMBER = 1;
        /// <summary>
        /// Null means the status was never set: HasStatus reports that, while the getter returns
        /// None.
        /// </summary>
        private OperationStatus? m_status = null;
        public bool HasStatus { get { return m_status != null; } }
        public OperationStatus status
        {
            get { return m_status ?? OperationStatus.None; }
            set
            {
                // Assigning the value already held leaves updated untouched, so the cached size is
                // kept.
                if (m_status != value)
                {
                    lock (G1BluetoothFindDevicesCompleteResponseSyncLock)
                    {
                        m_status = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        #region DEVICES
        public const int DEVICES_FIELD_NUMBER = 2;
        /// <summary>
        /// The methods below change this list and set updated, so the cached size is recomputed.
        /// </summary>
        private readonly List<G1BluetoothDevice> m_devices = new List<G1BluetoothDevice>();
        public IEnumerable<G1BluetoothDevice> devices { get { return m_devices; } }
        public bool HasDevices { get { return m_devices.Count > 0; } }
        public void AddDevicesItem(G1BluetoothDevice item)
        {
            lock (G1BluetoothFindDevicesCompleteResponseSyncLock)
            {
                m_devices.Add(item);
                updated = true;
            }
        }
        public void RemoveDevicesItem(G1BluetoothDevice item)
        {
            // Removes only the first equal entry, and leaves updated as it was when the item is
            // absent.
            if (m_devices.Contains(item))
            {
                lock (G1BluetoothFindDevicesCompleteResponseSyncLock)
                {
                    m_devices.Remove(item);
                    updated = true;
                }
            }
        }
            public G1BluetoothDevice GetDevicesAtIndex(int index)
            {
                // An index at or past Count throws IndexOutOfRangeException here; a negative index
                // passes this check, and the list indexer then throws ArgumentOutOfRangeException.
                if(m_devices.Count > index)
                {
                    return m_devices[index];
                }
                throw new IndexOutOfRangeException();
            }
            
        public void ClearDevices()
        {
            lock (G1BluetoothFindDevicesCompleteResponseSyncLock)
            {
                m_devices.Clear();
                updated = true;
            }
        }
        #endregion
        public override void WriteTo(Stream output)
        {
            lock (G1BluetoothFindDevicesCompleteResponseSyncLock)
            {
                // The coded stream is sized from SerializedSize before Write fills it; C# locks
                // are reentrant, so the nested locks in those calls do not block this thread.
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (G1BluetoothFindDevicesCompleteResponseSyncLock)
            {
                // The frame is a length varint, then the address varint, then the body, and the
                // length counts the address: a 5-byte body with address 3 gives size 6 and 7 bytes
                // in all.
                int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                int messageSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, messageSize);
                codedOutput.writeInt32NoTag(size);
                codedOutput.writeUInt32NoTag(address);
                this.Write(codedOutput);
                codedOutput.flush();
            }
        }
        public override byte[] GetBytes()
        {
            lock (G1BluetoothFindDevicesCompleteResponseSyncLock)
            {
                byte[] data;
                using (MemoryStream ms = new MemoryStream())
                {
                    this.WriteTo(ms);
                    // Rewinds after writing so Read copies from the first byte into an array the
                    // full length of the stream.
                    ms.Seek(0, SeekOrigin.Begin);
                    data = new byte[ms.Length];
                    ms.Read(data, 0, (int)ms.Length);
                }
                return data;
            }
        }
        public override byte[] GetBytesDelimited(int address)
        {
            lock (G1BluetoothFindDevicesCompleteResponseSyncLock)
            {
                byte[] data;
                using (MemoryStream ms = new MemoryStream())
                {
                    this.WriteDelimitedTo(ms, address);
                    ms.Seek(0, SeekOrigin.Begin);
                    data = new byte[ms.Length];
                    ms.Read(data, 0, (int)ms.Length);
                }
                return data;
            }
        }
        protected override void Write(CodedOutputStream output)
        {
            lock (G1BluetoothFindDevicesCompleteResponseSyncLock)
            {
                // Status is written even when unset, as None (0), so unset and None produce the
                // same bytes. Each device follows as a length-delimited field 2 entry, and any
                // unknown fields kept from parsing come last.
                output.writeEnum(1, (int)status);
                foreach (G1BluetoothDevice item in m_devices)
                {
                    output.writeMessage(2, (Message)item);
                }
                WriteUnknownFields(output);
            }
        }
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int serialized = memoizedSerializedSize;
            // -1 means no size is cached yet; otherwise the cache stands until updated is set. The
            // unknown-field size is added on every call and never cached.
            if ((serialized != -1) & !updated)
            {
                return serialized + unknownFieldsSerializedSize;
            }
            lock (G1BluetoothFindDevicesCompleteResponseSyncLock)
            {
                serialized = 0;
                serialized += CodedOutputStream.computeEnumSize(1, (int)status);
                foreach (G1BluetoothDevice item in m_devices)
                {
                    serialized += CodedOutputStream.computeMessageSize(2, (Message)item);
                }
                memoizedSerializedSize = serialized;
                updated = false;
            }
            return serialized + unknownFieldsSerializedSize;
        }

        public static G1BluetoothFindDevicesCompleteResponse ParseG1BluetoothFindDevicesCompleteResponse(
            byte[] bytes)
        {
            return ParseG1BluetoothFindDevicesCompleteResponse(CodedInputStream.newInstance(bytes));
        }
        public static G1BluetoothFindDevicesCompleteResponse ParseG1BluetoothFindDevicesCompleteResponse(
            byte[] bytes,
            int offset,
            int length)
        {
            return ParseG1BluetoothFindDevicesCompleteResponse(CodedInputStream.newInstance(bytes, offset, length));
        }
        public static G1BluetoothFindDevicesCompleteResponse ParseG1BluetoothFindDevicesCompleteResponse(Stream stream)
        {
            return ParseG1BluetoothFindDevicesCompleteResponse(CodedInputStream.newInstance(stream));
        }
        private static G1BluetoothFindDevicesCompleteResponse ParseG1BluetoothFindDevicesCompleteResponse(
            CodedInputStream input)
        {
            G1BluetoothFindDevicesCompleteResponse tempStatus = new G1BluetoothFindDevicesCompleteResponse();
            // A repeated tag 8 overwrites the status, while every tag 18 appends another device in
            // input order.
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                switch (tag)
                {
                    case 8:
                        tempStatus.status = (OperationStatus)input.readEnum();
                        continue;
                    // Tag 18 is field 2 with wire type 2 (length-delimited); the device builder
                    // parses the nested bytes.
                    case 18:
                        tempStatus.AddDevicesItem(input.readMessage<G1BluetoothDevice>(new G1BluetoothDevice.G1BluetoothDeviceBuilder()));
                        continue;
                    default:
                        // Unrecognised tags go to ParseUnknownField; break leaves only the switch,
                        // so the loop reads the next tag.
                        tempStatus.ParseUnknownField(tag, input);
                        break;
                }
            }
            return tempStatus;
        }
        /// <summary>
        /// Lets MessageBuilder-based readers produce this type by routing its Parse to the private
        /// static parser.
        /// </summary>
        public sealed class G1BluetoothFindDevicesCompleteResponseBuilder : MessageBuilder<G1BluetoothFindDevicesCompleteResponse>
        {
            protected override G1BluetoothFindDevicesCompleteResponse Parse(CodedInputStream input)
            {
                return ParseG1BluetoothFindDevicesCompleteResponse(input);
            }
        }
        /// <summary>
        /// Static, so a single lock is shared by every instance of this class.
        /// </summary>
        private static readonly object G1BluetoothFindDevicesCompleteResponseSyncLock = new object();
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Set by every mutator and cleared when SerializedSize recomputes.
        /// </summary>
        bool updated;
    }
}

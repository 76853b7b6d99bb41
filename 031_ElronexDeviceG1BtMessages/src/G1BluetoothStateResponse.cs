/*
 * Serializes and parses a message with a single optional boolean, field 1, using the
 * VarintEncodingBase coded streams. Changing or clearing the field flags the size as stale, and
 * SerializedSize recomputes and caches the body size on its next call. WriteTo and
 * WriteDelimitedTo take that size to build the coded output, then Write emits the field followed
 * by any unknown fields. The byte-array methods wrap those writers around a memory stream, and
 * every parse path, including the nested builder, funnels into one private tag loop.
 */
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
    public class G1BluetoothStateResponse : Message
    {
        /// <summary>
        /// One static monitor for every instance of the type. Because it is re-entrant, GetBytes
        /// can hold it while the nested WriteTo and Write calls lock again on the same thread.
        /// </summary>
        private static readonly object G1BluetoothStateResponseSyncLock = new object();

        #region Public Methods

        public sealed class G1BluetoothStateResponseBuilder : MessageBuilder<G1BluetoothStateResponse>
        {
            protected override G1BluetoothStateResponse Parse(CodedInputStream input)

            {
                return ParseG1BluetoothStateResponse(input);
            }
        }

        #endregion

        #region Private Members

        private bool updated;
        /// <summary>
        /// Cached size of the declared field only; -1 marks it as not yet computed, and unknown
        /// fields are always added separately.
        /// </summary>
        private int memoizedSerializedSize = -1;

        #endregion

        #region Fields

        #region DeviceAvailable

        public const int DEVICEAVAILABLE_FIELD_NUMBER = 1;
        private bool? m_deviceAvailable;

        public bool HasDeviceAvailable
        {
            get { return m_deviceAvailable.HasValue; }
        }

        /// <summary>
        /// Always flags the size as stale, even if nothing was set; once cleared, the field is
        /// omitted from output and reads as false.
        /// </summary>
        public void ClearDeviceAvailable()
        {
            lock (G1BluetoothStateResponseSyncLock)
            {
                m_deviceAvailable = null;
                updated = true;
            }
        }

        public bool deviceAvailable
        {
            get { return m_deviceAvailable ?? false; }
            // A value equal to the stored one leaves the cache alone. Any different value,
            // including the first assignment of false (null compares unequal to false), is stored
            // and flags the size as stale.
            set
            {
                //The setters of fields update this to true to invalidate the serialized message size
                if (m_deviceAvailable != value)
                {
                    lock (G1BluetoothStateResponseSyncLock)
                    {
                        m_deviceAvailable = value;
                        updated = true;
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Public Methods

        public override void WriteTo(Stream output)
        {
            lock (G1BluetoothStateResponseSyncLock)
            {
                // Computed first so the coded output is created with a buffer sized to the bytes
                // about to be written.
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(
                    output, size);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (G1BluetoothStateResponseSyncLock)
            {
                // The prefix counts the address bytes too. Example: a 2-byte body plus address 5
                // (one varint byte) gives size 3; one byte encodes 3, so delimitedSize is 4 and
                // the output is length, address, body.
                int size = SerializedSize();
                size += CodedOutputStream.computeUInt32SizeNoTag(address);
                int delimitedSize = size + CodedOutputStream.computeInt32SizeNoTag(size);

                var codedOutput = CodedOutputStream.newInstance(output, delimitedSize);
                codedOutput.writeInt32NoTag(size);
                codedOutput.writeUInt32NoTag(address);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        public override byte[] GetBytes()
        {
            lock (G1BluetoothStateResponseSyncLock)
            {
                using (var output = new MemoryStream())
                {
                    WriteTo(output);
                    // Rewound because WriteTo leaves the position at the end of what it wrote.
                    output.Seek(0, SeekOrigin.Begin);
                    var data = new byte[output.Length];
                    output.Read(data, 0, (int) output.Length);
                    return data;
                }
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (G1BluetoothStateResponseSyncLock)
            {
                using (var output = new MemoryStream())
                {
                    WriteDelimitedTo(output, address);
                    output.Seek(0, SeekOrigin.Begin);
                    var data = new byte[output.Length];
                    output.Read(data, 0, (int) output.Length);
                    return data;
                }
            }
        }

        #endregion

        #region Protected Methods

        protected override void Write(CodedOutputStream output)
        {
            lock (G1BluetoothStateResponseSyncLock)
            {
                // When unset, nothing is written for field 1, so a reader sees the field as absent
                // rather than false.
                if (HasDeviceAvailable)
                {
                    output.writeBool(DEVICEAVAILABLE_FIELD_NUMBER, deviceAvailable);
                }
                WriteUnknownFields(output);
            }
        }

        protected override int SerializedSize()
        {
            int fieldDataSize = UnknownFieldsSerializedSize;

            int size = memoizedSerializedSize;
            // A computed size with no change since is returned without taking the lock; the
            // unknown-field size is read and added on every call.
            if (size != -1 && !updated)
                return size + fieldDataSize;

            lock (G1BluetoothStateResponseSyncLock)
            {
                size = 0;
                if (HasDeviceAvailable)
                {
                    size += CodedOutputStream.computeBoolSize(DEVICEAVAILABLE_FIELD_NUMBER, deviceAvailable);
                }

                memoizedSerializedSize = size;
                updated = false;
            }
            return size + fieldDataSize;
        }

        #endregion

        #region Static Methods

        public static G1BluetoothStateResponse ParseG1BluetoothStateResponse(byte[] bytes)
        {
            return ParseG1BluetoothStateResponse(CodedInputStream.newInstance(bytes));
        }

        public static G1BluetoothStateResponse ParseG1BluetoothStateResponse(byte[] bytes, int offset, int length)
        {
            return ParseG1BluetoothStateResponse(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static G1BluetoothStateResponse ParseG1BluetoothStateResponse(Stream stream)
        {
            return ParseG1BluetoothStateResponse(CodedInputStream.newInstance(stream));
        }

        private static G1BluetoothStateResponse ParseG1BluetoothStateResponse(CodedInputStream input)
        {
            var instance = new G1BluetoothStateResponse();
            // Loops until the tag is zero. Tag 8 means field 1 with varint wire type (1 << 3 | 0),
            // and the last occurrence wins; all other tags are handed to ParseUnknownField.
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                if (tag == 8)
                    instance.deviceAvailable = input.readBool();
                else
                    instance.ParseUnknownField(tag, input);
            }
            return instance;
        }

        #endregion
    }
}

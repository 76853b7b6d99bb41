/*
 * Encodes and decodes a message holding one optional boolean as field 1, through the coded streams
 * of VarintEncodingBase. The setter and the clear method mark the instance stale; SerializedSize
 * then recounts and memoizes the body size, which WriteTo and WriteDelimitedTo use to size the
 * coded output before Write emits the field and any unknown fields. GetBytes and GetBytesDelimited
 * run those writers into a memory stream and copy the bytes out. The public parse overloads and
 * the nested builder all end in one private loop that fills a new instance through the setter.
 */
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
    public class G1BluetoothStateChanged : Message
    {
        /// <summary>
        /// Static, so one monitor serializes access across all instances, not just this one.
        /// Monitor locks are re-entrant, which lets GetBytes hold it while WriteTo and Write take
        /// it again on the same thread.
        /// </summary>
        private static readonly object G1BluetoothStateChangedSyncLock = new object();

        #region Public Methods

        public sealed class G1BluetoothStateChangedBuilder : MessageBuilder<G1BluetoothStateChanged>
        {
            protected override G1BluetoothStateChanged Parse(CodedInputStream input)

            {
                return ParseG1BluetoothStateChanged(input);
            }
        }

        #endregion

        #region Private Members

        private bool updated;
        /// <summary>
        /// Byte size of the declared field alone, with unknown fields excluded; -1 means it has not
        /// been computed yet.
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
        /// Marks the size stale even when the field was already unset; afterwards Write omits field
        /// 1 and the getter returns false.
        /// </summary>
        public void ClearDeviceAvailable()
        {
            lock (G1BluetoothStateChangedSyncLock)
            {
                m_deviceAvailable = null;
                updated = true;
            }
        }

        public bool deviceAvailable
        {
            get { return m_deviceAvailable ?? false; }
            // Storing the value already held keeps the memoized size. Any other value, including
            // false on an unset field (null differs from false), is stored and marks the size
            // stale.
            set
            {
                //The setters of fields update this to true to invalidate the serialized message size
                if (m_deviceAvailable != value)
                {
                    lock (G1BluetoothStateChangedSyncLock)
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
            lock (G1BluetoothStateChangedSyncLock)
            {
                // The size is computed first so the coded stream is created with a buffer of the
                // exact output length.
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(
                    output, size);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (G1BluetoothStateChangedSyncLock)
            {
                // The length prefix covers the address varint as well as the body. Example: with
                // the field set the body is 2 bytes and address 5 adds 1, so size is 3; the prefix
                // for 3 takes 1 more byte, and 4 bytes go out in the order length, address, body.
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
            lock (G1BluetoothStateChangedSyncLock)
            {
                using (var output = new MemoryStream())
                {
                    WriteTo(output);
                    // WriteTo leaves the position at the end, so the stream is rewound before its
                    // whole length is copied out.
                    output.Seek(0, SeekOrigin.Begin);
                    var data = new byte[output.Length];
                    output.Read(data, 0, (int) output.Length);
                    return data;
                }
            }
        }

        public override byte[] GetBytesDelimited(int address)
        {
            lock (G1BluetoothStateChangedSyncLock)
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
            lock (G1BluetoothStateChangedSyncLock)
            {
                // An unset field is left out rather than written as false, so a parsed copy also
                // has HasDeviceAvailable false.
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
            // The fast path returns the cached size without locking when one exists and nothing
            // has changed; unknown fields are added fresh on every call and are never memoized.
            if (size != -1 && !updated)
                return size + fieldDataSize;

            lock (G1BluetoothStateChangedSyncLock)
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

        public static G1BluetoothStateChanged ParseG1BluetoothStateChanged(byte[] bytes)
        {
            return ParseG1BluetoothStateChanged(CodedInputStream.newInstance(bytes));
        }

        public static G1BluetoothStateChanged ParseG1BluetoothStateChanged(byte[] bytes, int offset, int length)
        {
            return ParseG1BluetoothStateChanged(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static G1BluetoothStateChanged ParseG1BluetoothStateChanged(Stream stream)
        {
            return ParseG1BluetoothStateChanged(CodedInputStream.newInstance(stream));
        }

        private static G1BluetoothStateChanged ParseG1BluetoothStateChanged(CodedInputStream input)
        {
            var instance = new G1BluetoothStateChanged();
            // Reads until a zero tag. Tag 8 is field 1 with the varint wire type (1 << 3 | 0), and
            // a repeated tag 8 overwrites the earlier value; every other tag goes to
            // ParseUnknownField on the new instance.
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

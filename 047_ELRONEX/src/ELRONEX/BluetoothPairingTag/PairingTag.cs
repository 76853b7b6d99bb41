/*
 * Holds the fields of a Bluetooth pairing record and converts them to and from a tagged,
 * varint-based wire format. Each setter or clear method marks the object updated, which tells
 * SerializedSize to recompute and cache the encoded length. WriteTo and WriteDelimitedTo use that
 * length to create the coded stream, and Write then emits each present field in field-number
 * order, followed by the base class's unknown-field data. ParsePairingTag reads tags until readTag
 * returns 0 and routes each one through a property setter. One static lock is shared by every
 * instance, and nested locking on the same thread works because C# lock is reentrant.
 */
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.BluetoothPairingTag
{
    public class PairingTag : Message
    {
        /// <summary>
        /// Static, so edits and writes on any PairingTag instance contend with those on every other
        /// instance.
        /// </summary>
        private static readonly object PairingTagSyncLock = new object();
        public enum ServiceTypes
        {
            AudioGateway = 0,
            AltairSensor = 1,
            FireHelmet = 2,
            AHUD = 3,
            FutureServiceB = 4,
            LUNAR = 5,
            CCU = 6,
            AudioGateway1802 = 7,
            TemperatureSensorA = 8
        };
        public enum PairingTypes
        {
            Legacy = 0,
            SSPJustWorks = 1,
            SSPNumericComparison = 2,
            SSPPassKeyEntry = 3,
            SSPOutOfBand = 4
        };
        /// <summary>
        /// Set by every setter and clear method; SerializedSize resets it to false after caching a
        /// fresh size.
        /// </summary>
        private bool updated;

        public const int BLUETOOTHADDRESS_FIELD_NUMBER = 1;
        /// <summary>
        /// Null means absent, while the getter returns an empty array instead; an empty but
        /// non-null array counts as present and is written as a zero-length field.
        /// </summary>
        private byte[] m_bluetoothAddress = null;
        public const int DEVICENAME_FIELD_NUMBER = 2;
        private string m_deviceName = null;
        public const int SERVICEUUID_FIELD_NUMBER = 3;
        private string m_serviceUUID = null;
        public const int SERVICE_FIELD_NUMBER = 4;
        /// <summary>
        /// Nullable so that an explicit AudioGateway (0) can be told apart from no value; only an
        /// explicit value is written.
        /// </summary>
        private ServiceTypes? m_service;
        public const int PAIRING_FIELD_NUMBER = 5;
        private PairingTypes? m_pairing;
        public const int PINCODE_FIELD_NUMBER = 6;
        private byte[] m_pinCode = null;

        public bool HasBluetoothAddress { get { return m_bluetoothAddress != null; } }
        public void ClearBluetoothAddress() { lock (PairingTagSyncLock) { m_bluetoothAddress = null; updated = true; } }
        /// <summary>
        /// The setter compares array references, so assigning the same array instance leaves
        /// updated unchanged.
        /// </summary>
        public byte[] bluetoothAddress { get { return m_bluetoothAddress ?? new byte[0]; } set { if (m_bluetoothAddress != value) { lock (PairingTagSyncLock) { m_bluetoothAddress = value; updated = true; } } } }
        /// <summary>
        /// Null and empty names both count as absent, so an empty name is never written;
        /// serviceUUID follows the same rule.
        /// </summary>
        public bool HasDeviceName { get { return !string.IsNullOrEmpty(m_deviceName); } }
        public string deviceName { get { return m_deviceName ?? string.Empty; } set { if (m_deviceName != value) { lock (PairingTagSyncLock) { m_deviceName = value; updated = true; } } } }
        public bool HasServiceUUID { get { return !string.IsNullOrEmpty(m_serviceUUID); } }
        public string serviceUUID { get { return m_serviceUUID ?? string.Empty; } set { if (m_serviceUUID != value) { lock (PairingTagSyncLock) { m_serviceUUID = value; updated = true; } } } }
        public bool HasService { get { return m_service != null; } }
        /// <summary>
        /// An unset service reads as AudioGateway, the zero member, so check HasService when
        /// absence matters.
        /// </summary>
        public ServiceTypes service { get { return m_service ?? ServiceTypes.AudioGateway; } set { if (m_service != value) { lock (PairingTagSyncLock) { m_service = value; updated = true; } } } }
        public void ClearService() { lock (PairingTagSyncLock) { m_service = null; updated = true; } }
        public bool HasPairing { get { return m_pairing != null; } }
        /// <summary>
        /// An unset pairing reads as Legacy (0); HasPairing distinguishes that from an explicit
        /// Legacy.
        /// </summary>
        public PairingTypes pairing { get { return m_pairing ?? PairingTypes.Legacy; } set { if (m_pairing != value) { lock (PairingTagSyncLock) { m_pairing = value; updated = true; } } } }
        public void ClearPairing() { lock (PairingTagSyncLock) { m_pairing = null; updated = true; } }
        public bool HasPinCode { get { return m_pinCode != null; } }
        public void ClearPinCode() { lock (PairingTagSyncLock) { m_pinCode = null; updated = true; } }
        public byte[] pinCode { get { return m_pinCode ?? new byte[0]; } set { if (m_pinCode != value) { lock (PairingTagSyncLock) { m_pinCode = value; updated = true; } } } }
        #region Stream I/O
        /// <summary>
        /// Lets generic callers, such as a containing message's readMessage, build a PairingTag
        /// from a CodedInputStream by delegating to the private parser.
        /// </summary>
        public sealed class PairingTagBuilder : MessageBuilder<PairingTag>
        {
            protected override PairingTag Parse(CodedInputStream input)
            {
                return ParsePairingTag(input);
            }
        }

        /// <summary>
        /// SerializedSize runs first so that the coded stream is created with the encoded length,
        /// and then Write fills it.
        /// </summary>
        public override void WriteTo(Stream output)
        {
            lock (PairingTagSyncLock)
            {
                int size = SerializedSize();
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        /// <summary>
        /// Frames the message as a varint payload length, then the address varint, then the body.
        /// The prefix counts the address and the body but not itself. Example: a 10-byte body with
        /// address 5 gives a 1-byte address varint, a payloadSize of 11 and a 1-byte prefix, for 12
        /// bytes in total.
        /// </summary>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (PairingTagSyncLock)
            {
                int payloadSize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                int size = payloadSize + CodedOutputStream.computeInt32SizeNoTag(payloadSize);
                CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
                codedOutput.writeInt32NoTag(payloadSize);
                codedOutput.writeUInt32NoTag(address);
                Write(codedOutput);
                codedOutput.flush();
            }
        }

        /// <summary>
        /// Writes into a memory stream and copies the whole stream out. The Seek back to the start
        /// is needed because Read begins at the current position, which sits at the end after
        /// writing.
        /// </summary>
        public override byte[] GetBytes()
        {
            lock (PairingTagSyncLock)
            {
                byte[] rv;
                using (MemoryStream outputStream = new MemoryStream())
                {
                    WriteTo(outputStream);
                    outputStream.Seek(0, SeekOrigin.Begin);
                    rv = new byte[outputStream.Length];
                    outputStream.Read(rv, 0, (int)outputStream.Length);
                }
                return rv;
            }
        }

        /// <summary>
        /// Same copy-out as GetBytes, but using the delimited framing from WriteDelimitedTo.
        /// </summary>
        public override byte[] GetBytesDelimited(int address)
        {
            lock (PairingTagSyncLock)
            {
                byte[] rv;
                using (MemoryStream outputStream = new MemoryStream())
                {
                    WriteDelimitedTo(outputStream, address);
                    outputStream.Seek(0, SeekOrigin.Begin);
                    rv = new byte[outputStream.Length];
                    outputStream.Read(rv, 0, (int)outputStream.Length);
                }
                return rv;
            }
        }

        /// <summary>
        /// Fields are written only when their Has check passes, and in the same order and under the
        /// same conditions as the sizes SerializedSize adds up.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (PairingTagSyncLock)
            {
                if (HasBluetoothAddress)
                {
                    output.writeBytes(1, bluetoothAddress);
                }
                if (HasDeviceName)
                {
                    output.writeString(2, deviceName);
                }
                if (HasServiceUUID)
                {
                    output.writeString(3, serviceUUID);
                }
                if (HasService)
                {
                    output.writeEnum(4, (int)service);
                }
                if (HasPairing)
                {
                    output.writeEnum(5, (int)pairing);
                }
                if (HasPinCode)
                {
                    output.writeBytes(6, pinCode);
                }
                // Emits whatever unknown-field data the base Message holds, after the known
                // fields.
                WriteUnknownFields(output);
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// -1 means no size has been computed yet.
        /// </summary>
        private int memoizedSerializedSize = -1;

        protected override int SerializedSize()
        {
            // Unknown-field size is read fresh on every call and never cached; only the known
            // fields' total is memoized.
            int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // The cached size is reused only when one exists and no setter or clear method has run
            // since it was computed.
            if (size != -1 && !updated) return size + unknownFieldsSerializedSize;

            lock (PairingTagSyncLock)
            {
                size = 0;
                if (HasBluetoothAddress)
                {
                    // Example: a 6-byte address costs 1 tag byte, 1 length byte and 6 data bytes,
                    // 8 bytes in all.
                    size += CodedOutputStream.computeBytesSize(1, bluetoothAddress);
                }
                if (HasDeviceName)
                {
                    size += CodedOutputStream.computeStringSize(2, deviceName);
                }
                if (HasServiceUUID)
                {
                    size += CodedOutputStream.computeStringSize(3, serviceUUID);
                }
                if (HasService)
                {
                    size += CodedOutputStream.computeEnumSize(4, (int)service);
                }
                if (HasPairing)
                {
                    size += CodedOutputStream.computeEnumSize(5, (int)pairing);
                }
                if (HasPinCode)
                {
                    size += CodedOutputStream.computeBytesSize(6, pinCode);
                }
                memoizedSerializedSize = size;
                updated = false;
            }
            return size + unknownFieldsSerializedSize;
        }

        public static PairingTag ParsePairingTag(byte[] bytes)
        {
            return ParsePairingTag(CodedInputStream.newInstance(bytes));
        }

        public static PairingTag ParsePairingTag(byte[] bytes, int offset, int length)
        {
            return ParsePairingTag(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static PairingTag ParsePairingTag(Stream stream)
        {
            return ParsePairingTag(CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// Each tag is the field number shifted left three bits and ORed with the wire type. For
        /// example, 0xa is field 1 length-delimited and 0x20 is field 4 varint. Any other tag,
        /// including a known field number with a different wire type, goes to ParseUnknownField. A
        /// repeated field overwrites the earlier value.
        /// </summary>
        private static PairingTag ParsePairingTag(CodedInputStream input)
        {
            PairingTag rv = new PairingTag();
            for (int tag = input.readTag(); tag != 0; tag = input.readTag())
            {
                switch (tag)
                {
                    case 0xa:
                        {
                            rv.bluetoothAddress = input.readBytes();
                            break;
                        }
                    case 0x12:
                        {
                            rv.deviceName = input.readString();
                            break;
                        }
                    case 0x1a:
                        {
                            rv.serviceUUID = input.readString();
                            break;
                        }
                    case 0x20:
                        {
                            // An integer outside ServiceTypes is still cast and stored, since C#
                            // enums accept undefined values; the same applies to pairing.
                            rv.service = (ServiceTypes)input.readEnum();
                            break;
                        }
                    case 0x28:
                        {
                            rv.pairing = (PairingTypes)input.readEnum();
                            break;
                        }
                    case 0x32:
                        {
                            rv.pinCode = input.readBytes();
                            break;
                        }
                    default:
                        {
                            rv.ParseUnknownField(tag, input);
                            break;
                        }
                }
            }

            return rv;
        }
        #endregion
    }
}

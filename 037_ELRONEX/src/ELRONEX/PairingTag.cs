/*
 * Holds a pairing record and encodes and decodes it with a tagged binary format. The device
 * address and PIN are byte arrays, the name and service UUID are strings, and service and pairing
 * types are enums. Setters store under a static lock and raise updated, which tells SerializedSize
 * to recompute rather than reuse its cached size before WriteTo, WriteDelimitedTo or GetBytes emit
 * the present fields. ParsePairingTag reads tags until a zero tag, assigns known fields through
 * the setters and passes the rest to ParseUnknownField, which keeps them for WriteUnknownFields.
 */
using System;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX
{
  namespace BluetoothPairingTag
  {
    #region PairingTag
    public class PairingTag : Message
    {
      private bool updated;
      /// <summary>
      /// Null means absent. Unlike the strings, an empty array is present and is written as a
      /// zero-length value.
      /// </summary>
      private byte[] m_bluetoothAddress;
      public const int BLUETOOTHADDRESS_FIELD_NUMBER = 1;
      public bool HasBluetoothAddress
      {
        get
        {
          return m_bluetoothAddress != null;
        }
      }

      /// <summary>
      /// ClearBluetoothAddress
      /// </summary>
      public void ClearBluetoothAddress()
      {
        lock (PairingTagSyncLock)
        {
          m_bluetoothAddress = null;
          updated = true;
        }
      }

      /// <summary>
      /// bluetoothAddress
      /// </summary>
      public byte[] bluetoothAddress
      {
        // An absent address reads as a new empty array on each call, so writing into that array
        // does not reach the stored field.
        get { return m_bluetoothAddress ?? new byte[] { }; }
        set
        {
          // Arrays compare by reference, so assigning a different array with equal contents still
          // raises updated, while editing the stored array's elements in place leaves updated
          // unchanged.
          if (m_bluetoothAddress != value)
          {
            lock (PairingTagSyncLock)
            {
              m_bluetoothAddress = value;
              updated = true;
            }
          }
        }
      }

      private string m_deviceName;
      public const int DEVICENAME_FIELD_NUMBER = 2;
      public bool HasDeviceName
      {
        get
        {
          // An empty name is treated as absent and is not written.
          return !String.IsNullOrEmpty(m_deviceName);
        }
      }

      /// <summary>
      /// deviceName
      /// </summary>
      public string deviceName
      {
        get
        {
          if (!String.IsNullOrEmpty(m_deviceName))
          {
            return m_deviceName;
          }
          return String.Empty;
        }
        set
        {
          if (m_deviceName != value)
          {
            lock (PairingTagSyncLock)
            {
              m_deviceName = value;
              updated = true;
            }
          }
        }
      }

      /// <summary>
      /// Field 3; absent when null or empty, like deviceName.
      /// </summary>
      private string m_serviceUUID;
      public const int SERVICEUUID_FIELD_NUMBER = 3;
      public bool HasServiceUUID
      {
        get
        {
          return !String.IsNullOrEmpty(m_serviceUUID);
        }
      }

      /// <summary>
      /// serviceUUID
      /// </summary>
      public string serviceUUID
      {
        get
        {
          if (!String.IsNullOrEmpty(m_serviceUUID))
          {
            return m_serviceUUID;
          }
          return String.Empty;
        }
        set
        {
          if (m_serviceUUID != value)
          {
            lock (PairingTagSyncLock)
            {
              m_serviceUUID = value;
              updated = true;
            }
          }
        }
      }

      /// <summary>
      /// These members are written and read as the integer values listed, so renumbering one
      /// changes what is encoded.
      /// </summary>
      public enum ServiceTypes
      {
        AudioGateway = 0,
        AltairSensor = 1,
        FireHelmet = 2,
        FutureServiceA = 3,
        FutureServiceB = 4,
        LUNAR = 5,
        CCU = 6,
        AudioGateway1802 = 7,
        TemperatureSensorA = 8,
      }

      /// <summary>
      /// When absent, the getter returns AudioGateway, the zero member, so check HasService before
      /// relying on the value.
      /// </summary>
      private ServiceTypes? m_service;
      public const int SERVICE_FIELD_NUMBER = 4;
      public bool HasService
      {
        get
        {
          return m_service != null;
        }
      }

      /// <summary>
      /// service
      /// </summary>
      public ServiceTypes service
      {
        get { return m_service ?? default(ServiceTypes); }
        set
        {
          // The comparison is against the nullable field, so assigning AudioGateway to an absent
          // field still makes it present.
          if (value != m_service)
          {
            lock (PairingTagSyncLock)
            {
              m_service = value;
              updated = true;
            }
          }
        }
      }
      /// <summary>
      /// ClearService
      /// </summary>
      public void ClearService()
      {
        lock (PairingTagSyncLock)
        {
          m_service = null;
          updated = true;
        }
      }

      /// <summary>
      /// Legacy is the zero member and is what pairing returns while the field is absent.
      /// </summary>
      public enum PairingTypes
      {
        Legacy = 0,
        SSPJustWorks = 1,
        SSPNumericComparison = 2,
        SSPPassKeyEntry = 3,
        SSPOutOfBand = 4,
      }

      private PairingTypes? m_pairing;
      public const int PAIRING_FIELD_NUMBER = 5;
      public bool HasPairing
      {
        get
        {
          return m_pairing != null;
        }
      }

      /// <summary>
      /// pairing
      /// </summary>
      public PairingTypes pairing
      {
        get { return m_pairing ?? default(PairingTypes); }
        set
        {
          if (value != m_pairing)
          {
            lock (PairingTagSyncLock)
            {
              m_pairing = value;
              updated = true;
            }
          }
        }
      }
      /// <summary>
      /// ClearPairing
      /// </summary>
      public void ClearPairing()
      {
        lock (PairingTagSyncLock)
        {
          m_pairing = null;
          updated = true;
        }
      }

      /// <summary>
      /// Field 6, stored like bluetoothAddress: null is absent, an empty array is present.
      /// </summary>
      private byte[] m_pinCode;
      public const int PINCODE_FIELD_NUMBER = 6;
      public bool HasPinCode
      {
        get
        {
          return m_pinCode != null;
        }
      }

      /// <summary>
      /// ClearPinCode
      /// </summary>
      public void ClearPinCode()
      {
        lock (PairingTagSyncLock)
        {
          m_pinCode = null;
          updated = true;
        }
      }

      /// <summary>
      /// pinCode
      /// </summary>
      public byte[] pinCode
      {
        get { return m_pinCode ?? new byte[] { }; }
        set
        {
          if (m_pinCode != value)
          {
            lock (PairingTagSyncLock)
            {
              m_pinCode = value;
              updated = true;
            }
          }
        }
      }

      public override void WriteTo(Stream output)
      {
        lock (PairingTagSyncLock)
        {
          // The size is computed before the coded stream is created; the lock is re-entered by
          // SerializedSize and Write on the same thread.
          int size = SerializedSize();
          CodedOutputStream encoded = CodedOutputStream.newInstance(output, size);
          Write(encoded);
          encoded.flush();
        }
      }
      public override void WriteDelimitedTo(Stream output, int address)
      {
        lock (PairingTagSyncLock)
        {
          // Frame is length prefix, address, body; the prefix counts address and body but not
          // itself. With an 8-byte body and a 1-byte address, originalsize is 9 and totalsize adds
          // the bytes encoding 9.
          int originalsize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
          int totalsize = originalsize;
          totalsize += CodedOutputStream.computeInt32SizeNoTag(originalsize);
          CodedOutputStream encoded = CodedOutputStream.newInstance(output, totalsize);
          encoded.writeInt32NoTag(originalsize);
          encoded.writeUInt32NoTag(address);
          Write(encoded);
          encoded.flush();
        }
      }

      public override byte[] GetBytes()
      {
        lock (PairingTagSyncLock)
        {
          byte[] res;
          using (MemoryStream ms = new MemoryStream())
          {
            WriteTo(ms);
            // WriteTo leaves the stream at its end, so it is rewound before the bytes are copied
            // out.
            ms.Seek(0, SeekOrigin.Begin);
            byte[] buff = new byte[ms.Length];
            ms.Read(buff, 0, (int)ms.Length);
            res = buff;
          }
          return res;
        }
      }

      public override byte[] GetBytesDelimited(int address)
      {
        lock (PairingTagSyncLock)
        {
          byte[] res;
          using (MemoryStream ms = new MemoryStream())
          {
            WriteDelimitedTo(ms, address);
            ms.Seek(0, SeekOrigin.Begin);
            byte[] buff = new byte[ms.Length];
            ms.Read(buff, 0, (int)ms.Length);
            res = buff;
          }
          return res;
        }
      }

      protected override void Write(CodedOutputStream output)
      {
        lock (PairingTagSyncLock)
        {
          // Fields 1 to 6 are written in the order of the tag cases in ParsePairingTag; enums go
          // out as their integer values.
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
          WriteUnknownFields(output);
        }
      }

      /// <summary>
      /// -1 means the size has not been computed yet.
      /// </summary>
      private int memoizedSerializedSize = -1;

      protected override int SerializedSize()
      {
        int tmp = UnknownFieldsSerializedSize;
        int size = memoizedSerializedSize;
        // Fast path outside the lock: reuse the cached size when present and nothing has changed;
        // the unknown-field size is always added fresh.
        if (size != -1 && !updated) return size + tmp;
        lock (PairingTagSyncLock)
        {
          size = 0;
          if (HasBluetoothAddress)
          {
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
          // Cache and flag are updated together so the next fast-path check sees a consistent
          // pair.
          memoizedSerializedSize = size;
          updated = false;
        }
        return size + tmp;
      }

      public static PairingTag ParsePairingTag(byte[] bytes)
      {
        CodedInputStream input = CodedInputStream.newInstance(bytes);
        return ParsePairingTag(input);
      }
      public static PairingTag ParsePairingTag(byte[] bytes, int offset, int length)
      {
        CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
        return ParsePairingTag(input);
      }

      public static PairingTag ParsePairingTag(Stream stream)
      {
        CodedInputStream input = CodedInputStream.newInstance(stream);
        return ParsePairingTag(input);
      }

      private static PairingTag ParsePairingTag(CodedInputStream input)
      {
        PairingTag res = new PairingTag();
        // A zero tag ends the loop. Tags are field<<3 joined with the wire type: 0x0a is 1<<3|2
        // for the address bytes, 0x20 is 4<<3|0 for the service enum.
        for (int tag = input.readTag(); tag != 0; tag = input.readTag())
        {
          int tmp = tag;
          switch (tmp)
          {
            default:
              {
                // Unlisted tags, including a known field with another wire type, are stored as
                // unknown fields.
                res.ParseUnknownField(tag, input);
                break;
              }
            case 0x0000000a:
              {
                res.bluetoothAddress = input.readBytes();
                break;
              }
            case 0x00000012:
              {
                res.deviceName = input.readString();
                break;
              }
            case 0x0000001a:
              {
                res.serviceUUID = input.readString();
                break;
              }
            case 0x00000020:
              {
                // The integer is cast straight to ServiceTypes without checking it against the
                // listed members, so an unlisted number is kept and written back unchanged.
                res.service = (ServiceTypes)input.readEnum();
                break;
              }
            case 0x00000028:
              {
                res.pairing = (PairingTypes)input.readEnum();
                break;
              }
            case 0x00000032:
              {
                res.pinCode = input.readBytes();
                break;
              }
          }
        }
        return res;
      }
      /// <summary>
      /// Static, so a single lock serializes every PairingTag instance.
      /// </summary>
      private static readonly Object PairingTagSyncLock = new object();

      #region PairingTagBuilder
      /// <summary>
      /// Lets the generic MessageBuilder base produce PairingTag objects through the private
      /// CodedInputStream parser.
      /// </summary>
      public sealed class PairingTagBuilder : MessageBuilder<PairingTag>
      {
        protected override PairingTag Parse(CodedInputStream input)
        {
          return ParsePairingTag(input);
        }
      }
      #endregion PairingTagBuilder
    }
    #endregion PairingTag
  }
}

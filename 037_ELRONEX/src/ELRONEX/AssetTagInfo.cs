/*
 * Holds an asset tag record of eight optional fields and converts it to and from a tagged binary
 * encoding. The fields are four 32-bit numbers, a 64-bit build time and three strings. Each setter
 * stores its value under a lock shared by every instance and raises the updated flag.
 * SerializedSize uses that flag to decide whether its cached body size can be reused, and WriteTo,
 * WriteDelimitedTo and the GetBytes methods compute that size before Write emits only the fields
 * that are present. Parsing reads tags until a zero tag, routes each known tag through the setters
 * and hands every other tag to ParseUnknownField, so those fields are kept for WriteUnknownFields.
 */
using System;
using System.IO;
using VarintEncodingBase;

namespace ELRONEX
{
  #region AssetTagInfo
  public class AssetTagInfo : Message
  {
    /// <summary>
    /// Raised by every setter and Clear method that changes a value, and lowered only by
    /// SerializedSize after it recomputes memoizedSerializedSize; while it is true the cached size
    /// is not reused.
    /// </summary>
    private bool updated;
    /// <summary>
    /// Null means the field is absent; the getter then returns 0, so use HasProductionSite to tell
    /// an unset field from a stored zero.
    /// </summary>
    private int? m_productionSite;
    /// <summary>
    /// Field number 1 on the wire; Write and ParseAssetTagInfo use literal numbers rather than this
    /// constant, so changing the constant alone does not change the encoding.
    /// </summary>
    public const int PRODUCTIONSITE_FIELD_NUMBER = 1;
    public bool HasProductionSite
    {
      get
      {
        return m_productionSite != null;
      }
    }

    /// <summary>
    /// ClearProductionSite
    /// </summary>
    public void ClearProductionSite()
    {
      // The lock is the static AssetTagInfoSyncLock, shared by all AssetTagInfo objects, so
      // clearing a field on one instance waits on writes to any other.
      lock (AssetTagInfoSyncLock)
      {
        m_productionSite = null;
        updated = true;
      }
    }

    /// <summary>
    /// productionSite
    /// </summary>
    public int productionSite
    {
      get { return m_productionSite ?? default(int); }
      set
      {
        // The int is compared with the nullable field, so assigning 0 to an absent field still
        // counts as a change: the field becomes present and is written as 0. Assigning the value
        // already stored leaves updated untouched.
        if (value != m_productionSite)
        {
          lock (AssetTagInfoSyncLock)
          {
            m_productionSite = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// Same pattern as productionSite: null means absent, the getter yields 0, field number 2.
    /// </summary>
    private int? m_shiftNumber;
    public const int SHIFTNUMBER_FIELD_NUMBER = 2;
    public bool HasShiftNumber
    {
      get
      {
        return m_shiftNumber != null;
      }
    }

    /// <summary>
    /// ClearShiftNumber
    /// </summary>
    public void ClearShiftNumber()
    {
      lock (AssetTagInfoSyncLock)
      {
        m_shiftNumber = null;
        updated = true;
      }
    }

    /// <summary>
    /// shiftNumber
    /// </summary>
    public int shiftNumber
    {
      get { return m_shiftNumber ?? default(int); }
      set
      {
        if (value != m_shiftNumber)
        {
          lock (AssetTagInfoSyncLock)
          {
            m_shiftNumber = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// 64-bit field number 3; absent when null and read as 0.
    /// </summary>
    private long? m_buildDateAndTime;
    public const int BUILDDATEANDTIME_FIELD_NUMBER = 3;
    public bool HasBuildDateAndTime
    {
      get
      {
        return m_buildDateAndTime != null;
      }
    }

    /// <summary>
    /// ClearBuildDateAndTime
    /// </summary>
    public void ClearBuildDateAndTime()
    {
      lock (AssetTagInfoSyncLock)
      {
        m_buildDateAndTime = null;
        updated = true;
      }
    }

    /// <summary>
    /// buildDateAndTime
    /// </summary>
    public long buildDateAndTime
    {
      get { return m_buildDateAndTime ?? default(long); }
      set
      {
        if (value != m_buildDateAndTime)
        {
          lock (AssetTagInfoSyncLock)
          {
            m_buildDateAndTime = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// The string fields have no Clear method; assigning null or an empty string makes the field
    /// absent.
    /// </summary>
    private string m_partNumber;
    public const int PARTNUMBER_FIELD_NUMBER = 4;
    public bool HasPartNumber
    {
      get
      {
        // An empty string counts as absent, so a part number of "" is neither written nor counted
        // in the size.
        return !String.IsNullOrEmpty(m_partNumber);
      }
    }

    /// <summary>
    /// partNumber
    /// </summary>
    public string partNumber
    {
      get
      {
        if (!String.IsNullOrEmpty(m_partNumber))
        {
          return m_partNumber;
        }
        return String.Empty;
      }
      set
      {
        // String inequality compares content, so assigning an equal string does not raise updated.
        if (m_partNumber != value)
        {
          lock (AssetTagInfoSyncLock)
          {
            m_partNumber = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// Field 5, with the same absent-when-null-or-empty rule as partNumber.
    /// </summary>
    private string m_serialNumber;
    public const int SERIALNUMBER_FIELD_NUMBER = 5;
    public bool HasSerialNumber
    {
      get
      {
        return !String.IsNullOrEmpty(m_serialNumber);
      }
    }

    /// <summary>
    /// serialNumber
    /// </summary>
    public string serialNumber
    {
      get
      {
        if (!String.IsNullOrEmpty(m_serialNumber))
        {
          return m_serialNumber;
        }
        return String.Empty;
      }
      set
      {
        if (m_serialNumber != value)
        {
          lock (AssetTagInfoSyncLock)
          {
            m_serialNumber = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// Field 6, with the same absent-when-null-or-empty rule as partNumber.
    /// </summary>
    private string m_salesOrderNumber;
    public const int SALESORDERNUMBER_FIELD_NUMBER = 6;
    public bool HasSalesOrderNumber
    {
      get
      {
        return !String.IsNullOrEmpty(m_salesOrderNumber);
      }
    }

    /// <summary>
    /// salesOrderNumber
    /// </summary>
    public string salesOrderNumber
    {
      get
      {
        if (!String.IsNullOrEmpty(m_salesOrderNumber))
        {
          return m_salesOrderNumber;
        }
        return String.Empty;
      }
      set
      {
        if (m_salesOrderNumber != value)
        {
          lock (AssetTagInfoSyncLock)
          {
            m_salesOrderNumber = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// Field 7, a nullable int like productionSite.
    /// </summary>
    private int? m_repairNumber;
    public const int REPAIRNUMBER_FIELD_NUMBER = 7;
    public bool HasRepairNumber
    {
      get
      {
        return m_repairNumber != null;
      }
    }

    /// <summary>
    /// ClearRepairNumber
    /// </summary>
    public void ClearRepairNumber()
    {
      lock (AssetTagInfoSyncLock)
      {
        m_repairNumber = null;
        updated = true;
      }
    }

    /// <summary>
    /// repairNumber
    /// </summary>
    public int repairNumber
    {
      get { return m_repairNumber ?? default(int); }
      set
      {
        if (value != m_repairNumber)
        {
          lock (AssetTagInfoSyncLock)
          {
            m_repairNumber = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// Field 8, the highest known field number; a nullable int like productionSite.
    /// </summary>
    private int? m_componentTypeId;
    public const int COMPONENTTYPEID_FIELD_NUMBER = 8;
    public bool HasComponentTypeId
    {
      get
      {
        return m_componentTypeId != null;
      }
    }

    /// <summary>
    /// ClearComponentTypeId
    /// </summary>
    public void ClearComponentTypeId()
    {
      lock (AssetTagInfoSyncLock)
      {
        m_componentTypeId = null;
        updated = true;
      }
    }

    /// <summary>
    /// componentTypeId
    /// </summary>
    public int componentTypeId
    {
      get { return m_componentTypeId ?? default(int); }
      set
      {
        if (value != m_componentTypeId)
        {
          lock (AssetTagInfoSyncLock)
          {
            m_componentTypeId = value;
            updated = true;
          }
        }
      }
    }

    public override void WriteTo(Stream output)
    {
      lock (AssetTagInfoSyncLock)
      {
        // The size is computed first so the coded stream is created with the body size.
        // SerializedSize and Write take the same lock again, which a C# lock allows on the same
        // thread.
        int size = SerializedSize();
        CodedOutputStream encoded = CodedOutputStream.newInstance(output, size);
        Write(encoded);
        encoded.flush();
      }
    }
    public override void WriteDelimitedTo(Stream output, int address)
    {
      lock (AssetTagInfoSyncLock)
      {
        // The frame is length prefix, then address, then body. originalsize covers the address and
        // body but not the prefix itself: for a 10-byte body and an address that encodes in 1 byte
        // it is 11, and totalsize adds the bytes needed to encode 11.
        int originalsize = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalsize = originalsize;
        totalsize += CodedOutputStream.computeInt32SizeNoTag(originalsize);
        CodedOutputStream encoded = CodedOutputStream.newInstance(output, totalsize);
        // A reader must get the length before the address and the fields, so this order is fixed.
        encoded.writeInt32NoTag(originalsize);
        encoded.writeUInt32NoTag(address);
        Write(encoded);
        encoded.flush();
      }
    }

    public override byte[] GetBytes()
    {
      lock (AssetTagInfoSyncLock)
      {
        byte[] res;
        using (MemoryStream ms = new MemoryStream())
        {
          // WriteTo leaves the stream positioned at its end, so it is rewound before its whole
          // length is copied into the result array.
          WriteTo(ms);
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
      lock (AssetTagInfoSyncLock)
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
      lock (AssetTagInfoSyncLock)
      {
        // Only present fields are written, each with its field number, in ascending order matching
        // the tag cases in ParseAssetTagInfo.
        if (HasProductionSite)
        {
          output.writeInt32(1, productionSite);
        }
        if (HasShiftNumber)
        {
          output.writeInt32(2, shiftNumber);
        }
        if (HasBuildDateAndTime)
        {
          output.writeInt64(3, buildDateAndTime);
        }
        if (HasPartNumber)
        {
          output.writeString(4, partNumber);
        }
        if (HasSerialNumber)
        {
          output.writeString(5, serialNumber);
        }
        if (HasSalesOrderNumber)
        {
          output.writeString(6, salesOrderNumber);
        }
        if (HasRepairNumber)
        {
          output.writeInt32(7, repairNumber);
        }
        if (HasComponentTypeId)
        {
          output.writeInt32(8, componentTypeId);
        }
        // Unknown fields kept from parsing are appended after the known ones, and SerializedSize
        // counts them through UnknownFieldsSerializedSize.
        WriteUnknownFields(output);
      }
    }

    /// <summary>
    /// -1 marks a size never computed; otherwise it holds the known fields' size from the last
    /// recomputation.
    /// </summary>
    private int memoizedSerializedSize = -1;

    protected override int SerializedSize()
    {
      // The unknown-field size is read fresh on every call and never cached; only the known
      // fields' part is memoized.
      int tmp = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      // Fast path outside the lock: reuse the cached size when one exists and no setter or Clear
      // method has run since.
      if (size != -1 && !updated) return size + tmp;
      lock (AssetTagInfoSyncLock)
      {
        size = 0;
        if (HasProductionSite)
        {
          size += CodedOutputStream.computeInt32Size(1, productionSite);
        }
        if (HasShiftNumber)
        {
          size += CodedOutputStream.computeInt32Size(2, shiftNumber);
        }
        if (HasBuildDateAndTime)
        {
          size += CodedOutputStream.computeInt64Size(3, buildDateAndTime);
        }
        if (HasPartNumber)
        {
          size += CodedOutputStream.computeStringSize(4, partNumber);
        }
        if (HasSerialNumber)
        {
          size += CodedOutputStream.computeStringSize(5, serialNumber);
        }
        if (HasSalesOrderNumber)
        {
          size += CodedOutputStream.computeStringSize(6, salesOrderNumber);
        }
        if (HasRepairNumber)
        {
          size += CodedOutputStream.computeInt32Size(7, repairNumber);
        }
        if (HasComponentTypeId)
        {
          size += CodedOutputStream.computeInt32Size(8, componentTypeId);
        }
        // Storing the size and clearing updated together inside the lock keeps them in step for
        // the next fast-path check.
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + tmp;
    }

    public static AssetTagInfo ParseAssetTagInfo(byte[] bytes)
    {
      CodedInputStream input = CodedInputStream.newInstance(bytes);
      return ParseAssetTagInfo(input);
    }
    public static AssetTagInfo ParseAssetTagInfo(byte[] bytes, int offset, int length)
    {
      CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
      return ParseAssetTagInfo(input);
    }

    public static AssetTagInfo ParseAssetTagInfo(Stream stream)
    {
      CodedInputStream input = CodedInputStream.newInstance(stream);
      return ParseAssetTagInfo(input);
    }

    private static AssetTagInfo ParseAssetTagInfo(CodedInputStream input)
    {
      AssetTagInfo res = new AssetTagInfo();
      // A zero tag ends the loop and marks the end of input. Each tag is the field number shifted
      // left three bits joined with a wire type: 0x08 is 1<<3 with type 0 (varint), and 0x22 is
      // 4<<3|2, field 4 length-delimited.
      for (int tag = input.readTag(); tag != 0; tag = input.readTag())
      {
        int tmp = tag;
        switch (tmp)
        {
          // Any tag not listed below, including a known field number with another wire type, is
          // kept as an unknown field.
          default:
            {
              res.ParseUnknownField(tag, input);
              break;
            }
          case 0x00000008:
            {
              // Values go through the setters, so each raises updated, and a repeat of the same
              // tag replaces the earlier value.
              res.productionSite = input.readInt32();
              break;
            }
          case 0x00000010:
            {
              res.shiftNumber = input.readInt32();
              break;
            }
          case 0x00000018:
            {
              res.buildDateAndTime = input.readInt64();
              break;
            }
          case 0x00000022:
            {
              res.partNumber = input.readString();
              break;
            }
          case 0x0000002a:
            {
              res.serialNumber = input.readString();
              break;
            }
          case 0x00000032:
            {
              res.salesOrderNumber = input.readString();
              break;
            }
          case 0x00000038:
            {
              res.repairNumber = input.readInt32();
              break;
            }
          case 0x00000040:
            {
              res.componentTypeId = input.readInt32();
              break;
            }
        }
      }
      return res;
    }
    /// <summary>
    /// Static, so a single lock serializes access across every AssetTagInfo instance rather than
    /// per object.
    /// </summary>
    private static readonly Object AssetTagInfoSyncLock = new object();

    #region AssetTagInfoBuilder
    /// <summary>
    /// Lets the generic MessageBuilder base produce AssetTagInfo objects; being nested, it can call
    /// the private CodedInputStream overload.
    /// </summary>
    public sealed class AssetTagInfoBuilder : MessageBuilder<AssetTagInfo>
    {
      protected override AssetTagInfo Parse(CodedInputStream input)
      {
        return ParseAssetTagInfo(input);
      }
    }
    #endregion AssetTagInfoBuilder
  }
  #endregion AssetTagInfo
}

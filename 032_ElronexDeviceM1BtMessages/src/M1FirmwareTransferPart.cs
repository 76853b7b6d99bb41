/*
 * Carries one piece of a firmware transfer: a request id, a byte block, an int length and an int
 * file number, as fields 1 to 4. It turns them into bytes and back using the same varint-tagged
 * layout as the other messages here. Each setter flags a change so the size cached by
 * SerializedSize is rebuilt before the next write. All output paths compute the size, then call
 * Write. Parsing walks the tags in any order and assigns fields through the setters. Tags it does
 * not know go to the base class.
 */
using System.IO;
using VarintEncodingBase;  
namespace Elronex.Device.M1.Bt.Messages { 
public class M1FirmwareTransferPart : Message
{
    private bool updated;
    /// <summary>
    /// One static lock for all instances; nested calls such as GetBytes into WriteTo into Write
    /// re-enter it on the same thread without blocking.
    /// </summary>
    private static readonly object M1FirmwareTransferPartSyncLock = new object();
  public const int REQUESTID_FIELD_NUMBER = 1;
  private byte[] m_requestId = null;
  public bool HasRequestId
  {
    get { return m_requestId != null; }
  }
  public byte[] requestId
  {
    // Unset reads as an empty array, so Write sends field 1 as zero bytes.
    get { return m_requestId ?? new byte[0]; }
    set 
    { 
        if(m_requestId != value) 
        { 
            lock(M1FirmwareTransferPartSyncLock) 
            { 
                m_requestId = value; 
                updated = true; 
            } 
        } 
    }
  }
  public const int FIRMWAREPART_FIELD_NUMBER = 2;
  private byte[] m_firmwarePart = null;
  public bool HasFirmwarePart
  {
    get { return m_firmwarePart != null; }
  }
  public byte[] firmwarePart
  {
    // Same empty-array fallback as requestId; HasFirmwarePart checks the raw field to tell unset
    // from empty.
    get { return m_firmwarePart ?? new byte[0]; }
    set 
    { 
        // Reference comparison: a new array with identical bytes still counts as a change, and
        // only an assignment, not editing the array's contents, sets updated.
        if(m_firmwarePart != value) 
        { 
            lock(M1FirmwareTransferPartSyncLock) 
            { 
                m_firmwarePart = value; 
                updated = true; 
            } 
        } 
    }
  }
  public const int PARTLENGTH_FIELD_NUMBER = 3;
  private int? m_partLength = null;
  public bool HasPartLength
  {
    get { return m_partLength != null; }
  }
  public int partLength
  {
    // Unset reads as 0, and Write sends 0, so an unset length and an explicit 0 look the same on
    // the wire.
    get { return m_partLength ?? default(int); }
    set 
    { 
        // While the field is null this comparison is true for any value, so the first assignment,
        // even of 0, always sets the field and the flag.
        if(m_partLength != value) 
        { 
            lock(M1FirmwareTransferPartSyncLock) 
            { 
                m_partLength = value; 
                updated = true; 
            } 
        } 
    }
  }
  public const int FILENUMBER_FIELD_NUMBER = 4;
  private int? m_fileNumber = null;
  public bool HasFileNumber
  {
    get { return m_fileNumber != null; }
  }
  public int fileNumber
  {
    get { return m_fileNumber ?? default(int); }
    set 
    { 
        if(m_fileNumber != value) 
        { 
            lock(M1FirmwareTransferPartSyncLock) 
            { 
                m_fileNumber = value; 
                updated = true; 
            } 
        } 
    }
  }
  public override void WriteTo(Stream output)
  {
    lock(M1FirmwareTransferPartSyncLock) 
    { 
        int serialized_size = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized_size);
        Write(codedOutput);
        codedOutput.flush();
    } 
  }

  public override void WriteDelimitedTo( Stream output, int address )
  {
    lock(M1FirmwareTransferPartSyncLock) 
    { 
        // The prefix value covers the address varint plus the fields, not just the fields.
        int natural_size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address); 

        int final_size = natural_size; 
        // The bracketed difference is 0 here, so this adds only the prefix size; with 100 bytes of
        // fields and a one-byte address, natural_size is 101 and final_size 102 if 101 fits in one
        // byte.
        final_size += ((final_size - natural_size) + CodedOutputStream.computeInt32SizeNoTag(natural_size)); 

        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, final_size);
        // Written as prefix, address, fields; a reader must consume them in that order.
        codedOutput.writeInt32NoTag(natural_size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
    } 
  }

  public override byte[] GetBytes() 
  {
      lock (M1FirmwareTransferPartSyncLock) 
      { 
          using (MemoryStream ms = new MemoryStream()) 
          { 
              // The stream is rewound after WriteTo, then copied out with one Read of its full
              // length.
              WriteTo(ms); 
              ms.Seek(0, SeekOrigin.Begin); 
              byte[] result = new byte[ms.Length]; 
              ms.Read(result, 0, (int)ms.Length); 
              return result; 
          } 
      } 
  }

  public override byte[] GetBytesDelimited(int address)
  {
      lock(M1FirmwareTransferPartSyncLock) 
      { 
          using (MemoryStream ms = new MemoryStream()) 
          { 
              // Same copy-out as GetBytes, but the array starts with the prefix and address.
              WriteDelimitedTo(ms, address); 
              ms.Seek(0, SeekOrigin.Begin); 
              byte[] result = new byte[ms.Length]; 
              ms.Read(result, 0, (int)ms.Length); 
              return result; 
          } 
      } 
  }

  protected override void Write(CodedOutputStream output)
  {
    lock(M1FirmwareTransferPartSyncLock) 
    { 
      // All four fields go out on every write in field-number order, taken from the getters so
      // unset values become empty arrays or 0.
      output.writeBytes (1, requestId);
      output.writeBytes (2, firmwarePart);
      output.writeInt32 (3, partLength);
      output.writeInt32 (4, fileNumber);
      // Unknown fields collected while parsing are appended after the known ones.
      WriteUnknownFields(output);
    } 
  }

  /// <summary>
  /// -1 marks that no size has been cached yet.
  /// </summary>
  private int memoizedSerializedSize = -1;
  protected override int SerializedSize()
  {
    // Unknown-field size is added on every call rather than stored in the cache.
    int unknownFieldsSize = UnknownFieldsSerializedSize;
    int currentSize = memoizedSerializedSize;
    // Read outside the lock; a cached size is only trusted when no setter has run since it was
    // stored.
    if(currentSize != -1 && !updated) 
        return currentSize + unknownFieldsSize; 
    lock(M1FirmwareTransferPartSyncLock)
    { 
        currentSize = 0;
      // The four terms must mirror Write field for field, or the size passed to newInstance will
      // not match the bytes produced.
      currentSize += CodedOutputStream.computeBytesSize( 1, requestId );
      currentSize += CodedOutputStream.computeBytesSize( 2, firmwarePart );
      currentSize += CodedOutputStream.computeInt32Size( 3, partLength );
      currentSize += CodedOutputStream.computeInt32Size( 4, fileNumber );
      memoizedSerializedSize = currentSize;
      updated = false;
    } 
    return currentSize + unknownFieldsSize;
  }


  /// <summary>
  /// These overloads only choose how the CodedInputStream is created; decoding is in the private
  /// overload.
  /// </summary>
  public static M1FirmwareTransferPart ParseM1FirmwareTransferPart(byte[] bytes)
  {
    return ParseM1FirmwareTransferPart(CodedInputStream.newInstance( bytes ));
  }

  public static M1FirmwareTransferPart ParseM1FirmwareTransferPart(byte[] bytes, int offset, int length)
  {
    return ParseM1FirmwareTransferPart(CodedInputStream.newInstance( bytes, offset, length ));
  }

  public static M1FirmwareTransferPart ParseM1FirmwareTransferPart(Stream stream)
  {
    return ParseM1FirmwareTransferPart(CodedInputStream.newInstance( stream ));
  }

  private static M1FirmwareTransferPart ParseM1FirmwareTransferPart(CodedInputStream input) 
  {
      M1FirmwareTransferPart result = new M1FirmwareTransferPart();

    // A tag value of 0 ends the loop; each tag is field number times 8 plus wire type.
    for ( int tag = input.readTag(); tag != 0; tag = input.readTag())
    {
      switch (tag) 
      {
        // Tag 10: field 1, wire type 2 (length-delimited bytes).
        case 10: 
          result.requestId = input.readBytes();
          break;

        // Tag 18: field 2 (2 << 3 = 16) plus wire type 2, the firmware bytes.
        case 18: 
          result.firmwarePart = input.readBytes();
          break;

        // Tag 24: field 3 (3 << 3) with wire type 0, a varint int32.
        case 24: 
          result.partLength = input.readInt32();
          break;

        // Tag 32: field 4 (4 << 3) with wire type 0.
        case 32: 
          result.fileNumber = input.readInt32();
          break;

        // Anything else, even field 2 sent with another wire type, is passed to the base class
        // rather than failing.
        default:
          result.ParseUnknownField(tag, input);
          break;
      }
    }
    // The setters marked the result updated, so its first size query recomputes; a field seen
    // twice keeps its last value.
    return result;
  }
  
  /// <summary>
  /// Connects MessageBuilder's Parse hook to the private parser so the generic builder can create
  /// this type.
  /// </summary>
  public sealed class M1FirmwareTransferPartBuilder : MessageBuilder<M1FirmwareTransferPart>
  {
      protected override M1FirmwareTransferPart Parse(CodedInputStream input)
      {
          return M1FirmwareTransferPart.ParseM1FirmwareTransferPart( input );
      }
  }
}
}

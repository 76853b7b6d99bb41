/*
 * Holds three fields (a request id, an OperationStatus and a part number) and converts them to and
 * from a tagged varint wire form. Setters raise the updated flag so that SerializedSize recomputes
 * its cached size. The write methods size their output from that value and call Write, which emits
 * fields 1 to 3 and then any unknown fields. Parsing from bytes, from a slice or from a stream
 * always ends in one private reader that assigns through the setters. One static lock object is
 * shared by every instance.
 */
using System.IO;
using VarintEncodingBase;  
namespace Elronex.Device.G1.Bt.Messages { 
public class G1FirmwareTransferPartResponse : Message
{
    private bool updated;
    private static readonly object G1FirmwareTransferPartResponseSyncLock = new object();
  public const int REQUESTID_FIELD_NUMBER = 1;
  /// <summary>
  /// Null until set. HasRequestId is the only way to tell an unset field from an empty array,
  /// because the getter returns a new empty array for both.
  /// </summary>
  private byte[] m_requestId = null;
  public bool HasRequestId
  {
    get { return m_requestId != null; }
  }
  public byte[] requestId
  {
    get { return m_requestId ?? new byte[0]; }
    set 
    { 
        if(m_requestId != value) 
        { 
            lock(G1FirmwareTransferPartResponseSyncLock) 
            { 
                m_requestId = value; 
                updated = true; 
            } 
        } 
    }
  }
  public const int STATUS_FIELD_NUMBER = 2;
  /// <summary>
  /// Nullable wrapper over the enum; when unset, the getter falls back to the enum's zero value.
  /// </summary>
  private OperationStatus? m_status = null;
  public bool HasStatus
  {
    get { return m_status != null; }
  }
  public OperationStatus status
  {
    get { return m_status ?? default(OperationStatus); }
    set 
    { 
        // This is a lifted comparison: null against any value counts as a change, so even the
        // default status gets stored and HasStatus becomes true.
        if(m_status != value) 
        { 
            lock(G1FirmwareTransferPartResponseSyncLock) 
            { 
                m_status = value; 
                updated = true; 
            } 
        } 
    }
  }
  public const int PARTNUMBER_FIELD_NUMBER = 3;
  private int? m_partNumber = null;
  public bool HasPartNumber
  {
    get { return m_partNumber != null; }
  }
  public int partNumber
  {
    get { return m_partNumber ?? default(int); }
    set 
    { 
        if(m_partNumber != value) 
        { 
            lock(G1FirmwareTransferPartResponseSyncLock) 
            { 
                m_partNumber = value; 
                updated = true; 
            } 
        } 
    }
  }
  public override void WriteTo(Stream output)
  {
    lock(G1FirmwareTransferPartResponseSyncLock) 
    { 
        int serialized_size = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized_size);
        Write(codedOutput);
        codedOutput.flush();
    } 
  }

  /// <summary>
  /// The output is a varint length, then the address as an unsigned varint, then the body; the
  /// length counts the address and the body. Example: a 3-byte body and address 300 (two varint
  /// bytes) give natural_size 5, and one byte for the prefix makes 6.
  /// </summary>
  public override void WriteDelimitedTo( Stream output, int address )
  {
    lock(G1FirmwareTransferPartResponseSyncLock) 
    { 
        int natural_size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address); 

        int final_size = natural_size; 
        // final_size equals natural_size on entry, so only the prefix's own varint width is added.
        final_size += ((final_size - natural_size) + CodedOutputStream.computeInt32SizeNoTag(natural_size)); 

        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, final_size);
        codedOutput.writeInt32NoTag(natural_size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
    } 
  }

  /// <summary>
  /// WriteTo takes the same monitor again without blocking, because C# locks are reentrant.
  /// </summary>
  public override byte[] GetBytes() 
  {
      lock (G1FirmwareTransferPartResponseSyncLock) 
      { 
          using (MemoryStream ms = new MemoryStream()) 
          { 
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
      lock(G1FirmwareTransferPartResponseSyncLock) 
      { 
          using (MemoryStream ms = new MemoryStream()) 
          { 
              WriteDelimitedTo(ms, address); 
              ms.Seek(0, SeekOrigin.Begin); 
              byte[] result = new byte[ms.Length]; 
              ms.Read(result, 0, (int)ms.Length); 
              return result; 
          } 
      } 
  }

  /// <summary>
  /// All three fields are written whatever their Has state. The status goes out as its integer
  /// value.
  /// </summary>
  protected override void Write(CodedOutputStream output)
  {
    lock(G1FirmwareTransferPartResponseSyncLock) 
    { 
      output.writeBytes (1, requestId);
      output.writeEnum (2, (int) status);
      output.writeInt32 (3, partNumber);
      WriteUnknownFields(output);
    } 
  }

  private int memoizedSerializedSize = -1;
  /// <summary>
  /// The cached size covers fields 1 to 3 only. Unknown-field bytes are added on each return, so
  /// the cache does not depend on them.
  /// </summary>
  protected override int SerializedSize()
  {
    int unknownFieldsSize = UnknownFieldsSerializedSize;
    int currentSize = memoizedSerializedSize;
    if(currentSize != -1 && !updated) 
        return currentSize + unknownFieldsSize; 
    lock(G1FirmwareTransferPartResponseSyncLock)
    { 
        currentSize = 0;
      currentSize += CodedOutputStream.computeBytesSize( 1, requestId );
      currentSize += CodedOutputStream.computeEnumSize( 2, (int) status );
      currentSize += CodedOutputStream.computeInt32Size( 3, partNumber );
      memoizedSerializedSize = currentSize;
      updated = false;
    } 
    return currentSize + unknownFieldsSize;
  }


  public static G1FirmwareTransferPartResponse ParseG1FirmwareTransferPartResponse(byte[] bytes)
  {
    return ParseG1FirmwareTransferPartResponse(CodedInputStream.newInstance( bytes ));
  }

  public static G1FirmwareTransferPartResponse ParseG1FirmwareTransferPartResponse(byte[] bytes, int offset, int length)
  {
    return ParseG1FirmwareTransferPartResponse(CodedInputStream.newInstance( bytes, offset, length ));
  }

  public static G1FirmwareTransferPartResponse ParseG1FirmwareTransferPartResponse(Stream stream)
  {
    return ParseG1FirmwareTransferPartResponse(CodedInputStream.newInstance( stream ));
  }

  /// <summary>
  /// Tag 10 is field 1, length-delimited (1×8+2). Tags 16 and 24 are fields 2 and 3 as varints (2×8
  /// and 3×8). Reading stops at tag 0, the end of input.
  /// </summary>
  private static G1FirmwareTransferPartResponse ParseG1FirmwareTransferPartResponse(CodedInputStream input) 
  {
      G1FirmwareTransferPartResponse result = new G1FirmwareTransferPartResponse();

    for ( int tag = input.readTag(); tag != 0; tag = input.readTag())
    {
      switch (tag) 
      {
        case 10: 
          result.requestId = input.readBytes();
          break;

        case 16: 
          // The number read is cast as is, so a value with no named OperationStatus member is
          // stored unchanged.
          result.status = (OperationStatus) input.readEnum();
          break;

        case 24: 
          result.partNumber = input.readInt32();
          break;

        default:
          // Other tags, such as 11 or a field 4 at tag 32, go to ParseUnknownField.
          result.ParseUnknownField(tag, input);
          break;
      }
    }
    return result;
  }
  
  /// <summary>
  /// Adapter that lets generic MessageBuilder code reach the private reader.
  /// </summary>
  public sealed class G1FirmwareTransferPartResponseBuilder : MessageBuilder<G1FirmwareTransferPartResponse>
  {
      protected override G1FirmwareTransferPartResponse Parse(CodedInputStream input)
      {
          return G1FirmwareTransferPartResponse.ParseG1FirmwareTransferPartResponse( input );
      }
  }
}
}

/*
 * Carries a byte-array request id (field 1) and an OperationStatus (field 2), and converts them to
 * and from a varint-tagged wire format through CodedOutputStream and CodedInputStream. Setters
 * mark the instance updated so SerializedSize knows to recompute its cached size. WriteTo,
 * WriteDelimitedTo and the two GetBytes methods size the message first and then call Write, which
 * emits the fields followed by any unknown fields kept from parsing. The static parse overloads
 * fill a new instance through the same setters, and the nested builder exposes that parser to the
 * generic MessageBuilder.
 */
using System.IO;
using VarintEncodingBase;  
namespace Elronex.Device.M1.Bt.Messages { 
public class M1BluetoothFirmwareProgramResponse : Message
{
    /// <summary>
    /// Set by the setters and cleared only inside SerializedSize, so it tells whether
    /// memoizedSerializedSize still matches the field values.
    /// </summary>
    private bool updated;
    /// <summary>
    /// Static, so one lock is shared by every instance of this class; C# locks are re-entrant,
    /// which lets GetBytes hold it while WriteTo, SerializedSize and Write take it again on the
    /// same thread.
    /// </summary>
    private static readonly object M1BluetoothFirmwareProgramResponseSyncLock = new object();
  public const int REQUESTID_FIELD_NUMBER = 1;
  private byte[] m_requestId = null;
  public bool HasRequestId
  {
    get { return m_requestId != null; }
  }
  public byte[] requestId
  {
    // An unset id reads as an empty array, so Write still emits field 1 with zero length instead
    // of skipping it.
    get { return m_requestId ?? new byte[0]; }
    set 
    { 
        // This compares array references, not contents, so only assigning another array instance
        // or null marks the cached size as stale.
        if(m_requestId != value) 
        { 
            lock(M1BluetoothFirmwareProgramResponseSyncLock) 
            { 
                m_requestId = value; 
                updated = true; 
            } 
        } 
    }
  }
  public const int STATUS_FIELD_NUMBER = 2;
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
        // A null nullable compared with a plain value is unequal, so even a first assignment of
        // the enum's zero value sets HasStatus and updated.
        if(m_status != value) 
        { 
            lock(M1BluetoothFirmwareProgramResponseSyncLock) 
            { 
                m_status = value; 
                updated = true; 
            } 
        } 
    }
  }
  public override void WriteTo(Stream output)
  {
    lock(M1BluetoothFirmwareProgramResponseSyncLock) 
    { 
        int serialized_size = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized_size);
        Write(codedOutput);
        codedOutput.flush();
    } 
  }

  public override void WriteDelimitedTo( Stream output, int address )
  {
    lock(M1BluetoothFirmwareProgramResponseSyncLock) 
    { 
        // The length prefix counts the address varint as well as the fields, so a reader's length
        // covers both.
        int natural_size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address); 

        int final_size = natural_size; 
        // Here final_size - natural_size is 0, so final_size becomes natural_size plus the
        // prefix's own size; e.g. 20 bytes of fields and a one-byte address give natural_size 21,
        // and a one-byte prefix makes 22.
        final_size += ((final_size - natural_size) + CodedOutputStream.computeInt32SizeNoTag(natural_size)); 

        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, final_size);
        // Order on the wire is length prefix, address, then fields.
        codedOutput.writeInt32NoTag(natural_size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
    } 
  }

  public override byte[] GetBytes() 
  {
      lock (M1BluetoothFirmwareProgramResponseSyncLock) 
      { 
          using (MemoryStream ms = new MemoryStream()) 
          { 
              WriteTo(ms); 
              // WriteTo leaves the position at the end, so it is rewound before one Read copies
              // the whole stream into the array.
              ms.Seek(0, SeekOrigin.Begin); 
              byte[] result = new byte[ms.Length]; 
              ms.Read(result, 0, (int)ms.Length); 
              return result; 
          } 
      } 
  }

  public override byte[] GetBytesDelimited(int address)
  {
      lock(M1BluetoothFirmwareProgramResponseSyncLock) 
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

  protected override void Write(CodedOutputStream output)
  {
    lock(M1BluetoothFirmwareProgramResponseSyncLock) 
    { 
      // Both fields are written unconditionally from the getters, so an unset message sends an
      // empty id and status 0, and a reader then sees both as present.
      output.writeBytes (1, requestId);
      output.writeEnum (2, (int) status);
      WriteUnknownFields(output);
    } 
  }

  /// <summary>
  /// -1 means no size cached yet, since a real size is never negative.
  /// </summary>
  private int memoizedSerializedSize = -1;
  protected override int SerializedSize()
  {
    // Unknown-field size is read on every call and never cached; only the known fields are
    // memoized.
    int unknownFieldsSize = UnknownFieldsSerializedSize;
    int currentSize = memoizedSerializedSize;
    // Checked before taking the lock: the cache is reused only if a size was computed and no
    // setter ran since.
    if(currentSize != -1 && !updated) 
        return currentSize + unknownFieldsSize; 
    lock(M1BluetoothFirmwareProgramResponseSyncLock)
    { 
        currentSize = 0;
      // These terms must match what Write emits, or the size given to the stream disagrees with
      // the bytes written.
      currentSize += CodedOutputStream.computeBytesSize( 1, requestId );
      currentSize += CodedOutputStream.computeEnumSize( 2, (int) status );
      memoizedSerializedSize = currentSize;
      updated = false;
    } 
    return currentSize + unknownFieldsSize;
  }


  /// <summary>
  /// The public overloads only wrap their input in a CodedInputStream; all decoding happens in the
  /// private overload.
  /// </summary>
  public static M1BluetoothFirmwareProgramResponse ParseM1BluetoothFirmwareProgramResponse(byte[] bytes)
  {
    return ParseM1BluetoothFirmwareProgramResponse(CodedInputStream.newInstance( bytes ));
  }

  public static M1BluetoothFirmwareProgramResponse ParseM1BluetoothFirmwareProgramResponse(byte[] bytes, int offset, int length)
  {
    return ParseM1BluetoothFirmwareProgramResponse(CodedInputStream.newInstance( bytes, offset, length ));
  }

  public static M1BluetoothFirmwareProgramResponse ParseM1BluetoothFirmwareProgramResponse(Stream stream)
  {
    return ParseM1BluetoothFirmwareProgramResponse(CodedInputStream.newInstance( stream ));
  }

  private static M1BluetoothFirmwareProgramResponse ParseM1BluetoothFirmwareProgramResponse(CodedInputStream input) 
  {
      M1BluetoothFirmwareProgramResponse result = new M1BluetoothFirmwareProgramResponse();

    // The loop stops when readTag returns 0; each tag is the field number shifted left by 3 plus a
    // wire type.
    for ( int tag = input.readTag(); tag != 0; tag = input.readTag())
    {
      switch (tag) 
      {
        // 10 is field 1 (1 << 3) with wire type 2, a length-delimited byte run.
        case 10: 
          result.requestId = input.readBytes();
          break;

        // 16 is field 2 (2 << 3) with wire type 0, a varint; the cast to OperationStatus keeps
        // numbers that are not declared members.
        case 16: 
          result.status = (OperationStatus) input.readEnum();
          break;

        // Any other tag, including a known field number with a different wire type, goes to the
        // base class instead of being rejected.
        default:
          result.ParseUnknownField(tag, input);
          break;
      }
    }
    // Values were set through the setters, so the result is marked updated, and a repeated tag
    // overwrites the earlier value.
    return result;
  }
  
  /// <summary>
  /// Routes MessageBuilder's Parse hook to the private static parser so the generic builder can
  /// produce this type.
  /// </summary>
  public sealed class M1BluetoothFirmwareProgramResponseBuilder : MessageBuilder<M1BluetoothFirmwareProgramResponse>
  {
      protected override M1BluetoothFirmwareProgramResponse Parse(CodedInputStream input)
      {
          return M1BluetoothFirmwareProgramResponse.ParseM1BluetoothFirmwareProgramResponse( input );
      }
  }
}
}

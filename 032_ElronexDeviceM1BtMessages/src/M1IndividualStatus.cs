/*
 * Carries a status snapshot: an optional stage, an OperationStatus, an optional failure reason, an
 * int percent and a firmware type, as fields 1 to 5. Stage and reason are written only when set
 * and can be reset with their Clear methods; the other three are always written. Setters and Clear
 * methods flag changes so the cached size is rebuilt before the next write. Write and
 * SerializedSize apply the same conditions, so the computed size matches the bytes. Parsing reads
 * tags in any order through the setters, and the nested builder exposes the parser to
 * MessageBuilder.
 */
using System.IO;
using VarintEncodingBase;  
namespace Elronex.Device.M1.Bt.Messages { 
public class M1IndividualStatus : Message
{
    private bool updated;
    /// <summary>
    /// Static, so every instance shares this one lock; re-entrancy lets GetBytes, WriteTo,
    /// SerializedSize and Write nest on one thread.
    /// </summary>
    private static readonly object M1IndividualStatusSyncLock = new object();
  public const int STAGE_FIELD_NUMBER = 1;
  private int? m_stage = null;
  public bool HasStage
  {
    get { return m_stage != null; }
  }
  /// <summary>
  /// Returns stage to unset, so Write and SerializedSize stop emitting field 1; updated is set even
  /// if stage was already unset.
  /// </summary>
  public void ClearStage() 
  { 
    lock(M1IndividualStatusSyncLock) 
    { 
        m_stage = default(int?); 
        updated = true; 
    }
  }

  public int stage
  {
    // An unset stage reads as 0, but unlike most fields it is not written while unset.
    get { return m_stage ?? default(int); }
    set 
    { 
        // The first assignment always passes this check because a null field differs from any
        // value, so setting stage to 0 still makes HasStage true and gets field 1 written.
        if(m_stage != value) 
        { 
            lock(M1IndividualStatusSyncLock) 
            { 
                m_stage = value; 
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
    // Unset status reads as the enum's zero value and is always written.
    get { return m_status ?? default(OperationStatus); }
    set 
    { 
        if(m_status != value) 
        { 
            lock(M1IndividualStatusSyncLock) 
            { 
                m_status = value; 
                updated = true; 
            } 
        } 
    }
  }
  public const int REASON_FIELD_NUMBER = 3;
  private M1BluetoothFirmwareFailureReason? m_reason = null;
  public bool HasReason
  {
    get { return m_reason != null; }
  }
  public M1BluetoothFirmwareFailureReason reason
  {
    // Unset reads as the enum's zero value; HasReason, not this getter, decides whether field 3 is
    // written.
    get { return m_reason ?? default(M1BluetoothFirmwareFailureReason); }
    set 
    { 
        if(m_reason != value) 
        { 
            lock(M1IndividualStatusSyncLock) 
            { 
                m_reason = value; 
                updated = true; 
            } 
        } 
    }
  }
  /// <summary>
  /// Unsets reason so field 3 is left out of both the size and the output.
  /// </summary>
  public void ClearReason() 
  { 
    lock(M1IndividualStatusSyncLock) 
    { 
        m_reason = default(M1BluetoothFirmwareFailureReason?); 
        updated = true; 
    }
  }

  public const int PERCENT_FIELD_NUMBER = 4;
  private int? m_percent = null;
  public bool HasPercent
  {
    get { return m_percent != null; }
  }
  public int percent
  {
    // Percent is always written, so an unset value goes out as 0; no range is enforced here.
    get { return m_percent ?? default(int); }
    set 
    { 
        if(m_percent != value) 
        { 
            lock(M1IndividualStatusSyncLock) 
            { 
                m_percent = value; 
                updated = true; 
            } 
        } 
    }
  }
  public const int TYPE_FIELD_NUMBER = 5;
  /// <summary>
  /// Uses the FirmwareType enum nested in M1FirmwareTransferRequest; unset reads as its zero value
  /// and is still written.
  /// </summary>
  private M1FirmwareTransferRequest.FirmwareType? m_type = null;
  public bool HasType
  {
    get { return m_type != null; }
  }
  public M1FirmwareTransferRequest.FirmwareType type
  {
    get { return m_type ?? default(M1FirmwareTransferRequest.FirmwareType); }
    set 
    { 
        if(m_type != value) 
        { 
            lock(M1IndividualStatusSyncLock) 
            { 
                m_type = value; 
                updated = true; 
            } 
        } 
    }
  }
  public override void WriteTo(Stream output)
  {
    lock(M1IndividualStatusSyncLock) 
    { 
        int serialized_size = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized_size);
        Write(codedOutput);
        codedOutput.flush();
    } 
  }

  public override void WriteDelimitedTo( Stream output, int address )
  {
    lock(M1IndividualStatusSyncLock) 
    { 
        // The prefix value counts the address varint together with the fields.
        int natural_size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address); 

        int final_size = natural_size; 
        // The bracketed term is 0, leaving natural_size plus the prefix size; e.g. 9 bytes of
        // fields and a one-byte address give 10, then 11.
        final_size += ((final_size - natural_size) + CodedOutputStream.computeInt32SizeNoTag(natural_size)); 

        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, final_size);
        // Order: length prefix, address, fields.
        codedOutput.writeInt32NoTag(natural_size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
    } 
  }

  public override byte[] GetBytes() 
  {
      lock (M1IndividualStatusSyncLock) 
      { 
          using (MemoryStream ms = new MemoryStream()) 
          { 
              // The stream is rewound after writing and copied out with one Read.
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
      lock(M1IndividualStatusSyncLock) 
      { 
          using (MemoryStream ms = new MemoryStream()) 
          { 
              // Same as GetBytes but includes the prefix and address.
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
    lock(M1IndividualStatusSyncLock) 
    { 
      // Stage is emitted only when set: with stage unset nothing is written for field 1, while
      // stage = 0 writes field 1 with value 0.
      if (HasStage) output.writeInt32 (1, stage);
      output.writeEnum (2, (int) status);
      // Reason follows the same rule as stage; status, percent and type below are written whether
      // set or not.
      if (HasReason) output.writeEnum (3, (int) reason);
      output.writeInt32 (4, percent);
      output.writeEnum (5, (int) type);
      WriteUnknownFields(output);
    } 
  }

  /// <summary>
  /// -1 means no cached size yet.
  /// </summary>
  private int memoizedSerializedSize = -1;
  protected override int SerializedSize()
  {
    // Unknown-field size is added on every call and never cached.
    int unknownFieldsSize = UnknownFieldsSerializedSize;
    int currentSize = memoizedSerializedSize;
    // Read before locking; the cached value is used only if no setter or Clear method has run
    // since it was stored.
    if(currentSize != -1 && !updated) 
        return currentSize + unknownFieldsSize; 
    lock(M1IndividualStatusSyncLock)
    { 
        currentSize = 0;
      // The HasStage and HasReason tests here must match those in Write, or the size would count a
      // field that is not written, or miss one that is.
      if (HasStage) currentSize += CodedOutputStream.computeInt32Size (1, stage);
      currentSize += CodedOutputStream.computeEnumSize( 2, (int) status );
      if (HasReason) currentSize += CodedOutputStream.computeEnumSize( 3, (int) reason );
      currentSize += CodedOutputStream.computeInt32Size( 4, percent );
      currentSize += CodedOutputStream.computeEnumSize( 5, (int) type );
      memoizedSerializedSize = currentSize;
      updated = false;
    } 
    return currentSize + unknownFieldsSize;
  }


  /// <summary>
  /// The public overloads differ only in how the CodedInputStream is built.
  /// </summary>
  public static M1IndividualStatus ParseM1IndividualStatus(byte[] bytes)
  {
    return ParseM1IndividualStatus(CodedInputStream.newInstance( bytes ));
  }

  public static M1IndividualStatus ParseM1IndividualStatus(byte[] bytes, int offset, int length)
  {
    return ParseM1IndividualStatus(CodedInputStream.newInstance( bytes, offset, length ));
  }

  public static M1IndividualStatus ParseM1IndividualStatus(Stream stream)
  {
    return ParseM1IndividualStatus(CodedInputStream.newInstance( stream ));
  }

  private static M1IndividualStatus ParseM1IndividualStatus(CodedInputStream input) 
  {
      M1IndividualStatus result = new M1IndividualStatus();

    // Stops on a 0 tag; tags combine field number << 3 with wire type, and these five all use wire
    // type 0 (varint).
    for ( int tag = input.readTag(); tag != 0; tag = input.readTag())
    {
      switch (tag) 
      {
        // 8 = field 1 << 3; going through the setter makes HasStage true, so the stage is written
        // again on output.
        case 8: 
          result.stage = input.readInt32();
          break;

        case 16: 
          result.status = (OperationStatus) input.readEnum();
          break;

        // 24 = field 3; the cast accepts numbers that are not declared members of the enum.
        case 24: 
          result.reason = (M1BluetoothFirmwareFailureReason) input.readEnum();
          break;

        case 32: 
          result.percent = input.readInt32();
          break;

        // 40 = field 5, cast to the nested FirmwareType enum without a range check.
        case 40: 
          result.type = (M1FirmwareTransferRequest.FirmwareType) input.readEnum();
          break;

        // Any other tag, such as a known field sent with a length-delimited wire type, is handed
        // to the base class.
        default:
          result.ParseUnknownField(tag, input);
          break;
      }
    }
    // Fields set by the setters leave the result flagged updated; a repeated tag keeps its last
    // value.
    return result;
  }
  
  /// <summary>
  /// Forwards MessageBuilder's Parse hook to the private parser so the generic builder can create
  /// this type.
  /// </summary>
  public sealed class M1IndividualStatusBuilder : MessageBuilder<M1IndividualStatus>
  {
      protected override M1IndividualStatus Parse(CodedInputStream input)
      {
          return M1IndividualStatus.ParseM1IndividualStatus( input );
      }
  }
}
}

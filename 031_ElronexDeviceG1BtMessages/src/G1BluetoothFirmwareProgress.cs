/*
 * Holds one firmware progress message for a Bluetooth device and converts it to and from a
 * tag-prefixed binary encoding. Its fields are a nested device, an operation status, optional
 * current and total stage counts, a repeated list of per-item statuses and an optional reset
 * status. Setters and list mutators take one static lock and raise the updated flag, which makes
 * SerializedSize recompute instead of reusing its memoized value. WriteTo and WriteDelimitedTo
 * compute the size first and then call Write, and GetBytes and GetBytesDelimited capture that
 * output in memory. A private reader dispatches on each tag and passes unrecognised tags to the
 * unknown-field store, which Write appends at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.G1.Bt.Messages
{
  public class G1BluetoothFirmwareProgress : Message {
    #region Members
    /// <summary>
    /// Static, so this one lock object serializes mutation and serialization across every instance
    /// of the class, not just within one message.
    /// </summary>
    private static readonly object  G1BluetoothFirmwareProgressSyncLock  =  new object();
    /// <summary>
    /// Dirty flag: every setter, add, remove and clear sets it to true. Only SerializedSize resets
    /// it to false, after storing a fresh size.
    /// </summary>
    private bool updated = false;    public const Int32 DEVICE_FIELD_NUMBER = 1;
    private G1BluetoothDevice m_device;
    public bool HasDevice {
      get {
        return m_device != null;
      }
    }
    public G1BluetoothDevice device {
      get {
        return this.m_device;
      } set {
        // Reference comparison: assigning the same instance leaves updated untouched, so the
        // memoized size stays in use.
        if (this.m_device  !=  value) {
          lock (G1BluetoothFirmwareProgressSyncLock) {
            this.m_device = value;
            updated = true;
          }
        }
      }
    }public const Int32 STATUS_FIELD_NUMBER = 2;
    /// <summary>
    /// Nullable so an unset status can be told apart from an explicitly set default value.
    /// </summary>
    private OperationStatus? m_status;
    public bool HasStatus {
      get {
        return m_status != null;
      }
    }
    public OperationStatus status {
      get {
        // An unset status reads as the enum's default value; only HasStatus tells that apart from
        // an explicit default.
        return m_status ?? default(OperationStatus);
      } set {
        if (m_status != value) {
          lock (G1BluetoothFirmwareProgressSyncLock) {
            this.m_status = value;
            updated = true;
          }
        }
      }
    }public const Int32 CURRENTSTAGE_FIELD_NUMBER = 3;
    private Int32? m_currentStage;
    public bool HasCurrentStage {
      get {
        return m_currentStage != null;
      }
    }
    /// <summary>
    /// Returns the field to unset so Write omits field 3; updated is raised even when the field was
    /// already null.
    /// </summary>
    public void ClearCurrentStage() {
      lock (G1BluetoothFirmwareProgressSyncLock) {
        this.m_currentStage = null;
            updated = true;
      }
    }
    public Int32 currentStage {
      get {
        return m_currentStage ?? default(Int32);
      } set {
        // This is a nullable comparison, so setting 0 on an unset field counts as a change,
        // because null != 0, and HasCurrentStage becomes true.
        if (m_currentStage != value) {
          lock (G1BluetoothFirmwareProgressSyncLock) {
            this.m_currentStage = value;
            updated = true;
          }
        }
      }
    }public const Int32 TOTALSTAGES_FIELD_NUMBER = 4;
    /// <summary>
    /// Same semantics as currentStage: null until set, read as 0 when unset, and written only when
    /// present.
    /// </summary>
    private Int32? m_totalStages;
    public bool HasTotalStages {
      get {
        return m_totalStages != null;
      }
    }
    public void ClearTotalStages() {
      lock (G1BluetoothFirmwareProgressSyncLock) {
        this.m_totalStages = null;
            updated = true;
      }
    }
    public Int32 totalStages {
      get {
        return m_totalStages ?? default(Int32);
      } set {
        if (m_totalStages != value) {
          lock (G1BluetoothFirmwareProgressSyncLock) {
            this.m_totalStages = value;
            updated = true;
          }
        }
      }
    }private readonly List<G1IndividualStatus> m_statuses = new List<G1IndividualStatus>();
    public const Int32 STATUSES_FIELD_NUMBER = 5;
    /// <summary>
    /// Returns the live list itself, so an enumeration sees entries added or removed later.
    /// </summary>
    public IEnumerable<G1IndividualStatus> statuses {
      get {
        return m_statuses;
      }
    }
    /// <summary>
    /// True only when at least one entry is held, so an empty list looks the same as an absent
    /// field.
    /// </summary>
    public bool HasStatuses {
      get {
        return (m_statuses.Count  >  0);
      }
    }
        /// <summary>
        /// Appends in call order and rejects neither duplicates nor null. The parser calls this for
        /// each field-5 entry, so wire order is kept.
        /// </summary>
        public void AddStatusesItem(G1IndividualStatus item) {
            lock (G1BluetoothFirmwareProgressSyncLock) {
                updated = true;
                m_statuses.Add(item);
            }
        }

    /// <summary>
    /// Removes the first entry that List equality matches; if the item is absent, nothing changes
    /// and updated stays as it was.
    /// </summary>
    public void RemoveStatusesItem(G1IndividualStatus item) {
            if (m_statuses.Contains(item)) {
                        lock (G1BluetoothFirmwareProgressSyncLock) {
                updated = true;
                            m_statuses.Remove(item);
                }       
            }
    }

    /// <summary>
    /// Indices at or beyond Count throw IndexOutOfRangeException; a negative index passes the check
    /// and the list indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public G1IndividualStatus GetStatusesAtIndex(int index)
    {
      if (m_statuses.Count  >  index) {
        return m_statuses[index];
      }
      else {
        throw new IndexOutOfRangeException();
      }
    }
    public void ClearStatuses() {
      lock (G1BluetoothFirmwareProgressSyncLock) {
        updated = true;
        m_statuses.Clear();
      }
    }public const Int32 RESETSTATUS_FIELD_NUMBER = 6;
    private G1BluetoothResetStatus? m_resetStatus;
    public bool HasResetStatus {
      get {
        return m_resetStatus != null;
      }
    }
    public G1BluetoothResetStatus resetStatus {
      get {
        return m_resetStatus ?? default(G1BluetoothResetStatus);
      } set {
        if (m_resetStatus != value) {
          lock (G1BluetoothFirmwareProgressSyncLock) {
            this.m_resetStatus = value;
            updated = true;
          }
        }
      }
    }
    public void ClearResetStatus() {
      lock (G1BluetoothFirmwareProgressSyncLock) {
        this.m_resetStatus = null;
            updated = true;
      }
    }

    #endregion
        /// <summary>
        /// Cached size of the known fields, where -1 means not yet computed. Unknown-field bytes
        /// are added on each call and are never stored here.
        /// </summary>
        private int memoizedSerializedSize = -1;

        /// <summary>
    /// Writes the protocol message to the supplied stream. 
    /// Synchronized.
    /// </summary>
    public override void WriteTo(Stream output) {
      
      // The lock is held across sizing and writing, so no setter can change a field between
      // computing the size handed to the coded stream and writing the bytes.
      lock  (G1BluetoothFirmwareProgressSyncLock) {
        int size  =  SerializedSize();
        CodedOutputStream codedOutput  =  CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Writes the protocol message to the supplied stream, prefixed by the
    /// serialized size of the protocol message and the supplied address.
    /// Synchronized.
    /// </summary>
    public override void WriteDelimitedTo(Stream output, int address) {
      lock  (G1BluetoothFirmwareProgressSyncLock) {
        // Frame layout: a varint length, then a varint address, then the message, where the length
        // counts the address bytes plus the message. For a 20-byte message and address 5: the
        // address takes 1 byte, size is 21, and its own varint takes 1 byte, so the frame is 22
        // bytes.
        int size  =  SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalBufferSize  =  size + CodedOutputStream.computeInt32SizeNoTag(size);
        CodedOutputStream codedOutput  =  CodedOutputStream.newInstance(output, totalBufferSize);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Serializes the protocol message into a byte array.
    /// Synchronized.
    /// </summary>
    public override byte[] GetBytes() {
      // WriteTo takes the same lock again on this thread, which works because C# monitors are
      // reentrant for their owner.
      lock  (G1BluetoothFirmwareProgressSyncLock) {
        byte[] bytes;
        using (MemoryStream stream = new MemoryStream()) {
          WriteTo(stream);
          // Rewind, because writing left the position at the end of the stream.
          stream.Seek(0, SeekOrigin.Begin);
          bytes = new byte[stream.Length];
          stream.Read(bytes, 0, (int)(stream.Length));
        }
        return bytes;
      }
    }

    /// <summary>
    /// Serializes the protocol message, prefixed by its size and the supplied address, into a byte array.
    /// Synchronized.
    /// </summary>
    public override byte[] GetBytesDelimited(int address)
    {
      lock (G1BluetoothFirmwareProgressSyncLock)
      {
        byte[] bytes;
        using (MemoryStream stream = new MemoryStream())
        {
          WriteDelimitedTo(stream, address);
          stream.Seek(0, SeekOrigin.Begin);
          bytes = new byte[stream.Length];
          stream.Read(bytes, 0, (int)(stream.Length));
        }
        return bytes;
      }
        }

        protected override void Write(VarintEncodingBase.CodedOutputStream output)
        {
            lock (G1BluetoothFirmwareProgressSyncLock)
            {
                // Device and status are written on every call with no Has check; an unset status
                // is passed as the enum default.
                output.writeMessage(1, device);
                output.writeEnum(2, (int)status);
                // Optional scalars are emitted only when set. The field order and presence checks
                // must match SerializedSize, because that size is computed before writing.
                if (HasCurrentStage)
                {
                    output.writeInt32(3, currentStage);
                }
                if (HasTotalStages)
                {
                    output.writeInt32(4, totalStages);
                }
                // Each list entry becomes its own field-5 record, in list order.
                foreach (G1IndividualStatus element in m_statuses)
                {
                    output.writeMessage(5, element);
                }
                if (HasResetStatus)
                {
                    output.writeEnum(6, (int)resetStatus);
                }
                WriteUnknownFields(output);
            }
        }

        protected override int SerializedSize()
        {
            int UnknownFieldsSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // Lock-free fast path: the memo is reused only when it exists and no tracked change
            // has happened since.
            if ((size != -1) && !updated)
            {
                return size + UnknownFieldsSize;
            }
            lock (G1BluetoothFirmwareProgressSyncLock)
            {
                size = 0;
                size += CodedOutputStream.computeMessageSize(1, device);
                size += CodedOutputStream.computeEnumSize(2, (int)status);
                if (HasCurrentStage)
                {
                    size += CodedOutputStream.computeInt32Size(3, currentStage);
                }
                if (HasTotalStages)
                {
                    size += CodedOutputStream.computeInt32Size(4, totalStages);
                }
                foreach (G1IndividualStatus element in m_statuses)
                {
                    size += CodedOutputStream.computeMessageSize(5, element);
                }
                if (HasResetStatus)
                {
                    size += CodedOutputStream.computeEnumSize(6, (int)resetStatus);
                }
                // Stores the size and clears the dirty flag together under the lock.
                memoizedSerializedSize = size;
                updated = false;
            }
            return size + UnknownFieldsSize;
        }

    /// <summary>
    /// The public entry points wrap a byte array, a slice of one or a stream in a coded input, and
    /// all share the one private parser.
    /// </summary>
    public static G1BluetoothFirmwareProgress ParseG1BluetoothFirmwareProgress(byte[] bytes) {
      return ParseG1BluetoothFirmwareProgress(CodedInputStream.newInstance(bytes));
        }

    public static G1BluetoothFirmwareProgress ParseG1BluetoothFirmwareProgress(byte[] bytes, int offset, int length) {
      return ParseG1BluetoothFirmwareProgress(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static G1BluetoothFirmwareProgress ParseG1BluetoothFirmwareProgress(Stream stream)
    {
      return ParseG1BluetoothFirmwareProgress(CodedInputStream.newInstance(stream));
    }

    /// <summary>
    /// Parses an G1BluetoothFirmwareProgress from the supplied CodedInputStream.
    /// </summary>
    private static G1BluetoothFirmwareProgress ParseG1BluetoothFirmwareProgress(CodedInputStream input) {
      // Starts from an empty message, so any field absent from the input stays unset.
      G1BluetoothFirmwareProgress result  =  new G1BluetoothFirmwareProgress();
      int tag;
      for (tag  =  input.readTag(); tag  !=  0; tag  =  input.readTag()) {
        // Each case equals the field number shifted left three bits, combined with a wire type.
        // For example, 42 = (5 << 3) | 2 for the length-delimited statuses entries, and 48 = (6 <<
        // 3) | 0 for the varint reset status.
        switch (tag) {
          case 10: {
              // A repeated single-value tag overwrites the earlier value through its setter,
              // whereas each tag 42 appends one more status.
              result.device = input.readMessage<G1BluetoothDevice>(new G1BluetoothDevice.G1BluetoothDeviceBuilder());
              break;
            }
          case 16: {
              result.status = (OperationStatus)input.readEnum();
              break;
            }
          case 24: {
              result.currentStage = input.readInt32();
              break;
            }
          case 32: {
              result.totalStages = input.readInt32();
              break;
            }
          case 42: {
              result.AddStatusesItem(input.readMessage<G1IndividualStatus>(new G1IndividualStatus.G1IndividualStatusBuilder()));
              break;
            }
          case 48: {
              result.resetStatus = (G1BluetoothResetStatus)input.readEnum();
              break;
            }
          default: {
              // Unrecognised tags are logged in debug builds and stored, so Write can emit them
              // again.
              System.Diagnostics.Debug.Write("Adding to Unknown Fields - " + tag);
              result.ParseUnknownField(tag, input);
              break;
            }
        }
      }

      return result;
    }

        /// <summary>
        /// The builder lets an enclosing message parse this one as a nested field, as the response
        /// message does for each of its progress entries.
        /// </summary>
        public sealed class G1BluetoothFirmwareProgressBuilder : MessageBuilder<G1BluetoothFirmwareProgress>
        {
            protected override G1BluetoothFirmwareProgress Parse(VarintEncodingBase.CodedInputStream input)
            {
                return G1BluetoothFirmwareProgress.ParseG1BluetoothFirmwareProgress(input);
            }
        }

    #region Extensions
    #endregion
  }
  
}

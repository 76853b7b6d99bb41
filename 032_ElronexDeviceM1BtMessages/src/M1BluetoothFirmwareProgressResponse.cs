/*
 * Represents a response to a firmware progress request: a request identifier as raw bytes, an
 * operation status, a repeated list of progress reports and an optional failure reason. Mutators
 * share the class-wide static lock and the updated flag that invalidates the memoized known-field
 * size. Writers use that size for the coded stream before Write emits the fields in number order.
 * Parsing fills a new instance tag by tag and decodes each progress record with the progress
 * message's nested builder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.M1.Bt.Messages
{
  public class M1BluetoothFirmwareProgressResponse : Message {
    #region Members
    private static readonly object  M1BluetoothFirmwareProgressResponseSyncLock  =  new object();
    /// <summary>
    /// Raised by every mutator and cleared when SerializedSize recomputes the known-field total.
    /// </summary>
    private bool updated = false;    public const Int32 REQUESTID_FIELD_NUMBER = 1;
    /// <summary>
    /// Null means unset. The getter substitutes a new empty array, so readers never see null but
    /// need HasRequestId to tell unset from empty.
    /// </summary>
    private byte[] m_requestId;
    public bool HasRequestId {
      get {
        return m_requestId != null;
      }
    }
    public byte[] requestId {
      get {
        return m_requestId ?? new byte[] {};
      } set {
        // Arrays compare by reference. Assigning a different array with identical contents still
        // marks the size stale, while changing bytes inside the held array does not.
        if (this.m_requestId  !=  value) {
          lock (M1BluetoothFirmwareProgressResponseSyncLock) {
            this.m_requestId = value;
            updated = true;
          }
        }
      }
    }public const Int32 STATUS_FIELD_NUMBER = 2;
    private OperationStatus? m_status;
    public bool HasStatus {
      get {
        return m_status != null;
      }
    }
    public OperationStatus status {
      get {
        return m_status ?? default(OperationStatus);
      } set {
        if (m_status != value) {
          lock (M1BluetoothFirmwareProgressResponseSyncLock) {
            this.m_status = value;
            updated = true;
          }
        }
      }
    }private readonly List<M1BluetoothFirmwareProgress> m_progress = new List<M1BluetoothFirmwareProgress>();
    public const Int32 PROGRESS_FIELD_NUMBER = 3;
    /// <summary>
    /// Returns the live list rather than a copy, so later Add, Remove and Clear calls show through
    /// any enumeration of it.
    /// </summary>
    public IEnumerable<M1BluetoothFirmwareProgress> progress {
      get {
        return m_progress;
      }
    }
    public bool HasProgress {
      get {
        return (m_progress.Count  >  0);
      }
    }
        /// <summary>
        /// Each call appends, duplicates included. Parsing uses this same method for every field 3
        /// record.
        /// </summary>
        public void AddProgressItem(M1BluetoothFirmwareProgress item) {
            lock (M1BluetoothFirmwareProgressResponseSyncLock) {
                updated = true;
                m_progress.Add(item);
            }
        }

        public void RemoveProgressItem(M1BluetoothFirmwareProgress item) {
            // The item is located by equality, and only the first match is removed. An absent item
            // changes nothing, not even the flag.
            if (m_progress.Contains(item)) {
                lock (M1BluetoothFirmwareProgressResponseSyncLock) {
                    updated = true;
                    m_progress.Remove(item);
                }
            }
        }

    public M1BluetoothFirmwareProgress GetProgressAtIndex(int index)
    {
      // An index at or above Count throws IndexOutOfRangeException; only the upper end is checked
      // here.
      if (m_progress.Count  >  index) {
        return m_progress[index];
      }
      else {
        throw new IndexOutOfRangeException();
      }
    }
    public void ClearProgress() {
      lock (M1BluetoothFirmwareProgressResponseSyncLock) {
        updated = true;
        m_progress.Clear();
      }
    }public const Int32 REASON_FIELD_NUMBER = 4;
    private M1BluetoothFirmwareFailureReason? m_reason;
    public bool HasReason {
      get {
        return m_reason != null;
      }
    }
    public M1BluetoothFirmwareFailureReason reason {
      get {
        return m_reason ?? default(M1BluetoothFirmwareFailureReason);
      } set {
        if (m_reason != value) {
          lock (M1BluetoothFirmwareProgressResponseSyncLock) {
            this.m_reason = value;
            updated = true;
          }
        }
      }
    }
    /// <summary>
    /// Clearing drops field 4 from both output and size, and reason then reads as the enum default.
    /// </summary>
    public void ClearReason() {
      lock (M1BluetoothFirmwareProgressResponseSyncLock) {
        this.m_reason = null;
            updated = true;
      }
    }

    #endregion
        private int memoizedSerializedSize = -1;

        /// <summary>
    /// Writes the protocol message to the supplied stream. 
    /// Synchronized.
    /// </summary>
    public override void WriteTo(Stream output) {
      // SerializedSize and Write run under this single hold of the lock, so a mutator on this
      // instance cannot change the fields between sizing and writing.
      lock  (M1BluetoothFirmwareProgressResponseSyncLock) {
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
      lock  (M1BluetoothFirmwareProgressResponseSyncLock) {
        // The prefix length covers the address varint plus the body. Example: a 10-byte body and
        // address 1 give size 11, and its one-byte varint makes totalBufferSize 12.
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
      lock  (M1BluetoothFirmwareProgressResponseSyncLock) {
        byte[] bytes;
        using (MemoryStream stream = new MemoryStream()) {
          WriteTo(stream);
          // WriteTo ends with the position at the stream's end, so it is reset before reading the
          // bytes back.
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
      lock (M1BluetoothFirmwareProgressResponseSyncLock)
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
            lock (M1BluetoothFirmwareProgressResponseSyncLock)
            {
                // requestId and status are always written, as an empty byte string and the enum
                // default when unset. Field 4 is written only when a reason is present.
                output.writeBytes(1, requestId);
                output.writeEnum(2, (int)status);
                foreach (M1BluetoothFirmwareProgress element in m_progress)
                {
                    output.writeMessage(3, element);
                }
                if (HasReason)
                {
                    output.writeEnum(4, (int)reason);
                }
                WriteUnknownFields(output);
            }
        }

        protected override int SerializedSize()
        {
            int UnknownFieldsSize = UnknownFieldsSerializedSize;
            int size = memoizedSerializedSize;
            // Fast path without the lock; a memoized size is reused only while nothing has changed
            // since it was computed and no progress entry, whose own size can change, is held.
            if ((size != -1) && !updated && m_progress.Count == 0)
            {
                return size + UnknownFieldsSize;
            }
            // Recomputation walks every progress entry, so its cost grows with the list. The
            // result is still stored in memoizedSerializedSize, but the fast path ignores it while
            // entries exist.
            lock (M1BluetoothFirmwareProgressResponseSyncLock)
            {
                size = 0;
                // Each addition mirrors one write in Write, including the HasReason condition, so
                // the total matches the emitted bytes.
                size += CodedOutputStream.computeBytesSize(1, requestId);
                size += CodedOutputStream.computeEnumSize(2, (int)status);
                foreach (M1BluetoothFirmwareProgress element in m_progress)
                {
                    size += CodedOutputStream.computeMessageSize(3, element);
                }
                if (HasReason)
                {
                    size += CodedOutputStream.computeEnumSize(4, (int)reason);
                }
                memoizedSerializedSize = size;
                updated = false;
            }
            return size + UnknownFieldsSize;
        }

    public static M1BluetoothFirmwareProgressResponse ParseM1BluetoothFirmwareProgressResponse(byte[] bytes) {
      return ParseM1BluetoothFirmwareProgressResponse(CodedInputStream.newInstance(bytes));
        }

    public static M1BluetoothFirmwareProgressResponse ParseM1BluetoothFirmwareProgressResponse(byte[] bytes, int offset, int length) {
      return ParseM1BluetoothFirmwareProgressResponse(CodedInputStream.newInstance(bytes, offset, length));
    }

    public static M1BluetoothFirmwareProgressResponse ParseM1BluetoothFirmwareProgressResponse(Stream stream)
    {
      return ParseM1BluetoothFirmwareProgressResponse(CodedInputStream.newInstance(stream));
    }

    /// <summary>
    /// Parses an M1BluetoothFirmwareProgressResponse from the supplied CodedInputStream.
    /// </summary>
    private static M1BluetoothFirmwareProgressResponse ParseM1BluetoothFirmwareProgressResponse(CodedInputStream input) {
      M1BluetoothFirmwareProgressResponse result  =  new M1BluetoothFirmwareProgressResponse();
      int tag;
      for (tag  =  input.readTag(); tag  !=  0; tag  =  input.readTag()) {
        switch (tag) {
          // Tags are field number times 8 plus wire type. 10 and 26 are length-delimited fields 1
          // and 3, while 16 and 32 are varint fields 2 and 4.
          case 10: {
              result.requestId = input.readBytes();
              break;
            }
          case 16: {
              result.status = (OperationStatus)input.readEnum();
              break;
            }
          case 26: {
              // The progress builder fully decodes each record, and the result is appended, so
              // entries keep wire order.
              result.AddProgressItem(input.readMessage<M1BluetoothFirmwareProgress>(new M1BluetoothFirmwareProgress.M1BluetoothFirmwareProgressBuilder()));
              break;
            }
          case 32: {
              // The integer read is cast directly to the enum, so an undeclared number is stored
              // as it came.
              result.reason = (M1BluetoothFirmwareFailureReason)input.readEnum();
              break;
            }
          default: {
              // An unrecognised tag is logged to the debug output, then passed along with the
              // stream to ParseUnknownField.
              System.Diagnostics.Debug.Write("Adding to Unknown Fields - " + tag);
              result.ParseUnknownField(tag, input);
              break;
            }
        }
      }

      return result;
    }

        /// <summary>
        /// Routes MessageBuilder parsing to the private parser, so readMessage can decode this
        /// message when given an instance of this builder.
        /// </summary>
        public sealed class M1BluetoothFirmwareProgressResponseBuilder : MessageBuilder<M1BluetoothFirmwareProgressResponse>
        {
            protected override M1BluetoothFirmwareProgressResponse Parse(VarintEncodingBase.CodedInputStream input)
            {
                return M1BluetoothFirmwareProgressResponse.ParseM1BluetoothFirmwareProgressResponse(input);
            }
        }

    #region Extensions
    #endregion
  }
  
}

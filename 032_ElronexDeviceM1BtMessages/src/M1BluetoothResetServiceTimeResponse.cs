/*
 * Carries an operation status and an optional error message and encodes or decodes them in the
 * tagged varint format. Status is always written, even when unset, while the error message is
 * written and sized only when non-empty. Setters mark the cached size stale, and SerializedSize
 * recomputes once per change. The parse overloads fill a fresh instance through the same setters.
 */
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.M1.Bt.Messages {
	public class M1BluetoothResetServiceTimeResponse : VarintEncodingBase.Message
	{
		private bool updated;
		public const int STATUS_FIELD_NUMBER = 1;
		/// <summary>
		/// Nullable so an unset status can be told apart from one set to the enum's zero value,
		/// though both encode the same.
		/// </summary>
		private OperationStatus? m_status;

		public const int ERRORMESSAGE_FIELD_NUMBER = 2;
		private string m_errorMessage;

		public bool HasStatus
		{
			get
			{
				return m_status.HasValue;
			}
		}

		public OperationStatus status
		{
			get
			{
				return m_status.GetValueOrDefault();
			}
			set
			{
				if (m_status != value)
				{
					lock (M1BluetoothResetServiceTimeResponseSyncLock)
					{
						m_status = value;
						updated = true;
					}
				}
			}
		}

		public bool HasErrorMessage
		{
			get
			{
				// An empty or null message counts as absent, so it is neither sized nor written.
				return !string.IsNullOrEmpty(m_errorMessage);
			}
		}

		public string errorMessage
		{
			get
			{
				if (!string.IsNullOrEmpty(m_errorMessage))
				{
					return m_errorMessage;
				}
				return string.Empty;
			}
			set
			{
				if (m_errorMessage != value)
				{
					lock (M1BluetoothResetServiceTimeResponseSyncLock)
					{
						m_errorMessage = value;
						updated = true;
					}
				}
			}
		}

		public override void WriteTo(Stream output)
		{
			lock (M1BluetoothResetServiceTimeResponseSyncLock)
			{
				int serialized = SerializedSize();
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		public override void WriteDelimitedTo(Stream output, int address)
		{
			lock (M1BluetoothResetServiceTimeResponseSyncLock)
			{
				// computeUInt32SizeNoTag gives the address varint's length: 1 byte up to 127, 2
				// bytes up to 16383.
				int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
				// Room for the length varint, e.g. a body of 3 bytes with address 5 gives size 4
				// and bufferSize 5.
				int bufferSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
				CodedOutputStream codedOutputStream = CodedOutputStream.newInstance(output, bufferSize);
				// Length first, then the address, then the body; size already includes the address
				// bytes.
				codedOutputStream.writeInt32NoTag(size);
				codedOutputStream.writeUInt32NoTag(address);
				Write(codedOutputStream);
				codedOutputStream.flush();
			}
		}

		public override byte[] GetBytes()
		{
			lock (M1BluetoothResetServiceTimeResponseSyncLock)
			{
				byte[] result;
				using (MemoryStream memoryStream = new MemoryStream())
				{
					WriteTo(memoryStream);
					memoryStream.Seek(0L, SeekOrigin.Begin);
					// Rewinding is needed because WriteTo leaves the position at the end, and Read
					// then copies every written byte.
					result = new byte[memoryStream.Length];
					memoryStream.Read(result, 0, (int)memoryStream.Length);
				}
				return result;
			}
		}

		public override byte[] GetBytesDelimited(int address)
		{
			lock (M1BluetoothResetServiceTimeResponseSyncLock)
			{
				byte[] result;
				using (MemoryStream memoryStream = new MemoryStream())
				{
					WriteDelimitedTo(memoryStream, address);
					memoryStream.Seek(0L, SeekOrigin.Begin);
					result = new byte[memoryStream.Length];
					memoryStream.Read(result, 0, (int)memoryStream.Length);
				}
				return result;
			}
		}

		protected override void Write(CodedOutputStream output)
		{
			lock (M1BluetoothResetServiceTimeResponseSyncLock)
			{
				// With status unset this writes the default value 0, so an unset status still
				// costs two bytes, tag 8 then value 0.
				output.writeEnum(1, (int)status);
				// Must match the check in SerializedSize so the pre-sized output stream receives
				// exactly the computed number of bytes.
				if (HasErrorMessage)
				{
					output.writeString(2, errorMessage);
				}
				WriteUnknownFields(output);
			}
		}

		protected override int SerializedSize()
		{
			int unknownFieldsSize = UnknownFieldsSerializedSize;
			int size = memoizedSerializedSize;
			if (size != -1 && !updated)
			{
				return size + unknownFieldsSize;
			}
			lock (M1BluetoothResetServiceTimeResponseSyncLock)
			{
				size = 0;
				// Example: status 1 and errorMessage "err" give 2 bytes for field 1 plus 1 tag
				// byte, 1 length byte and 3 text bytes for field 2, so size is 7 before unknown
				// fields.
				size += CodedOutputStream.computeEnumSize(1, (int)status);
				if (HasErrorMessage)
				{
					size += CodedOutputStream.computeStringSize(2, errorMessage);
				}

				memoizedSerializedSize = size;
				updated = false;
			}
			return size + unknownFieldsSize;
		}

		public static M1BluetoothResetServiceTimeResponse ParseM1BluetoothResetServiceTimeResponse(byte[] bytes)
		{
			return ParseM1BluetoothResetServiceTimeResponse(CodedInputStream.newInstance(bytes));
		}

		public static M1BluetoothResetServiceTimeResponse ParseM1BluetoothResetServiceTimeResponse(byte[] bytes, int offset, int length)
		{
			return ParseM1BluetoothResetServiceTimeResponse(CodedInputStream.newInstance(bytes, offset, length));
		}

		public static M1BluetoothResetServiceTimeResponse ParseM1BluetoothResetServiceTimeResponse(Stream stream)
		{
			return ParseM1BluetoothResetServiceTimeResponse(CodedInputStream.newInstance(stream));
		}

		private static M1BluetoothResetServiceTimeResponse ParseM1BluetoothResetServiceTimeResponse(CodedInputStream input)
		{
			M1BluetoothResetServiceTimeResponse mBluetoothResetServiceTimeResponse = new M1BluetoothResetServiceTimeResponse();
			// Tag 8 is field 1 as a varint and 18 is field 2 length-delimited; a repeated tag
			// replaces the earlier value, and any other tag goes to ParseUnknownField.
			for (int tag = input.readTag(); tag != 0; tag = input.readTag())
			{
				switch (tag)
				{
				default:
					mBluetoothResetServiceTimeResponse.ParseUnknownField(tag, input);
					break;
				case 8:
					mBluetoothResetServiceTimeResponse.status = (OperationStatus)input.readEnum();
					break;
				case 18:
					mBluetoothResetServiceTimeResponse.errorMessage = input.readString();
					break;
				}
			}
			return mBluetoothResetServiceTimeResponse;
		}

		private int memoizedSerializedSize = -1;
		/// <summary>
		/// Static, so every instance shares this one lock.
		/// </summary>
		private static readonly object M1BluetoothResetServiceTimeResponseSyncLock = new object();

		/// <summary>
		/// Gives MessageBuilder access to the private parser so readMessage can decode this type as
		/// an embedded field.
		/// </summary>
		public sealed class M1BluetoothResetServiceTimeResponseBuilder : MessageBuilder<M1BluetoothResetServiceTimeResponse>
		{
			protected override M1BluetoothResetServiceTimeResponse Parse(CodedInputStream input)
			{
				return ParseM1BluetoothResetServiceTimeResponse(input);
			}
		}
	}
}

/*
 * Carries an operation status plus a list of device records and encodes or decodes them in the
 * same tagged varint format as the device message. The list changes only through the add, remove
 * and clear methods, and each one marks the cached size stale under the class lock. Write emits
 * the status and then every device as a length-delimited embedded field. Parsing rebuilds each
 * device through M1BluetoothDevice's nested builder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.M1.Bt.Messages {
	public class M1BluetoothFindDevicesCompleteResponse : VarintEncodingBase.Message
	{
		private bool updated;
		public const int STATUS_FIELD_NUMBER = 1;
		/// <summary>
		/// Nullable so HasStatus can tell an unset status from one set to the enum's zero value.
		/// </summary>
		private OperationStatus? m_status;

		public const int DEVICES_FIELD_NUMBER = 2;
		private readonly List<M1BluetoothDevice> m_devices = new List<M1BluetoothDevice>();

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
				// Unset reads as the enum's zero value, and Write sends it that way because status
				// is always written.
				return m_status.GetValueOrDefault();
			}
			set
			{
				if (m_status != value)
				{
					lock (M1BluetoothFindDevicesCompleteResponseSyncLock)
					{
						m_status = value;
						updated = true;
					}
				}
			}
		}

		public IEnumerable<M1BluetoothDevice> devices
		{
			get
			{
				// Returns the backing list itself, not a copy.
				return m_devices;
			}
		}

		public bool HasDevices
		{
			get
			{
				return m_devices.Count > 0;
			}
		}

		public void AddDevicesItem(M1BluetoothDevice item)
		{
			lock (M1BluetoothFindDevicesCompleteResponseSyncLock)
			{
				m_devices.Add(item);
				updated = true;
			}
		}

		public void RemoveDevicesItem(M1BluetoothDevice item)
		{
			// An item not in the list returns early and leaves the cached size untouched;
			// otherwise only its first occurrence is removed.
			if (!m_devices.Contains(item))
			{
				return;
			}
			lock (M1BluetoothFindDevicesCompleteResponseSyncLock)
			{
				m_devices.Remove(item);
				updated = true;
			}
		}

		public M1BluetoothDevice GetDevicesAtIndex(int index)
		{
			// An index equal to or beyond Count throws IndexOutOfRangeException.
			if (m_devices.Count > index)
			{
				return m_devices[index];
			}
			throw new IndexOutOfRangeException();
		}

		public void ClearDevices()
		{
			lock (M1BluetoothFindDevicesCompleteResponseSyncLock)
			{
				m_devices.Clear();
				updated = true;
			}
		}

		public override void WriteTo(Stream output)
		{
			lock (M1BluetoothFindDevicesCompleteResponseSyncLock)
			{
				int serialized = SerializedSize();
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		public override void WriteDelimitedTo(Stream output, int address)
		{
			lock (M1BluetoothFindDevicesCompleteResponseSyncLock)
			{
				// The length prefix counts the address varint and the body but not itself: a
				// 200-byte body with address 1 gives size 201, whose varint needs two bytes, so
				// bufferSize is 203.
				int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
				int bufferSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
				CodedOutputStream codedOutputStream = CodedOutputStream.newInstance(output, bufferSize);
				codedOutputStream.writeInt32NoTag(size);
				codedOutputStream.writeUInt32NoTag(address);
				Write(codedOutputStream);
				codedOutputStream.flush();
			}
		}

		public override byte[] GetBytes()
		{
			// Monitor locks are re-entrant, so WriteTo and Write taking this lock again on the
			// same thread do not block.
			lock (M1BluetoothFindDevicesCompleteResponseSyncLock)
			{
				byte[] result;
				using (MemoryStream memoryStream = new MemoryStream())
				{
					WriteTo(memoryStream);
					memoryStream.Seek(0L, SeekOrigin.Begin);
					result = new byte[memoryStream.Length];
					memoryStream.Read(result, 0, (int)memoryStream.Length);
				}
				return result;
			}
		}

		public override byte[] GetBytesDelimited(int address)
		{
			lock (M1BluetoothFindDevicesCompleteResponseSyncLock)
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
			lock (M1BluetoothFindDevicesCompleteResponseSyncLock)
			{
				output.writeEnum(1, (int)status);
				// Devices are written in list order, one field-2 entry each, so an empty list adds
				// nothing after the status.
				foreach (M1BluetoothDevice mBluetoothDevice in m_devices)
				{
					output.writeMessage(2, mBluetoothDevice);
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
			lock (M1BluetoothFindDevicesCompleteResponseSyncLock)
			{
				size = 0;
				size += CodedOutputStream.computeEnumSize(1, (int)status);
				foreach (M1BluetoothDevice mBluetoothDevice in m_devices)
				{
					// Each entry's size covers tag, length prefix and the device's own encoding,
					// matching what writeMessage emits in Write.
					size += CodedOutputStream.computeMessageSize(2, mBluetoothDevice);
				}
				memoizedSerializedSize = size;
				updated = false;
			}
			return size + unknownFieldsSize;
		}

		public static M1BluetoothFindDevicesCompleteResponse ParseM1BluetoothFindDevicesCompleteResponse(byte[] bytes)
		{
			return ParseM1BluetoothFindDevicesCompleteResponse(CodedInputStream.newInstance(bytes));
		}

		public static M1BluetoothFindDevicesCompleteResponse ParseM1BluetoothFindDevicesCompleteResponse(byte[] bytes, int offset, int length)
		{
			return ParseM1BluetoothFindDevicesCompleteResponse(CodedInputStream.newInstance(bytes, offset, length));
		}

		public static M1BluetoothFindDevicesCompleteResponse ParseM1BluetoothFindDevicesCompleteResponse(Stream stream)
		{
			return ParseM1BluetoothFindDevicesCompleteResponse(CodedInputStream.newInstance(stream));
		}

		private static M1BluetoothFindDevicesCompleteResponse ParseM1BluetoothFindDevicesCompleteResponse(CodedInputStream input)
		{
			M1BluetoothFindDevicesCompleteResponse mBluetoothFindDevicesCompleteResponse = new M1BluetoothFindDevicesCompleteResponse();
			// Tag 8 is field 1 as a varint and 18 is field 2 length-delimited; each 18 appends
			// another device, so repeated entries build up the list while a repeated 8 replaces
			// the status.
			for (int tag = input.readTag(); tag != 0; tag = input.readTag())
			{
				switch (tag)
				{
				default:
					mBluetoothFindDevicesCompleteResponse.ParseUnknownField(tag, input);
					break;
				case 8:
					mBluetoothFindDevicesCompleteResponse.status = (OperationStatus)input.readEnum();
					break;
				case 18:
					mBluetoothFindDevicesCompleteResponse.AddDevicesItem(input.readMessage(new M1BluetoothDevice.M1BluetoothDeviceBuilder()));
					break;
				}
			}
			return mBluetoothFindDevicesCompleteResponse;
		}

		/// <summary>
		/// -1 marks that no size has been computed; SerializedSize replaces it and clears updated.
		/// </summary>
		private int memoizedSerializedSize = -1;
		/// <summary>
		/// Static, so all instances share one lock.
		/// </summary>
		private static readonly object M1BluetoothFindDevicesCompleteResponseSyncLock = new object();

		public sealed class M1BluetoothFindDevicesCompleteResponseBuilder : MessageBuilder<M1BluetoothFindDevicesCompleteResponse>
		{
			protected override M1BluetoothFindDevicesCompleteResponse Parse(CodedInputStream input)
			{
				return ParseM1BluetoothFindDevicesCompleteResponse(input);
			}
		}
	}
}

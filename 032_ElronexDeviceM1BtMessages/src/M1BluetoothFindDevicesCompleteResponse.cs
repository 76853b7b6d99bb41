using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using VarintEncodingBase;

namespace Elronex.Device.M1.Bt.Messages {
	/// <summary>
	/// Final result of a device search: an operation status (field 1) and every device found (field
	/// 2, repeated).
	/// </summary>
	public class M1BluetoothFindDevicesCompleteResponse : VarintEncodingBase.Message
	{
		private bool updated;
		public const int STATUS_FIELD_NUMBER = 1;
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
				return m_status.GetValueOrDefault();
			}
			set
			{
				OperationStatus? operationStatus = m_status;
				OperationStatus operationStatus2 = value;
				if (!(operationStatus.GetValueOrDefault() == operationStatus2 & operationStatus.HasValue))
				{
					object syncLock = M1BluetoothFindDevicesCompleteResponseSyncLock;
					lock (syncLock)
					{
						m_status = value;
						updated = true;
					}
				}
			}
		}

		/// <summary>
		/// Exposes the live list; callers should change it only through the Add, Remove and Clear
		/// methods so the cached size is invalidated.
		/// </summary>
		public IEnumerable<M1BluetoothDevice> devices
		{
			get
			{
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
			object syncLock = M1BluetoothFindDevicesCompleteResponseSyncLock;
			lock (syncLock)
			{
				m_devices.Add(item);
				updated = true;
			}
		}

		public void RemoveDevicesItem(M1BluetoothDevice item)
		{
			// The membership check runs outside the lock, so another thread may change the list
			// between this check and the removal.
			if (!m_devices.Contains(item))
			{
				return;
			}
			object syncLock = M1BluetoothFindDevicesCompleteResponseSyncLock;
			lock (syncLock)
			{
				m_devices.Remove(item);
				updated = true;
			}
		}

		public M1BluetoothDevice GetDevicesAtIndex(int index)
		{
			// A negative index gets past this check, and the list indexer then throws its own
			// exception.
			if (m_devices.Count > index)
			{
				return m_devices[index];
			}
			throw new IndexOutOfRangeException();
		}

		public void ClearDevices()
		{
			object syncLock = M1BluetoothFindDevicesCompleteResponseSyncLock;
			lock (syncLock)
			{
				m_devices.Clear();
				updated = true;
			}
		}

		public override void WriteTo(Stream output)
		{
			object syncLock = M1BluetoothFindDevicesCompleteResponseSyncLock;
			lock (syncLock)
			{
				int serialized = SerializedSize();
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, serialized);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		public override void WriteDelimitedTo(Stream output, int address)
		{
			object syncLock = M1BluetoothFindDevicesCompleteResponseSyncLock;
			lock (syncLock)
			{
				int num = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
				int num2 = num;
				num2 += CodedOutputStream.computeInt32SizeNoTag(num);
				CodedOutputStream codedOutputStream = CodedOutputStream.newInstance(output, num2);
				codedOutputStream.writeInt32NoTag(num);
				codedOutputStream.writeUInt32NoTag(address);
				Write(codedOutputStream);
				codedOutputStream.flush();
			}
		}

		public override byte[] GetBytes()
		{
			object syncLock = M1BluetoothFindDevicesCompleteResponseSyncLock;
			lock (syncLock)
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
			object syncLock = M1BluetoothFindDevicesCompleteResponseSyncLock;
			lock (syncLock)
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
			object syncLock = M1BluetoothFindDevicesCompleteResponseSyncLock;
			lock (syncLock)
			{
				// Status is always written, using the enum default when unset.
				output.writeEnum(1, (int)status);
				foreach (M1BluetoothDevice mBluetoothDevice in m_devices)
				{
					// Each device becomes its own field-2 entry, in list order; an empty list
					// writes none.
					output.writeMessage(2, mBluetoothDevice);
				}
				WriteUnknownFields(output);
			}
		}

		protected override int SerializedSize()
		{
			int num = UnknownFieldsSerializedSize;
			int num2 = memoizedSerializedSize;
			// Reuses the cached size only while the status and device list are unchanged; edits
			// inside a listed device are not tracked.
			if (num2 != -1 && !updated)
			{
				return num2 + num;
			}
			object syncLock = M1BluetoothFindDevicesCompleteResponseSyncLock;
			lock (syncLock)
			{
				num2 = 0;
				num2 += CodedOutputStream.computeEnumSize(1, (int)status);
				foreach (M1BluetoothDevice mBluetoothDevice in m_devices)
				{
					num2 += CodedOutputStream.computeMessageSize(2, mBluetoothDevice);
				}
				memoizedSerializedSize = num2;
				updated = false;
			}
			return num2 + num;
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
			for (int num = input.readTag(); num != 0; num = input.readTag())
			{
				switch (num)
				{
				default:
					mBluetoothFindDevicesCompleteResponse.ParseUnknownField(num, input);
					break;
				case 8:
					mBluetoothFindDevicesCompleteResponse.status = (OperationStatus)input.readEnum();
					break;
				// Tag 18 is field 2 as a nested message; each occurrence is appended, so order on
				// the wire is kept.
				case 18:
					mBluetoothFindDevicesCompleteResponse.AddDevicesItem(input.readMessage(new M1BluetoothDevice.M1BluetoothDeviceBuilder()));
					break;
				}
			}
			return mBluetoothFindDevicesCompleteResponse;
		}

		private int memoizedSerializedSize = -1;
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

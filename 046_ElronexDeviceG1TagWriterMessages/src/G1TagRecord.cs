/*
 * A protobuf-net record for one entry on a tag: a messageType that says how to read the bytes, and
 * the serialized payload itself. G1TagContents holds a list of these records. G1ProtosTransforms
 * finds records by messageType and passes serializedMessage to the matching parser.
 */
using System.ComponentModel;

namespace Elronex.Device.G1.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContractAttribute(Name="G1TagRecord")]
	public class G1TagRecord : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The default END_OF_TAG_MSG (0) equals the DefaultValue, so a record of that type is
		/// written without field 1 and still reads back as END_OF_TAG_MSG.
		/// </summary>
		private Elronex.Device.G1.TagWriter.Messages.G1TagRecord.MessageType _messageType = Elronex.Device.G1.TagWriter.Messages.G1TagRecord.MessageType.END_OF_TAG_MSG;
		/// <summary>
		/// Null by default, so a record with no bytes is written without field 2 and reads back as
		/// null. The G1ProtosTransforms readers pass this value to the parser unchecked, inside
		/// their try block.
		/// </summary>
		private byte[] _serializedMessage = null;
		private global::ProtoBuf.IExtension extensionObject;
		public G1TagRecord() {}

		#region enum MessageType

		/// <summary>
		/// Wire values 0 to 14 come from the ProtoEnum members. The aliases below either equal one
		/// of those values (PairingTag is 13, the same as BT_PAIRING_MSG) or add new numbers that
		/// have no ProtoEnum entry.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute(Name="MessageType")]
		public enum MessageType
		{
			[global::ProtoBuf.ProtoEnumAttribute(Name="END_OF_TAG_MSG", Value=0)]
			END_OF_TAG_MSG = 0,

			[global::ProtoBuf.ProtoEnumAttribute(Name="BINARY_MSG", Value=1)]
			BINARY_MSG = 1,

			[global::ProtoBuf.ProtoEnumAttribute(Name="LRR_LINK_ID_MSG", Value=2)]
			LRR_LINK_ID_MSG = 2,

			[global::ProtoBuf.ProtoEnumAttribute(Name="BT_ADDR_MSG", Value=3)]
			BT_ADDR_MSG = 3,

			[global::ProtoBuf.ProtoEnumAttribute(Name="BT_PIN_MSG", Value=4)]
			BT_PIN_MSG = 4,

			[global::ProtoBuf.ProtoEnumAttribute(Name="M7_ADDRESS_MSG", Value=5)]
			M7_ADDRESS_MSG = 5,

			[global::ProtoBuf.ProtoEnumAttribute(Name="M7_FREQ_TABLE_MSG", Value=6)]
			M7_FREQ_TABLE_MSG = 6,

			[global::ProtoBuf.ProtoEnumAttribute(Name="PERSONNEL_MSG", Value=7)]
			PERSONNEL_MSG = 7,

			[global::ProtoBuf.ProtoEnumAttribute(Name="CONFIGURATION_MSG", Value=8)]
			CONFIGURATION_MSG = 8,

			[global::ProtoBuf.ProtoEnumAttribute(Name="GX2_CYLINDER_MSG", Value=9)]
			GX2_CYLINDER_MSG = 9,

			[global::ProtoBuf.ProtoEnumAttribute(Name="RESOURCE_ASSIGNMENT_MSG", Value=10)]
			RESOURCE_ASSIGNMENT_MSG = 10,

			[global::ProtoBuf.ProtoEnumAttribute(Name="ASSET_MSG", Value=11)]
			ASSET_MSG = 11,

			[global::ProtoBuf.ProtoEnumAttribute(Name="ASSET_USER_DATA_MSG", Value=12)]
			ASSET_USER_DATA_MSG = 12,

			[global::ProtoBuf.ProtoEnumAttribute(Name="BT_PAIRING_MSG", Value=13)]
			BT_PAIRING_MSG = 13,

			[global::ProtoBuf.ProtoEnumAttribute(Name="INVALID_MSG", Value=14)]
			INVALID_MSG = 14,

			// Names the G1 tag-writer add-in uses for the tag records it reads.
			None = END_OF_TAG_MSG,
			Personnel = PERSONNEL_MSG,
			SystemConfiguration = CONFIGURATION_MSG,
			TagAssignment = RESOURCE_ASSIGNMENT_MSG,
			PairingTag = BT_PAIRING_MSG,
			Unknown = INVALID_MSG,
			/// <summary>
			/// Empty through MultiRecordLogFile take the numbers 15 to 23, past INVALID_MSG (14),
			/// so they never collide with a proto value.
			/// </summary>
			Empty = 15,
			ScbaTelemetry = 16,
			ScbaData = 17,
			GasMonitorTelemetry = 18,
			PersonalAlertData = 19,
			MFTrackData = 20,
			ScbaAlarm = 21,
			OldMultiRecordLogFile = 22,
			MultiRecordLogFile = 23
		}

		#endregion
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Elronex.Device.G1.TagWriter.Messages.G1TagRecord.MessageType.END_OF_TAG_MSG)]
		public Elronex.Device.G1.TagWriter.Messages.G1TagRecord.MessageType messageType
		{
			get { return _messageType; }
			set { _messageType = value; }
		}

		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="serializedMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public byte[] serializedMessage
		{
			get { return _serializedMessage; }
			set { _serializedMessage = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}

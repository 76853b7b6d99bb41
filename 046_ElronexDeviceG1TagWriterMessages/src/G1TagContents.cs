/*
 * A protobuf-net envelope for a whole tag: field 1 gives the kind of tag, and field 2 is the
 * repeated list of G1TagRecord entries that hold the serialized payloads. G1ProtosTransforms
 * builds and reads these envelopes by matching tagType against the records' messageType values.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Elronex.Device.G1.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContractAttribute(Name="G1TagContents")]
	public class G1TagContents : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts as RESERVED_TAG (0), which equals the DefaultValue below, so an unset tagType is
		/// not written and reads back as RESERVED_TAG.
		/// </summary>
		private Elronex.Device.G1.TagWriter.Messages.G1TagContents.TagType _tagType = Elronex.Device.G1.TagWriter.Messages.G1TagContents.TagType.RESERVED_TAG;
		/// <summary>
		/// The list is readonly and exposed by a getter-only property, so callers and protobuf-net
		/// add to this one list rather than replace it, and it is never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Elronex.Device.G1.TagWriter.Messages.G1TagRecord> _records = new global::System.Collections.Generic.List<Elronex.Device.G1.TagWriter.Messages.G1TagRecord>();
		private global::ProtoBuf.IExtension extensionObject;

		public G1TagContents()
		{
		}

		#region enum TagType

		/// <summary>
		/// Wire values skip 5. The trailing names are aliases: each one that equals a proto member
		/// shares its wire number, so Personnel is sent as 1, just like PERSONNEL_TAG.
		/// Enum.ToString on a shared value may return either name.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute(Name="TagType")]
		public enum TagType
		{
			[global::ProtoBuf.ProtoEnumAttribute(Name="RESERVED_TAG", Value=0)]
			RESERVED_TAG = 0,

			[global::ProtoBuf.ProtoEnumAttribute(Name="PERSONNEL_TAG", Value=1)]
			PERSONNEL_TAG = 1,

			[global::ProtoBuf.ProtoEnumAttribute(Name="RESOURCE_ASSIGNMENT_TAG", Value=2)]
			RESOURCE_ASSIGNMENT_TAG = 2,

			[global::ProtoBuf.ProtoEnumAttribute(Name="CONFIGURATION_TAG", Value=3)]
			CONFIGURATION_TAG = 3,

			[global::ProtoBuf.ProtoEnumAttribute(Name="BLUETOOTH_PAIRING_TAG", Value=4)]
			BLUETOOTH_PAIRING_TAG = 4,

			[global::ProtoBuf.ProtoEnumAttribute(Name="GX2_CYLINDER_TAG", Value=6)]
			GX2_CYLINDER_TAG = 6,

			[global::ProtoBuf.ProtoEnumAttribute(Name="ASSET_TAG", Value=7)]
			ASSET_TAG = 7,

			[global::ProtoBuf.ProtoEnumAttribute(Name="INVALID_TAG", Value=8)]
			INVALID_TAG = 8,

			// Names the G1 tag-writer add-in uses.
			None = RESERVED_TAG,
			Personnel = PERSONNEL_TAG,
			ResourceAssignment = RESOURCE_ASSIGNMENT_TAG,
			SystemConfiguration = CONFIGURATION_TAG,
			BluetoothPairing = BLUETOOTH_PAIRING_TAG,
			Unknown = INVALID_TAG,
			/// <summary>
			/// LogFile = 9 matches none of the ProtoEnum members above.
			/// </summary>
			LogFile = 9
		}

		#endregion
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="tagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Elronex.Device.G1.TagWriter.Messages.G1TagContents.TagType.RESERVED_TAG)]
		public Elronex.Device.G1.TagWriter.Messages.G1TagContents.TagType tagType
		{
			get { return _tagType; }
			set { _tagType = value; }
		}

		[global::ProtoBuf.ProtoMemberAttribute(2, Name="records", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Elronex.Device.G1.TagWriter.Messages.G1TagRecord> records
		{
			get { return _records; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}

/*
 * A protobuf-net reply that pairs a Results status with an optional G1TagContents. It also owns
 * the Results enum, which G1TagAvailableSpaceResponse reuses for its own status field.
 */
using System.ComponentModel;

namespace Elronex.Device.G1.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContractAttribute(Name="G1TagDataResponse")]
	public class G1TagDataResponse : global::ProtoBuf.IExtensible
	{
		private Elronex.Device.G1.TagWriter.Messages.G1TagDataResponse.Results _results;
		/// <summary>
		/// Null by default and marked DefaultValue(null), so a reply without tag data carries no
		/// field 2 and reads back with tagContents null; callers must check it before use.
		/// </summary>
		private Elronex.Device.G1.TagWriter.Messages.G1TagContents _tagContents = null;
		private global::ProtoBuf.IExtension extensionObject;

		public G1TagDataResponse()
		{
		}

		#region enum Results

		/// <summary>
		/// The first eight members are wire values 0 to 7, and the aliases below reuse those
		/// values. For example, TagWritten is sent as 2, the same as WRITE_SUCCESSFUL, and
		/// Enum.ToString on a shared value may return either name.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute(Name="Results")]
		public enum Results
		{
			[global::ProtoBuf.ProtoEnumAttribute(Name="NO_STATUS", Value=0)]
			NO_STATUS = 0,

			[global::ProtoBuf.ProtoEnumAttribute(Name="READ_SUCCESSFUL", Value=1)]
			READ_SUCCESSFUL = 1,

			[global::ProtoBuf.ProtoEnumAttribute(Name="WRITE_SUCCESSFUL", Value=2)]
			WRITE_SUCCESSFUL = 2,

			[global::ProtoBuf.ProtoEnumAttribute(Name="MODULE_COMMUNICATION_ERROR", Value=3)]
			MODULE_COMMUNICATION_ERROR = 3,

			[global::ProtoBuf.ProtoEnumAttribute(Name="TAG_COMMUNICATION_ERROR", Value=4)]
			TAG_COMMUNICATION_ERROR = 4,

			[global::ProtoBuf.ProtoEnumAttribute(Name="DATA_COMMUNICATION_ERROR", Value=5)]
			DATA_COMMUNICATION_ERROR = 5,

			[global::ProtoBuf.ProtoEnumAttribute(Name="TIMEOUT_ERROR", Value=6)]
			TIMEOUT_ERROR = 6,

			[global::ProtoBuf.ProtoEnumAttribute(Name="UNKNOWN_ERROR", Value=7)]
			UNKNOWN_ERROR = 7,

			// Names the G1 tag-writer add-in uses.
			Success = READ_SUCCESSFUL,
			TagWritten = WRITE_SUCCESSFUL,
			CommunitationFailure = MODULE_COMMUNICATION_ERROR,
			TagFailure = TAG_COMMUNICATION_ERROR,
			DataFormatFailure = DATA_COMMUNICATION_ERROR,
			TimedOut = TIMEOUT_ERROR,
			Failure = UNKNOWN_ERROR,
			// The asset-tag screen's "not authorized" reply; no member meant it, the writer add-in does not send it.
			Fail_NotAuthorized = 8

		}

		#endregion
		/// <summary>
		/// Required, so the status is written even when its value is NO_STATUS (0).
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="results", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Elronex.Device.G1.TagWriter.Messages.G1TagDataResponse.Results results
		{
			get { return _results; }
			set { _results = value; }
		}

		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="tagContents", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Elronex.Device.G1.TagWriter.Messages.G1TagContents tagContents
		{
			get { return _tagContents; }
			set { _tagContents = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}

/*
 * A protobuf-net reply that holds a status from G1TagDataResponse.Results in field 1 and an
 * integer availableSpace in field 2.
 */
using System.ComponentModel;

namespace Elronex.Device.G1.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContractAttribute(Name="G1TagAvailableSpaceResponse")]
	public class G1TagAvailableSpaceResponse : global::ProtoBuf.IExtensible
	{
		private Elronex.Device.G1.TagWriter.Messages.G1TagDataResponse.Results _results;
		private int _availableSpace = default(int);
		private global::ProtoBuf.IExtension extensionObject;
		public G1TagAvailableSpaceResponse() {}

		/// <summary>
		/// IsRequired makes protobuf-net write this field even when its value is NO_STATUS (0).
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="results", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Elronex.Device.G1.TagWriter.Messages.G1TagDataResponse.Results results
		{
			get { return _results; }
			set { _results = value; }
		}

		/// <summary>
		/// This field is optional and defaults to 0, so a value of 0 is left off the wire and reads
		/// back as 0; a reader cannot tell zero space from an absent field.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="availableSpace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int availableSpace
		{
			get { return _availableSpace; }
			set { _availableSpace = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

/*
 * A protobuf-net message with no fields, identified by its type alone; its extension object keeps
 * any unknown wire fields so they are written back unchanged.
 */
namespace Elronex.Device.G1.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContractAttribute(Name="G1TagWriterStateRequest")]
	public class G1TagWriterStateRequest : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		public G1TagWriterStateRequest() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

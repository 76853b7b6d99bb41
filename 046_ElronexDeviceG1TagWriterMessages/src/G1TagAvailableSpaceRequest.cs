/*
 * A protobuf-net message with no fields, so it is recognised only by its type; its extension
 * object keeps any unknown fields read from the wire so they are written back.
 */
namespace Elronex.Device.G1.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContractAttribute(Name="G1TagAvailableSpaceRequest")]
	public class G1TagAvailableSpaceRequest : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		public G1TagAvailableSpaceRequest() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

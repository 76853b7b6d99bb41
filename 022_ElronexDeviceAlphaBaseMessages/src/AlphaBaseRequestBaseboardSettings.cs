/*
 * Protobuf request message with no fields of its own, so serialising it gives an empty body, and
 * any fields it receives are kept in its extension object.
 */
using ProtoBuf;

namespace Elronex.Device.AlphaBase.Messages
{
	[ProtoContract(Name = @"AlphaBaseRequestBaseboardSettings")]
	public class AlphaBaseRequestBaseboardSettings : global::ProtoBuf.IExtensible, IAlphaBaseMessage
	{
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}

/*
 * Declares an empty protobuf-net request message with no fields of its own; its only state is the
 * extension slot for unknown fields.
 */
using System;
using ProtoBuf;

namespace Elronex.AlphaService.Database.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"DatabaseInformationRequest")]
	public partial class DatabaseInformationRequest : global::ProtoBuf.IExtensible, IDatabaseMessage
	{
		#region Extensible Object Storage
		private global::ProtoBuf.IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		#endregion
	}
}

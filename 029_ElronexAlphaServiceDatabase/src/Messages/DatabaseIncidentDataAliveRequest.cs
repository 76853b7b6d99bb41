/*
 * Declares an empty request message with no fields of its own. It can be serialized by
 * protobuf-net and by .NET serialization, and its only state is the extension slot for unknown
 * fields.
 */
using System;
using ProtoBuf;

namespace Elronex.AlphaService.Database.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"DatabaseIncidentDataAliveRequest")]
    [Serializable]
    public partial class DatabaseIncidentDataAliveRequest : global::ProtoBuf.IExtensible, IDatabaseMessage
	{
		#region Extensible Object Storage
		private global::ProtoBuf.IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		#endregion
	}
}

/*
 * Wraps a single DatabaseIncidentData as the reply to the matching alive request. It can be
 * serialized by protobuf-net and by .NET serialization.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Database.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"DatabaseIncidentDataAliveResponse")]
	[Serializable]
	public partial class DatabaseIncidentDataAliveResponse : global::ProtoBuf.IExtensible, IDatabaseMessage
	{
		private DatabaseIncidentData _data;

        /// <summary>
        /// Optional with a null default, so a reply that carries no incident encodes as an empty
        /// message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public DatabaseIncidentData data
		{
			get => _data;
			set => _data = value;
		}

		#region Extensible Object Storage
		private global::ProtoBuf.IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		#endregion
	}
}

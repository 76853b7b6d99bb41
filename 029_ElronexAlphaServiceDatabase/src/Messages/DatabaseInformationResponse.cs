/*
 * Defines the protobuf-net reply that reports database status: whether the request succeeded, an
 * error text, whether a connection worked, the data source and the database type. Every field
 * except error is marked required, so protobuf-net always writes it.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Database.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"DatabaseInformationResponse")]
	public partial class DatabaseInformationResponse : global::ProtoBuf.IExtensible, IDatabaseMessage
	{
		#region ProtoContract Default, do not change
		private bool _succeeded;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"succeeded", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool succeeded
		{
			get => _succeeded;
			set => _succeeded = value;
		}
		#endregion

		#region ProtoContract Messages
		/// <summary>
		/// The only optional field; it starts as "" and is skipped on the wire while it is empty.
		/// </summary>
		private string _error = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"error", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string error
		{
			get => _error;
			set => _error = value;
		}

		private bool _connection_success;
		/// <summary>
		/// Kept separate from succeeded, so a reply can report the overall result and the
		/// connection outcome independently.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"connection_success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool connection_success
		{
			get => _connection_success;
			set => _connection_success = value;
		}

		/// <summary>
		/// Has no initializer, so data_source and database_type stay null until they are set,
		/// unlike error.
		/// </summary>
		private string _data_source;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"data_source", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string data_source
		{
			get => _data_source;
			set => _data_source = value;
		}

		private string _database_type;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"database_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string database_type
		{
			get => _database_type;
			set => _database_type = value;
		}
		#endregion

		#region Extensible Object Storage
		private global::ProtoBuf.IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		#endregion
	}
}

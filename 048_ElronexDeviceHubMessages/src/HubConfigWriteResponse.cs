/*
 * Models the hub's reply to a configuration write as three nested levels: a success flag with a
 * list of errors, each error with a message and a list of field and reason pairs. Data flows
 * top-down from HubConfigWriteResponse through HubConfigWriteResponseError to
 * HubConfigWriteResponseErrorField. Each level keeps unmapped tags in its own extension object, so
 * they survive a read and a re-send.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace Elronex.Device.Hub.Messages
{
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigWriteResponse")]
	public  class HubConfigWriteResponse : global::ProtoBuf.IExtensible
	{
		private bool _result;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// Read-only and created with the object, so the list is never null; protobuf-net appends
		/// decoded items into it. A reply carrying two errors yields Count 2, and a reply with none
		/// yields an empty list rather than null, and an empty list writes no tag 2 at all.
		/// </summary>
		private readonly List<HubConfigWriteResponseError> _errors = new List<HubConfigWriteResponseError>();
		[global::ProtoBuf.ProtoMember(2, Name=@"errors", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<HubConfigWriteResponseError> errors
		{
			get { return _errors; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigWriteResponseError")]
	public  class HubConfigWriteResponseError : global::ProtoBuf.IExtensible
	{
		private string _message;
		/// <summary>
		/// Required with no initializer, so the message starts as null until it is set or read from
		/// the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string message
		{
			get { return _message; }
			set { _message = value; }
		}
		private readonly List<HubConfigWriteResponseErrorField> _fields = new List<HubConfigWriteResponseErrorField>();
		[global::ProtoBuf.ProtoMember(2, Name=@"fields", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<HubConfigWriteResponseErrorField> fields
		{
			get { return _fields; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigWriteResponseErrorField")]
	public  class HubConfigWriteResponseErrorField : global::ProtoBuf.IExtensible
	{
		private string _field;
		/// <summary>
		/// field names the rejected setting and error gives the reason; both are required strings
		/// that start as null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"field", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string field
		{
			get { return _field; }
			set { _field = value; }
		}
		private string _error;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"error", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string error
		{
			get { return _error; }
			set { _error = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}

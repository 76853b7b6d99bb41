/*
 * Defines a protobuf-net record of one settings change: the log type, when the change happened,
 * the user, the name of the setting, its old and new values, and a key. All seven fields are
 * required. The Timestamp property exposes the raw long as a DateTime by treating it as a tick
 * count.
 */
using System;
using System.Diagnostics;
using ProtoBuf;

namespace Elronex.AlphaService.Database.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"DatabaseLog")]
	[DebuggerDisplay("Setting = {name_of_setting}, OldValue = {old_value}, NewValue = {new_value}, User = {user}")]
	public partial class DatabaseLog : global::ProtoBuf.IExtensible
	{
		#region ProtoContract Default, do not change
		private DatabaseLogType _logtype;
		/// <summary>
		/// The enum is written as its underlying integer value, so renumbering DatabaseLogType
		/// members changes how stored logs read back.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"logtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public DatabaseLogType logtype
		{
			get => _logtype;
			set => _logtype = value;
		}

		private long _timestamp;
		/// <summary>
		/// Holds DateTime.Ticks directly, not the ToProtoBuf form that DatabaseIncidentData uses,
		/// so the two kinds of long timestamp are not interchangeable.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long timestamp
		{
			get => _timestamp;
			set => _timestamp = value;
		}
		#endregion

		#region ProtoContract Messages
		private string _user;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string user
		{
			get => _user;
			set => _user = value;
		}

		private string _name_of_setting;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"name_of_setting", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name_of_setting
		{
			get => _name_of_setting;
			set => _name_of_setting = value;
		}

		private string _old_value;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"old_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string old_value
		{
			get => _old_value;
			set => _old_value = value;
		}

		private string _new_value;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"new_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string new_value
		{
			get => _new_value;
			set => _new_value = value;
		}

		private string _key1;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"key1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string key1
		{
			get => _key1;
			set => _key1 = value;
		}
		#endregion

		#region Virtual members
		public DateTime Timestamp
		{
			// new DateTime(ticks) gives DateTimeKind.Unspecified, so whether the original value
			// was local or UTC is lost. A negative or too large value makes the constructor throw
			// ArgumentOutOfRangeException.
			get => new DateTime(timestamp);
			set => timestamp = value.Ticks;
		}
		#endregion

		#region Extensible Object Storage
		private global::ProtoBuf.IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		#endregion
	}
}

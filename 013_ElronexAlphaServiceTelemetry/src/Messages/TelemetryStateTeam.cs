/*
 * protobuf-net contract describing a team's state. It holds a required Guid as bytes, optional
 * text fields, a version number with its change time as a long, a list of member devices and a
 * list of notifications. The nested TelemetryTeamDevice pairs a device Guid with an index. Helper
 * properties on the partial classes turn the byte Guids and the timestamp into .NET types on read.
 * They are read-only, so writers fill the raw fields directly.
 */
namespace Elronex.AlphaService.Telemetry.Messages
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using scg = global::System.Collections.Generic;
	using Elronex.AlphaService.Messages.Helper;
	using Elronex.Library.Extensions;
	using System.ComponentModel;
	using ProtoBuf;

	[global::ProtoBuf.ProtoContract(Name = @"TelemetryStateTeam")]
	public partial class TelemetryStateTeam : global::ProtoBuf.IExtensible
	{
		public TelemetryStateTeam() {}

		private byte[] _guid;
		/// <summary>
		/// Required field 1; it must be exactly 16 bytes for the Guid property to convert it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] guid
		{
			get { return _guid; }
			set { _guid = value; }
		}

		/// <summary>
		/// Text fields start as "" so absent optional fields read as empty rather than null, and
		/// DefaultValue("") keeps empty strings off the wire.
		/// </summary>
		private string _name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private string _mission = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mission", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mission
		{
			get { return _mission; }
			set { _mission = value; }
		}

		private string _order = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"order", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string order
		{
			get { return _order; }
			set { _order = value; }
		}

		private string _location = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"location", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string location
		{
			get { return _location; }
			set { _location = value; }
		}

		private string _description = "";
		/// <summary>
		/// Field numbers skip 6 here. The wire identifies fields by these tag numbers, so changing
		/// them breaks compatibility with existing encoded messages.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}

		private long _version;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long version
		{
			get { return _version; }
			set { _version = value; }
		}
		private long _version_changed_at;
		/// <summary>
		/// Timestamp stored as a long and turned into a DateTime by VersionChangedAt through the
		/// ToDateTime extension.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"version_changed_at", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long version_changed_at
		{
			get { return _version_changed_at; }
			set { _version_changed_at = value; }
		}
		/// <summary>
		/// Repeated field 10; a getter-only list that protobuf-net appends into when deserializing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<TelemetryTeamDevice> _devices = new global::System.Collections.Generic.List<TelemetryTeamDevice>();
		[global::ProtoBuf.ProtoMember(10, Name = @"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TelemetryTeamDevice> devices
		{
			get { return _devices; }
		}

		private readonly global::System.Collections.Generic.List<TelemetryStateTeamNotification> _notifications = new global::System.Collections.Generic.List<TelemetryStateTeamNotification>();
		/// <summary>
		/// Repeated field 50 of TelemetryStateTeamNotification entries. Each entry can embed a
		/// TelemetryStateTeam in its own team field, so messages can nest.
		/// </summary>
		[global::ProtoBuf.ProtoMember(50, Name = @"notifications", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TelemetryStateTeamNotification> notifications
		{
			get { return _notifications; }
		}
		[ProtoContract(Name = @"TelemetryTeamDevice")]
		public partial class TelemetryTeamDevice : global::ProtoBuf.IExtensible
		{
			public TelemetryTeamDevice() { }

			private byte[] _guid;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public byte[] guid
			{
				get { return _guid; }
				set { _guid = value; }
			}

			private int _index;
			/// <summary>
			/// ZigZag encoding keeps negative indexes small on the wire: -1 encodes as 1 and 1 as
			/// 2. The default 0 encodes as 0 and is skipped because of DefaultValue.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	#region Extensible Object Helper
	public partial class TelemetryStateTeam
	{
		#region Guid
		/// <summary>
		/// Converts the required guid bytes on each read. It throws ArgumentNullException if guid
		/// is null and ArgumentException if guid is not 16 bytes.
		/// </summary>
		public Guid Guid
		{
			get
			{
				return new Guid(guid);
			}
		}
		#endregion Guid

		#region VersionChangedAt
		public DateTime VersionChangedAt
		{
			get
			{
				// Converted on every read through the ToDateTime extension; an unset field yields
				// the conversion of 0.
				return version_changed_at.ToDateTime();
			}
		}
		#endregion VersionChangedAt

		#region TelemetryTeamDevice
		public partial class TelemetryTeamDevice
		{
			#region Guid
			public Guid Guid
			{
				get
				{
					// Same conversion as the team Guid: 16 bytes are required, and a new Guid is
					// built on every read.
					return new Guid(guid);
				}
			}
			#endregion Guid
		}
		#endregion TelemetryTeamDevice
	}
	#endregion Extensible Object Helper
}

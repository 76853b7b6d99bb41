/*
 * protobuf-net contract for one team notification. It carries required Guid bytes, a severity,
 * creation and confirmation times as longs, an optional confirmer, a notification type and,
 * optionally, the team it belongs to. The partial class adds a Guid property that converts the
 * byte field on read. Optional fields equal to their declared DefaultValue are not written.
 */
namespace Elronex.AlphaService.Telemetry.Messages
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Linq;
	using scg = global::System.Collections.Generic;
	using Elronex.AlphaService.Messages.Helper;
	using Elronex.Library.Extensions;
	using ProtoBuf;

	[global::ProtoBuf.ProtoContract(Name = @"TelemetryStateTeamNotification")]
	public partial class TelemetryStateTeamNotification : global::ProtoBuf.IExtensible
	{
		public TelemetryStateTeamNotification() {}

		private byte[] _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] guid
		{
			get { return _guid; }
			set { _guid = value; }
		}

		/// <summary>
		/// Starts at WARNING to match DefaultValue, so a message with no severity field reads as
		/// WARNING and a WARNING severity is not written. ZigZag keeps negative enum values
		/// compact.
		/// </summary>
		private TelemetryNotificationSeverity _severity = TelemetryNotificationSeverity.WARNING;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"severity", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(TelemetryNotificationSeverity.WARNING)]
		public TelemetryNotificationSeverity severity
		{
			get { return _severity; }
			set { _severity = value; }
		}

		private long _created_at;
		/// <summary>
		/// Creation time as a signed long in plain varint form; it reads as 0 when absent from the
		/// wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"created_at", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long created_at
		{
			get { return _created_at; }
			set { _created_at = value; }
		}

		/// <summary>
		/// Like created_at, stays 0 when absent and is not written while 0.
		/// </summary>
		private long _confirmed_at;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"confirmed_at", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long confirmed_at
		{
			get { return _confirmed_at; }
			set { _confirmed_at = value; }
		}

		private TelemetryNotificationConfirmer _confirmed_by;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"confirmed_by", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(TelemetryNotificationConfirmer))]
		public TelemetryNotificationConfirmer confirmed_by
		{
			get { return _confirmed_by; }
			set { _confirmed_by = value; }
		}

		private TelemetryStateTeamNotificationType _notification_type;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"notification_type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(TelemetryStateTeamNotificationType.PARTIMER_ELAPSED)]
		public TelemetryStateTeamNotificationType notification_type
		{
			get { return _notification_type; }
			set { _notification_type = value; }
		}

		private TelemetryStateTeam _team;
		/// <summary>
		/// Embeds a whole TelemetryStateTeam, whose own notifications list can hold further
		/// notifications; it is null by default and omitted when null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"team", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(TelemetryStateTeam))]
		public TelemetryStateTeam team
		{
			get { return _team; }
			set { _team = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	#region Extensible Object Helper
	public partial class TelemetryStateTeamNotification
	{
		#region Guid
		/// <summary>
		/// Converts the required guid bytes on every read; null or a length other than 16 makes the
		/// Guid constructor throw.
		/// </summary>
		public Guid Guid
		{
			get
			{
				return new Guid(guid);
			}
		}
		#endregion Guid

	}
	#endregion Extensible Object Helper
}

/*
 * protobuf-net contracts for command messages. The four evacuation commands share one shape: a
 * required signed 64-bit serial number in field 1. CommandTeamMemberAdd turns Guids into 16-byte
 * arrays for the wire and converts them back through TeamMemberIds. CommandNotificationConfirm
 * carries raw Guid bytes and an optional confirmer. Each class keeps an extension object so that
 * protobuf-net can retain unknown fields read from the wire.
 */
namespace Elronex.AlphaService.Telemetry.Messages
{
	using global::System.ComponentModel;
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using global::ProtoBuf;

	[global::ProtoBuf.ProtoContract(Name = @"CommandLunarConfirmEvacuation")]
	public class CommandLunarConfirmEvacuation : ITelemetryMessage, global::ProtoBuf.IExtensible
	{
		public CommandLunarConfirmEvacuation() { }

		private long _serialnumber;
		/// <summary>
		/// Required field 1 with TwosComplement, which is plain varint encoding of the signed long,
		/// so a negative serial number costs ten bytes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"serialnumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long serialnumber
		{
			get { return _serialnumber; }
			set { _serialnumber = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible implementation; Extensible.GetExtensionObject creates the backing
		/// store in extensionObject only when createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[global::ProtoBuf.ProtoContract(Name = @"CommandLunarEvacuate")]
	public class CommandLunarEvacuate : ITelemetryMessage, global::ProtoBuf.IExtensible
	{
		public CommandLunarEvacuate() { }

		private long _serialnumber;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"serialnumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long serialnumber
		{
			get { return _serialnumber; }
			set { _serialnumber = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[global::ProtoBuf.ProtoContract(Name = @"CommandLunarResetEvacuation")]
	public class CommandLunarResetEvacuation : ITelemetryMessage, global::ProtoBuf.IExtensible
	{
		public CommandLunarResetEvacuation() { }

		private long _serialnumber;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"serialnumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long serialnumber
		{
			get { return _serialnumber; }
			set { _serialnumber = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[global::ProtoBuf.ProtoContract(Name = @"CommandLunarReceivedEvacuation")]
	public class CommandLunarReceivedEvacuation : ITelemetryMessage, global::ProtoBuf.IExtensible
	{
		public CommandLunarReceivedEvacuation() { }

		private long _serialnumber;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"serialnumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long serialnumber
		{
			get { return _serialnumber; }
			set { _serialnumber = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	[global::ProtoBuf.ProtoContract(Name = @"CommandTeamMemberAdd")]
	public partial class CommandTeamMemberAdd : ITelemetryMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Convenience overload that wraps a single member id in a one-element array and delegates
		/// to the enumerable constructor.
		/// </summary>
		public CommandTeamMemberAdd(string teamName, Guid memberId)
			: this(teamName, new Guid[] { memberId })
		{

		}


		/// <summary>
		/// Initialised to "" so an absent optional field reads as empty rather than null;
		/// DefaultValue("") lets protobuf-net skip writing an empty name.
		/// </summary>
		private string _team_name = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"team_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string team_name
		{
			get { return _team_name; }
			set { _team_name = value; }
		}

		/// <summary>
		/// Getter-only list, so protobuf-net deserializes by appending into this existing instance.
		/// Each entry is a Guid.ToByteArray result of 16 bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<byte[]> _team_member_ids = new global::System.Collections.Generic.List<byte[]>();
		[global::ProtoBuf.ProtoMember(2, Name = @"team_member_ids", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<byte[]> team_member_ids
		{
			get { return _team_member_ids; }
		}

		/// <summary>
		/// Each Guid becomes its 16-byte ToByteArray form, kept in enumeration order. The list is
		/// appended to, not replaced, and a null memberIds throws from Select.
		/// </summary>
		public CommandTeamMemberAdd(string teamName, IEnumerable<Guid> memberIds)
		{
			team_name = teamName;
			team_member_ids.AddRange(memberIds.Select(id => id.ToByteArray()));
		}

		/// <summary>
		/// Needed by protobuf-net to create instances when deserializing.
		/// </summary>
		public CommandTeamMemberAdd() { }

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	#region Extensible Object Helper
	public partial class CommandTeamMemberAdd
	{
		/// <summary>
		/// Guid
		/// </summary>
		public IEnumerable<Guid> TeamMemberIds
		{
			// Lazily projects the stored byte arrays back to Guids, re-reading the list on each
			// enumeration. An entry that is not exactly 16 bytes makes new Guid throw
			// ArgumentException at enumeration time.
			get
			{
				return team_member_ids.Select(teamMemberId => new Guid(teamMemberId));
			}
		}

	}
	#endregion Extensible Object Helper

	[global::ProtoBuf.ProtoContract(Name = @"CommandNotificationConfirm")]
	public partial class CommandNotificationConfirm : ITelemetryMessage, global::ProtoBuf.IExtensible
	{
		public CommandNotificationConfirm() { }

		private byte[] _guid;
		/// <summary>
		/// Required field 1, holding the notification Guid as bytes; it stays null until assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] guid
		{
			get { return _guid; }
			set { _guid = value; }
		}

		private TelemetryNotificationConfirmer _confirmer;
		/// <summary>
		/// Optional field 2; when unset it keeps default(TelemetryNotificationConfirmer), which the
		/// DefaultValue attribute marks as not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"confirmer", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(TelemetryNotificationConfirmer))]
		public TelemetryNotificationConfirmer confirmer
		{
			get { return _confirmer; }
			set { _confirmer = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}

/*
 * protobuf-net logoff message that lists node ids. The constructors turn Guids into 16-byte arrays
 * stored in repeated field 1, and NodeIds converts them back to Guids on read.
 */
namespace Elronex.AlphaService.Telemetry.Messages
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using scg = global::System.Collections.Generic;
	using Elronex.AlphaService.Messages.Helper;
	using Elronex.Library.Extensions;
	using ProtoBuf;

	[global::ProtoBuf.ProtoContract(Name = @"TelemetryLogoff")]
	public partial class TelemetryLogoff : ITelemetryMessage, global::ProtoBuf.IExtensible
	{

		public TelemetryLogoff(Guid nodeId)
			: this(new Guid[] { nodeId }) { }

		/// <summary>
		/// Appends each Guid's ToByteArray form in enumeration order; the single-Guid constructor
		/// delegates here with a one-element array.
		/// </summary>
		public TelemetryLogoff(IEnumerable<Guid> nodeIds)
		{
			node_ids.AddRange(nodeIds.Select(id => id.ToByteArray()));
		}

		public TelemetryLogoff() { }

		/// <summary>
		/// Getter-only list that protobuf-net fills in place when deserializing; an empty list
		/// writes nothing for field 1.
		/// </summary>
		private readonly global::System.Collections.Generic.List<byte[]> _node_ids = new global::System.Collections.Generic.List<byte[]>();
		[global::ProtoBuf.ProtoMember(1, Name = @"node_ids", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<byte[]> node_ids
		{
			get { return _node_ids; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	#region Extensible Object Helper
	public partial class TelemetryLogoff
	{
		/// <summary>
		/// Guid
		/// </summary>
		public IEnumerable<Guid> NodeIds
		{
			get
			{
				// Deferred projection, so conversion happens on each enumeration, and any entry
				// that is not 16 bytes long throws ArgumentException at that point.
				return node_ids.Select(nodeId => new Guid(nodeId));
			}
		}

	}
	#endregion Extensible Object Helper
}

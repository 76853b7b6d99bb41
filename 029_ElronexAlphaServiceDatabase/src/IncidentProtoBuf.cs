/*
 * Entity class for one stored telemetry state of an incident, held as raw bytes with the hash
 * string TelemetryStateHashMd5 alongside it, plus an optional node and an optional source
 * incident. The constructor only assigns a new Guid.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, IncidentID = {IncidentID}, Timestamp = {TimeStamp}, SourceIncidentID = {SourceIncidentID}")]
	public class IncidentProtoBuf : IDbEntityWithID
	{
		public IncidentProtoBuf()
		{
			ID = Guid.NewGuid ();
		}

		public Guid ID { get; set; }
		public DateTime TimeStamp { get; set; }
		public Guid IncidentID { get; set; }
		public byte[] TelemetryState { get; set; }
		public Guid? NodeID { get; set; }
		public string TelemetryStateHashMd5 { get; set; }
		public Guid? SourceIncidentID { get; set; }
		public virtual Incident Incident { get; set; }
	}
}

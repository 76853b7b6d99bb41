/*
 * Entity class for an incident, the root that owns its bases, scouts, Altairs, protobuf snapshots,
 * sectors and teams, plus one optional IncidentData. The parameterless constructor creates a new
 * Guid and empty collections. The copy constructor goes through Clone instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, TimeStamp = {TimeStamp}")]
	public class Incident : IDbEntityWithID
	{
		public Incident()
		{
			AlphaBases = new List<AlphaBase> ();
			AlphaScouts = new List<AlphaScout> ();
			Altairs = new List<Altair> ();
			IncidentProtoBufs = new List<IncidentProtoBuf> ();
			Sectors = new List<Sector> ();
			Teams = new List<Team> ();

			this.ID = Guid.NewGuid ();
		}

		public Incident(Incident incident)
		{
			this.Clone (incident);
		}

		public Guid ID { get; set; }
		public DateTime TimeStamp { get; set; }
		public DateTime StartedAt { get; set; }
		public DateTime? EndedAt { get; set; }
		public string CreatedBy { get; set; }
		public bool Private { get; set; }
		public virtual ICollection<AlphaBase> AlphaBases { get; set; }
		public virtual ICollection<AlphaScout> AlphaScouts { get; set; }
		public virtual ICollection<Altair> Altairs { get; set; }
		public virtual IncidentData IncidentData { get; set; }
		public virtual ICollection<IncidentProtoBuf> IncidentProtoBufs { get; set; }
		public virtual ICollection<Sector> Sectors { get; set; }
		public virtual ICollection<Team> Teams { get; set; }

		/// <summary>
		/// Copies StartedAt, EndedAt, ID and TimeStamp. When the source has IncidentData, it builds
		/// a new IncidentData filled from the source's, so later edits to one do not reach the
		/// other. CreatedBy, Private and the collections are not copied.
		/// </summary>
		public void Clone(Incident incident)
		{
			this.StartedAt = incident.StartedAt;
			this.EndedAt = incident.EndedAt;
			this.ID = incident.ID;
			this.TimeStamp = incident.TimeStamp;
			if (incident.IncidentData != null)
			{
				this.IncidentData = new IncidentData ();
				this.IncidentData.Clone (incident.IncidentData);
			}
		}
	}
}

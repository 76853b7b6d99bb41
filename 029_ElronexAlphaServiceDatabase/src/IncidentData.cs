/*
 * Entity class holding the descriptive details of an incident, almost all strings apart from
 * TimeStamp and an optional Date, linked back to its Incident. The constructor assigns a new Guid.
 * Clone overwrites every scalar member, ID included, from another instance.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, IncidentNumber = {IncidentNumber}")]
	public class IncidentData : IDbEntityWithID
	{
		public IncidentData()
		{
			this.ID = Guid.NewGuid ();
		}

		public Guid ID { get; set; }
		public DateTime TimeStamp { get; set; }
		public string IncidentNumber { get; set; }
		public string CommandCenterNumber { get; set; }
		public string Section { get; set; }
		public string AlarmKeywords { get; set; }
		public string Comments { get; set; }
		public string FDID { get; set; }
		public string State { get; set; }

		public DateTime? Date { get; set; }
		public string Station { get; set; }
		public string Exposure { get; set; }
		public string ZipCode { get; set; }
		public string Address { get; set; }
		public string AddressName { get; set; }
		public string Location { get; set; }

		public virtual Incident Incident { get; set; }

		/// <summary>
		/// Leaves the Incident navigation untouched and copies string references as they are;
		/// because strings are immutable, the two objects still change independently. A null data
		/// argument throws NullReferenceException at the first read.
		/// </summary>
		public void Clone(IncidentData data)
		{
			this.ID = data.ID;
			this.TimeStamp = data.TimeStamp;
			this.IncidentNumber = data.IncidentNumber;
			this.CommandCenterNumber = data.CommandCenterNumber;
			this.Section = data.Section;
			this.AlarmKeywords = data.AlarmKeywords;
			this.Comments = data.Comments;
			this.FDID = data.FDID;
			this.State = data.State;
			this.Date = data.Date;
			this.Station = data.Station;
			this.Exposure = data.Exposure;
			this.ZipCode = data.ZipCode;
			this.Address = data.Address;
			this.AddressName = data.AddressName;
			this.Location = data.Location;
		}
	}
}

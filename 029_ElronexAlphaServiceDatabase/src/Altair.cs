/*
 * Entity class for an Altair within an incident, tied to one AlphaScout through AlphaScoutID and
 * owning its AltairLog entries. The constructor sets a new Guid and an empty log list, so logs can
 * be added at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, SerialNumber = {SerialNumber}")]
	public class Altair : IDbEntityWithID
	{
		public Altair()
		{
			AltairLogs = new List<AltairLog> ();
			ID = Guid.NewGuid ();
		}

		public Guid ID { get; set; }
		public Guid IncidentID { get; set; }
		public int SerialNumber { get; set; }
		public Guid AlphaScoutID { get; set; }
		public virtual AlphaScout AlphaScout { get; set; }
		public virtual Incident Incident { get; set; }
		public virtual ICollection<AltairLog> AltairLogs { get; set; }
	}
}

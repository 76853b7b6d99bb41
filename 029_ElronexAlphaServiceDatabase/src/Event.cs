/*
 * Entity class for an event row keyed by an EventTypes value rather than a Guid, which is why it
 * implements IDbEntity instead of IDbEntityWithID. It carries a name, five bool flags and a
 * ResourceKey. It also lists the AlphaBase, AlphaScout and Altair logs that reference it, and each
 * collection starts empty.
 */
using Elronex.AlphaService.Database;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("Type = {Type}, Name = {Name}")]
	public class Event : IDbEntity
	{
		public Event()
		{
			this.AlphaBaseLogs = new List<AlphaBaseLog> ();
			this.AlphaScoutLogs = new List<AlphaScoutLog> ();
			this.AltairLogs = new List<AltairLog> ();
		}

		public EventTypes ID { get; set; }
		public string Name { get; set; }
		public bool IsAlphaBase { get; set; }
		public bool IsAlphaScout { get; set; }
		public bool IsAltair { get; set; }
		public bool IsTeam { get; set; }
		public bool IsSector { get; set; }
		public string ResourceKey { get; set; }
		public virtual ICollection<AlphaBaseLog> AlphaBaseLogs { get; set; }
		public virtual ICollection<AlphaScoutLog> AlphaScoutLogs { get; set; }
		public virtual ICollection<AltairLog> AltairLogs { get; set; }
	}
}

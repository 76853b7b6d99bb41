/*
 * Entity class for one timestamped Altair log entry, keyed by a new Guid and linked to its Altair
 * and, through Type, to an Event. Unlike AlphaScoutLog, its AlarmState and ConfirmedState are
 * typed as EventTypes rather than long, and both start at EventTypes.None. Severity is held in the
 * member spelled Serverity.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, Type = {Type}, Value = {Value}")]
	public class AltairLog : IDbEntityWithID
	{
		public AltairLog()
		{
			ID = Guid.NewGuid ();
			Serverity = 0;
			Value = 0;
			Username = string.Empty;
			AlarmState = EventTypes.None;
			ConfirmedState = EventTypes.None;
			GasNumber = 0;
			Confirmed = false;
			Ended = false;
		}

		public Guid ID { get; set; }
		public Guid AltairID { get; set; }
		public DateTime TimeStamp { get; set; }
		public EventTypes Type { get; set; }
		public bool Confirmed { get; set; }
		public bool Ended { get; set; }
		public int Serverity { get; set; }
		public int GasNumber { get; set; }
		public int Value { get; set; }
		public string Username { get; set; }
		public EventTypes AlarmState { get; set; }
		public EventTypes ConfirmedState { get; set; }
		public virtual Altair Altair { get; set; }
		public virtual Event Event { get; set; }
	}
}

/*
 * Entity class for one timestamped AlphaScout log entry, linked to its AlphaScout and to an Event.
 * It records the event type, confirmation and end flags, pressure, temperature, battery, severity,
 * a user name and two long state values. The constructor assigns a new Guid with zero, false or
 * empty defaults and leaves TimeStamp at DateTime.MinValue until it is set.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, Type = {Type}, Pressure = {Pressure}, Temp = {Temperature}, Bat = {Battery}")]
	public class AlphaScoutLog : IDbEntityWithID
	{
		public AlphaScoutLog()
		{
			ID = Guid.NewGuid ();
			Pressure = 0;
			Temperature = 0;
			Battery = 0;
			Severity = 0;
			UserName = string.Empty;
			AlarmState = 0;
			Confirmed = false;
			Ended = false;
			ConfirmedState = 0;
		}

		public Guid ID { get; set; }
		public Guid AlphaScoutID { get; set; }
		public DateTime TimeStamp { get; set; }
		public EventTypes Type { get; set; }
		public bool Confirmed { get; set; }
		public bool Ended { get; set; }
		public decimal Pressure { get; set; }
		public decimal Temperature { get; set; }
		public int Battery { get; set; }
		public int Severity { get; set; }
		public string UserName { get; set; }
		public long AlarmState { get; set; }
		public long ConfirmedState { get; set; }
		public virtual AlphaScout AlphaScout { get; set; }
		public virtual Event Event { get; set; }
	}
}

/*
 * Entity class for one change entry that holds a user name, a setting name, and old and new values
 * as strings, with child LogSub rows. The constructor sets a new Guid, an empty LogSub list and
 * TimeStamp to local now.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, NameOfSetting = {NameOfSetting}, OldValue = {OldValue}, NewValue = {NewValue}")]
	public class Log : IDbEntityWithID
	{
		public Log()
		{
			LogSubs = new List<LogSub> ();
			ID = Guid.NewGuid ();
			TimeStamp = DateTime.Now;
		}

		public Guid ID { get; set; }
		public DateTime TimeStamp { get; set; }
		public string UserName { get; set; }
		public string NameOfSetting { get; set; }
		public string OldValue { get; set; }
		public string NewValue { get; set; }
		public virtual ICollection<LogSub> LogSubs { get; set; }
	}
}

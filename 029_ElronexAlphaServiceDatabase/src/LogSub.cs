/*
 * Entity class for one typed string value attached to a Log through LogID. The constructor only
 * assigns a new Guid.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, LogValueType = {LogValueType}, Value = {Value}, Log = {Log}")]
	public class LogSub : IDbEntityWithID
	{
		public LogSub()
		{
			ID = Guid.NewGuid ();
		}

		public Guid ID { get; set; }
		public Guid LogID { get; set; }
		public LogValueType LogValueType { get; set; }
		public string Value { get; set; }
		public virtual Log Log { get; set; }
	}
}

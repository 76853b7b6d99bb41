/*
 * Entity class recording a node Guid and a WhoSavesThis Guid with a TimeStamp set to local time at
 * construction. It has no ID member of its own.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("NodeID = {NodeID}, Timestamp = {TimeStamp}, WhoSavesThis = {WhoSavesThis}")]
	public class IncidentConnection : IDbEntity
	{
		public IncidentConnection()
		{
            TimeStamp = DateTime.Now;
		}

		public Guid NodeID { get; set; }
		public DateTime TimeStamp { get; set; }
		public Guid WhoSavesThis { get; set; }
	}
}

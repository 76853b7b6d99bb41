/*
 * Entity class with a SystemID Guid, a timestamp, an integer LicenseKey and a name. Every member
 * keeps its type default until it is set.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {SystemID}, TimeStamp = {TimeStamp}")]
	public class LicenseInfo : IDbEntity
	{
		public Guid SystemID { get; set; }
		public DateTime TimeStamp { get; set; }
		public int LicenseKey { get; set; }
		public string Name { get; set; }
	}
}

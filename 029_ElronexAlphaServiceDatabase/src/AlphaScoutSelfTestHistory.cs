/*
 * Entity class recording one self-test result for a scout serial number, held as a string, along
 * with the time the test was performed. The constructor only assigns a new Guid.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, ScoutSerialNumber = {ScoutSerialNumber}, TestSuccessful = {TestSuccessful}")]
	public class AlphaScoutSelfTestHistory : IDbEntityWithID
	{
		public Guid ID { get; set; }
		public DateTime PerformedAt { get; set; }
		public string ScoutSerialNumber { get; set; }
		public bool TestSuccessful { get; set; }

		public AlphaScoutSelfTestHistory()
		{
			ID = Guid.NewGuid ();
		}
	}
}

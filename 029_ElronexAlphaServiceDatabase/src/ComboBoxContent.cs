/*
 * Entity class for a name and value pair ordered by an integer Sequence, which starts at 0. The
 * constructor also assigns a new Guid.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, Name = {Name}, Value = {Value}")]
	public class ComboBoxContent : IDbEntityWithID
	{
		public ComboBoxContent()
		{
			ID = Guid.NewGuid ();
			Sequence = 0;
		}

		public Guid ID { get; set; }
		public string Name { get; set; }
		public string Value { get; set; }
		public int Sequence { get; set; }
	}
}

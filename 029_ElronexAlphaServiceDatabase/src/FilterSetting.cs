/*
 * Entity class storing one user's named filter: a short type code, a name, a description and the
 * filter itself as a byte array. It is linked to a User through UserId, and the constructor
 * assigns a new Guid.
 */
using System.Diagnostics;
using System;

namespace  Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("FilterType = {FilterType}, FilterName = {FilterName}")]
	public class FilterSetting : IDbEntityWithID
	{
		public FilterSetting()
		{
			ID = Guid.NewGuid ();
		}

		public Guid ID { get; set; }
		public short FilterType { get; set; }
		public string FilterName { get; set; }
		public string FilterDesc { get; set; }
		public Guid UserId { get; set; }
		public byte[] FilterObject { get; set; }
		public virtual User User { get; set; }
	}
}

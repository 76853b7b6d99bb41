/*
 * Entity class for one described bottle configuration under a BottleStandard. It holds decimal
 * pressure, pressure drop and zero-pressure values plus a default flag. The constructor only
 * assigns a new Guid.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, Description = {Description}")]
	public class BottleSetting : IDbEntityWithID
	{
		public BottleSetting()
		{
			ID = Guid.NewGuid ();
		}

		public Guid ID { get; set; }
		public Guid BottleStandardID { get; set; }
		public string Description { get; set; }
		public decimal Pressure { get; set; }
		public decimal PressureDrop { get; set; }
		public bool IsDefault { get; set; }
		public decimal PressureZero { get; set; }
		public virtual BottleStandard BottleStandard { get; set; }
	}
}

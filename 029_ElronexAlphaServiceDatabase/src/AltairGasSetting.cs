/*
 * Entity class describing one gas sensor configuration: sensor and short names, a gas type,
 * integer range bounds, a dimension string, a gas number, a decimal count, a double multiplier and
 * an active flag. The constructor sets only ID, to a new Guid; every other member keeps its type
 * default until assigned.
 */
using System;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, ShortName = {ShortName}, SensorName = {SensorName}")]
	public class AltairGasSetting : IDbEntityWithID
	{
		public AltairGasSetting()
		{
			ID = Guid.NewGuid ();
		}

		public Guid ID { get; set; }
		public string SensorName { get; set; }
		public string ShortName { get; set; }
		public string GasType { get; set; }
		public int RangeMin { get; set; }
		public int RangeMax { get; set; }
		public string GasDimension { get; set; }
		public int GasNumber { get; set; }
		public short Decimals { get; set; }
		public double Multiplier { get; set; }
		public bool IsActive { get; set; }
	}
}

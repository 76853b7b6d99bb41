/*
 * Looks up low and high limits for a sensor by range type, model, gas and unit, from entries
 * supplied at construction. An entry naming the exact model is preferred. Otherwise an entry with
 * an empty model name serves as the fallback for that gas, unit and type. If neither exists, an
 * unbounded range is returned.
 */
using System;
using System.Collections.Generic;

namespace Elronex.Stellar.Limits
{
	public sealed class PredefinedSensorRange
	{
		#region Constructor

		public PredefinedSensorRange(IEnumerable<SensorLimitData> definitions)
		{
			limits.AddRange(definitions);
		}

		#endregion

		#region Methods

		/// <summary>
		/// When several entries match, List.Find returns the first one in the order the definitions
		/// were given.
		/// </summary>
		public Range<double> GetRange(RangeType rangeType, string model, string gas, string unit)
		{
			SensorLimitData lim;
			if (limits.Exists(p => Matches(p, rangeType, model, gas, unit)))
			{
				lim = limits.Find(p =>
								 p.RangeType == rangeType && p.GasName.Equals(gas) &&
								 p.UnitName.Equals(unit) && p.ModelName.Equals(model));
			
				return new Range<double>(lim.LowLimit, lim.HighLimit);
			}
			else if (limits.Exists(p => Matches(p, rangeType, "", gas, unit)))
			{
				lim = limits.Find(p => Matches(p, rangeType, "", gas, unit));
				return new Range<double>(lim.LowLimit, lim.HighLimit);
			}
			// No entry matched, so every reading falls inside this infinite range.
			return new Range<double>(double.NegativeInfinity, double.PositiveInfinity);
		}
		#endregion

		#region Private Methods

		private static bool Matches(SensorLimitData limitData, RangeType rangeType, string model, string gas, string unit)
		{
			return (limitData.RangeType == rangeType && limitData.GasName.Equals(gas) &&
					limitData.UnitName.Equals(unit) && limitData.ModelName.Equals(model));
		}

		#endregion

		#region Private Members

		private readonly List<SensorLimitData> limits = new List<SensorLimitData>();
		#endregion
	}
}

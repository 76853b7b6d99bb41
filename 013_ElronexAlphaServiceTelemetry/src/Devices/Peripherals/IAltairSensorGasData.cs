/*
 * Describes a gas's metadata (names, dimension, range, decimal count, multiplier) and turns a raw
 * sensor integer into a double and into display strings, each string method taking an optional
 * format provider that defaults to null.
 */
namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
	public interface IAltairSensorGasData
	{
		#region Abstract

		string GasType { get; set; }
		string Name { get; set; }
		string ShortName { get; set; }
		string Dimension { get; set; }
		int Range { get; set; }
		int Decimals { get; set; }
		double Multiplier { get; set; }
		#endregion Abstract

		#region Methods

		double CalculateValue(int rawSensorValue);
		string GetValueForDisplay(int rawSensorValue, System.IFormatProvider formatProvider = null);
		string LongFormat(int rawSensorValue, System.IFormatProvider formatProvider = null);
		string ShortFormat(int rawSensorValue, System.IFormatProvider formatProvider = null);

		#endregion Methods
	}
}

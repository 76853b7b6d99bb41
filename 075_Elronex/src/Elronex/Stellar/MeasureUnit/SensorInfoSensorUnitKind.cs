/*
 * Unit byte codes 0 through 4, with 0xFF meaning None.
 */
namespace Elronex.Stellar.MeasureUnit
	{
	public enum SensorInfoSensorUnitKind : byte
		{
		LEL = 0x00,
		CH4 = 0x01,
		VOL = 0x02,
		PPM = 0x03,
		MGM3 = 0x04,
		None = 0xff
		};
	}

/*
 * Display units, with Unknown after the five known ones, at value 5.
 */
namespace Elronex.Stellar.MeasureUnit
	{       
	public enum UnitType
		{
		PPM,
		mgm3,
		PctVolume,
		PctCH4,
		PctLEL,
		Unknown,
		}
	}

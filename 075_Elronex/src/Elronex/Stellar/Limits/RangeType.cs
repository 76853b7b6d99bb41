/*
 * Chooses which limit range applies: alarm, calibration or full scale.
 */
namespace Elronex.Stellar.Limits
	{
	public enum RangeType
		{
		Alarm,
		Calibration,
		FullScale
		}
	}

/*
 * Alarm codes as bytes: None is 0, then 1 to 6, then ExposurePeak at 9.
 */
namespace Elronex.Stellar.Primitives
	{
	public enum AlarmType : byte
		{
		None = 0,
		ExposureWarn = 1,
		ExposureAlarm = 2,
		TWA = 3,
		STEL = 4,
		DeficiencyWarn = 5,
		DeficiencyAlarm = 6,
		ExposurePeak = 9
		}
	}

/*
 * Selects which reading statistic is used: minimum, maximum, peak or average.
 */
namespace Elronex.Stellar
	{
	public enum ReadingType
		{
		Min,
		Max,
		Peak,
		Avg
		}
	}

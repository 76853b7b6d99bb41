/*
 * Byte codes 1, 2 and 3 choosing which log to clear.
 */
namespace Elronex.Stellar.Data
	{
	public enum LogToClear : byte
		{
		Periodic = 1,
		Session = 2,
		Calibration = 3
		}
	}

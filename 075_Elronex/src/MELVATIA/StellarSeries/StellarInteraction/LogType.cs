/*
 * Log selector bytes 0x11 to 0x13, the same values as the Pdl, Sdl and Cdl command types.
 */
namespace MELVATIA.StellarSeries.StellarInteraction
	{
	public enum LogType : byte
		{
		Periodic = 0x11,
		Session = 0x12,
		Calibration = 0x13
		};
	}

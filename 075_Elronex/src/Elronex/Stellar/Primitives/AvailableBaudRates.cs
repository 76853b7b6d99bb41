/*
 * Bit field of baud rates, one bit each from 9600 up to 115200 in rising order, with RateNone on
 * bit 15.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Elronex.Stellar.Primitives
	{
	[Flags]
	[SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames", Justification = "This a bit field.")]
	public enum AvailableBaudRates
		{
		Rate9600 = 0x0001,
		Rate19200 = 0x0002,
		Rate38400 = 0x0004,
		Rate57600 = 0x0008,
		Rate115200 = 0x0010,
		RateNone = 0x8000
		}   
	}

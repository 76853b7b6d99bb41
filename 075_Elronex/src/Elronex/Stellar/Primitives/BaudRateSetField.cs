/*
 * Single-byte index of a baud rate, 0 for 9600 up to 4 for 115200, unlike the bit values of
 * AvailableBaudRates; 0xFF marks Error.
 */
using System.Diagnostics.CodeAnalysis;

namespace Elronex.Stellar.Primitives
	{
	[SuppressMessage("Microsoft.Naming", "CA1712:DoNotPrefixEnumValuesWithTypeName", Justification = "False positive; it doesn't hamper understanding.")]
	public enum BaudRateSetField : byte
		{
		Rate9600 = 0x00,
		Rate19200 = 0x01,
		Rate38400 = 0x02,
		Rate57600 = 0x03,
		Rate115200 = 0x04,
		Error = 0xFF
		}
	}

/*
 * One-byte exclusive mode state: 0 Off, 1 On, and 0xFF for Unknown.
 */
using System.Diagnostics.CodeAnalysis;

namespace Elronex.Stellar.Data
	{
	[SuppressMessage("Microsoft.Naming", "CA1712:DoNotPrefixEnumValuesWithTypeName", Justification = "in a 'set' document, this gives meaning to the 0 and 1 values")]
	public enum ExclusiveModeState : byte
		{
		Off = 0,
		On = 1,
		Unknown = 0xFF
		}
	}

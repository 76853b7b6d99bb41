/*
 * Byte value whose 0 and 1 name Add and Change in set requests.
 */
using System.Diagnostics.CodeAnalysis;

namespace Elronex.Stellar.Data
	{
	[SuppressMessage("Microsoft.Naming", "CA1712:DoNotPrefixEnumValuesWithTypeName", Justification = "in a 'set' document, this gives meaning to the 0 and 1 values")]
	public enum AddOrChange : byte
		{
		Add = 0,
		Change = 1
		}
	}

/*
 * Three edit states; Fresh, value 0, is the default for an unset field.
 */
using System.Diagnostics.CodeAnalysis;

namespace Elronex.Stellar.Data
	{
	[SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "False positive; this isn't a flags enum")]
	public enum ResponseFactorEditState
		{
		Fresh,
		Dirty,
		Saved
		}
	}

/*
 * Only Inactive and Active carry Description attributes; Unavailable has none.
 */
using System.ComponentModel;

namespace Elronex.Stellar.Primitives
	{
	public enum OptionState
		{
		[Description("resInactive")]
		Inactive = 0,
		[Description("resActive")]
		Active = 1,
		Unavailable = 2,
		}
	}

/*
 * Ordinal names, 0 through 13, for successive fields, from InstHdr first to Pdi last.
 */
namespace Elronex.Stellar.Datalog
	{
	public enum InstRespStartEndToken : byte
		{
		InstHdr,
		Length,
		Id,
		CmdTypeEcho,
		CmdEcho,
		Rst,
		Rc,
		Status,
		Rcth,
		RctlL,
		SiteUsage,
		OptH,
		OptL,
		Pdi
		}
	}

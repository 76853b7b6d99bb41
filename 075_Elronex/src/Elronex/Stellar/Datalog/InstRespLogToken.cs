/*
 * Ordinal names, 0 through 6, for successive fields, ending at StartOfData.
 */
namespace Elronex.Stellar.Datalog
	{
	public enum InstRespLogToken : byte
		{
		InstHdr,
		Length,
		Id,
		CmdTypeEcho,
		LogType,
		RecType,
		StartOfData
		}
	}

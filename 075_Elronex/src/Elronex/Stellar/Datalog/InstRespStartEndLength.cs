/*
 * Lengths 19 and 23, matching InstRespLength for Pdl and Sdl.
 */
namespace Elronex.Stellar.Datalog
	{
	public enum InstRespStartEndLength : byte
		{
		Pdl = 0x13,//19
		Sdl = 0x17 //23
		}
	}

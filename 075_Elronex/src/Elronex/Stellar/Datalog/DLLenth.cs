/*
 * InstRespLength gives 19 and 23, A5RespLength 23 and 25, for Pdl and Sdl.
 */
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Datalog
	{
	public enum InstRespLength : byte
		{
		Pdl = 0x13, //19
		Sdl = 0x17 //23
		}

	public enum A5RespLength : byte
		{
		Pdl = 0x17, //23
		Sdl = 0x19 //25
		}
	}

/*
 * Byte lengths, 23 for Pdl and 25 for Sdl, the same values as A5RespLength.
 */
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Datalog
	{
	public enum A5RespStartEndLength : byte
		{
		Pdl = 0x17, //23
		Sdl = 0x19 //25
		}
	}

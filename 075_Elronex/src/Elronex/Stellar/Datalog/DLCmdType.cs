/*
 * Command type bytes 17, 18 and 19 for Pdl, Sdl and Cdl; both enums share identical values.
 */
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Datalog
	{
	public enum A5RespStartEndCmdType : byte
		{
		Pdl = 0x11, //17
		Sdl = 0x12, //18
		Cdl = 0x13 //19
		}

	public enum InstRespStartEndCmdType : byte
		{
		Pdl = 0x11, //17
		Sdl = 0x12, //18
		Cdl = 0x13 //19
		}

	}

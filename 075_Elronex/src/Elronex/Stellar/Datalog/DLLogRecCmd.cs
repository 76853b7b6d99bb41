/*
 * Log record command types 21, 22 and 23 for Pdl, Sdl and Cdl, identical in both enums.
 */
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Datalog
	{
	public enum A5RespLogCmdType : byte
		{
		Pdl = 0x15, //21
		Sdl = 0x16, //22
		Cdl = 0x17 //23
		}

	public enum InstRespLogCmdType : byte
		{
		Pdl = 0x15, //21
		Sdl = 0x16, //22
		Cdl = 0x17 //23
		}

	}

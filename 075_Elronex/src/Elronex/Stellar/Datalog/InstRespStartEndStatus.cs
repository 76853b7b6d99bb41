/*
 * Status byte values 0, 1 and 2 in sequence, with Error at 15.
 */
namespace Elronex.Stellar.Datalog
	{
	public enum InstRespStartEndStatus : byte
		{
		InProgress = 0,
		DoneNormal = 1,
		NoMoreRecords = 2,
		Error = 15 //(0x0F)
		}
	}

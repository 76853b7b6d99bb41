/*
 * Five single-byte fields, in declared order, that open a message.
 */
namespace MELVATIA.StellarSeries.Protocol
	{
	public struct StellarHeader
		{
		public byte Id;
		public byte Length;
		public byte Address;
		public byte CommandType;
		public byte Command;
		}
	}

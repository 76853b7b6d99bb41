/*
 * Two trailing message bytes: an ack or nack code and a checksum.
 */
namespace MELVATIA.StellarSeries.Protocol
	{
	public struct StellarFooter
		{
		public byte AckNack;
		public byte Checksum;
		}
	}

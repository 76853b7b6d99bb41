/*
 * Records one exchange: bytes sent, bytes received and retry count.
 */
namespace MELVATIA.StellarSeries.Protocol
{
	public class Transaction
	{
		public int RetriesAttempted { get; set; }

		public byte[] BytesSent { get; set; }

		public byte[] BytesReceived { get; set; }
	}
}

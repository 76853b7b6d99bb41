/*
 * Byte codes 0, 1 and 2 for accepting, resending or resetting a transaction.
 */
namespace MELVATIA.StellarSeries.StellarInteraction
	{
	public enum DownloadCommand : byte
		{
		TransactionAccepted,
		RequestResend,
		RequestReset
		};
	}

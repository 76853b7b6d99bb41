/*
 * Holds single-byte fields except RecordCount and Options, which are 16-bit, and differs from
 * DownloadHeaderEx only in the width of RecordCount.
 */
namespace MELVATIA.StellarSeries.StellarInteraction
	{
	public struct DownloadHeader
		{
		public byte Id;
		public byte Length;
		public byte Address;
		public byte CommandType;
		public byte Command;
		public byte ResponseTag;
		public byte RecordCountRequested;
		public byte ProgressStatus;
		public ushort RecordCount;
		public byte SiteUse;
		public ushort Options;
		public byte Interval;
		};
	}

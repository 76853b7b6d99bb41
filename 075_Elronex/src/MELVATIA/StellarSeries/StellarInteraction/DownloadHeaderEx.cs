/*
 * Has the same fields as DownloadHeader, but RecordCount is a 32-bit uint, which allows counts
 * above 65535.
 */
namespace MELVATIA.StellarSeries.StellarInteraction
	{
	public struct DownloadHeaderEx
		{
		public byte Id;
		public byte Length;
		public byte Address;
		public byte CommandType;
		public byte Command;
		public byte ResponseTag;
		public byte RecordCountRequested;
		public byte ProgressStatus;
		public uint RecordCount;
		public byte SiteUse;
		public ushort Options;
		public byte Interval;
		};
	}

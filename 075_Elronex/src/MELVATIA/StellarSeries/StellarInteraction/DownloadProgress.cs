namespace MELVATIA.StellarSeries.StellarInteraction
	{
	/// <summary>
	/// 0 to 2 match InstRespStartEndStatus, but Error is 0xF0 here and 0x0F there.
	/// </summary>
	public enum DownloadProgress : byte
		{
		InProgress,
		BlockDone,
		NoMoreRecords,
		Error = 0xF0,
		/// <summary>
		/// No block answered yet.
		/// </summary>
		None = 0xFF
		};
	}

/*
 * Bit flags choosing what a download includes; they may be combined.
 */
using System;

namespace MELVATIA.StellarSeries
	{
	[Flags]
	public enum DownloadOptions
		{
		Periodic = 1,
		Session = 2,
		Settings = 4,
		Calibration = 8,
		SetTime = 16
		}
	}

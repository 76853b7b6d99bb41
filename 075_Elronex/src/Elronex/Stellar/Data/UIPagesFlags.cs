/*
 * Despite the name, holds sequential indices 0 to 14 rather than bit masks; the attribute silences
 * the plural-name warning for that reason.
 */
using System.Diagnostics.CodeAnalysis;

namespace Elronex.Stellar.Data
	{
	[SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "False positive; this isn't a flags enum")]
	public enum UIPagesFlags
		{
		HighAlarm = 0,
		LowAlarm = 1,
		TwaAlarm = 2,
		StelAlarm = 3,
		CalibrationGasValue = 4,
		LastCalibrationDate = 5,
		CalibrationDueDate = 6,
		StealthModeWarning = 7,
		Min = 8,
		Max = 9,
		Twa = 10,
		Stel = 11,
		NewSensor = 12,
		StealthGasType = 13,
		CalibrationDueDays = 14
		}
	}

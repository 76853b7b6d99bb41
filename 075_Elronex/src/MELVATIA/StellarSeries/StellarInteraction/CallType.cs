/*
 * Command codes passed as the command to IDeviceApi.CallEx. Each code is a 16-bit value whose high
 * byte groups related commands: 0x01 for general instrument settings, 0x02 for alarms, 0x03 for
 * sensors, 0x04 for calibration and bump, and 0x40 for datalog. The low byte numbers the command
 * within its group, and a matching get and set usually sit next to each other.
 */
namespace MELVATIA.StellarSeries.StellarInteraction
	{
	public enum CallType : ushort
		{
		GetModelSoftwareVersion = 0x0103,
		GetDateTime = 0x0104, //Returns the time on the instrument.
		GetGeneralOptions = 0x0105,
		GetInstrumentId = 0x0106,
		SetSerialNumber = 0x0109,
		SetDateTime = 0x010A, //Feed this command the time to program on the instrument.
		SetBaudRate = 0x010B,
		SetGeneralOptions = 0x010C,
		SetLanguage = 0x010F,
		SetBacklightTimeout = 0x0110,
		GetAsciiNameSiteSerial = 0x0111,
		SetAsciiName = 0x0112,
		GetBacklightTimeout = 0x0113,
		SetPcTransferMode = 0x0117,
		GetPidRfOptions = 0x011A,
		SetPidRfOptions = 0x011B,
		GetPidRfInfo = 0x011C,
		SetPidRfInfo = 0x011D,
		GetPidRf = 0x011E,
		SetPidRf = 0x011F,
		GetCalibrationGas = 0x0120,
		SetCalibrationGas = 0x0121,
		GetCompanyName = 0x0122,
		GetDepartmentName = 0x0123,
		GetUserName = 0x0124,
		SetCompanyName = 0x0127,
		SetDepartmentName = 0x0128,
		SetUserName = 0x0129,
		SetInstrumentPassword = 0x0135,
		GetInstrumentPassword = 0x0136,
		GetCommunicationsMeta = 0x0139,
		GetSupportedUiPages = 0x013E,
		GetUiPageStatus = 0x013F,
		SetUiPageStatus = 0x0140,
		GetGeneralOptions2 = 0x0141,
		SetGeneralOptions2 = 0x0142,
		SetForceAlwaysOn = 0x0143,
		GetForceAlwaysOn = 0x0144,
		RequestPidFavoritesList = 0x0147,
		SetPidFavoritesList = 0x0148,
		/// <summary>
		/// The alarm group begins here, with high byte 0x02.
		/// </summary>
		GetAlarmSetpoints = 0x0201,
		GetAlarmStatus = 0x0202,
		GetAlarmOptions = 0x0203,
		SetAlarmSetpoints = 0x0204,
		SetAlarmOptions = 0x0205,
		GetAlarmDefaults = 0x0206,
		SetAlarmToDefaults = 0x0207,
		GetAlarmSetpointLimits = 0x0209,
		/// <summary>
		/// The sensor group begins here, with high byte 0x03.
		/// </summary>
		GetSensorBasicInfo = 0x0304,
		GetCurrentReading = 0x0305,
		GetLastZeroAndCalibration = 0x030A,
		GetSensorFullScaleLimit = 0x030F,
		SetSensorBasicInfo = 0x0314,
		GetCombustibleGasType = 0x0318,
		SetCombustibleGasType = 0x0319,
		/// <summary>
		/// The calibration and bump group begins here, with high byte 0x04.
		/// </summary>
		GetCalibrationDue = 0x0416,
		SetCalibrationDue = 0x0417,
		GetBumpDueDays = 0x041A,
		SetBumpDueDays = 0x041B,
		GetLastBumpTimestamp = 0x041D,
		GetFailedGX2CalBumps = 0x041E,
		/// <summary>
		/// The datalog group begins here, with high byte 0x40.
		/// </summary>
		GetDatalogOptions = 0x4001,
		SetDatalogOptions = 0x4002,
		SetDatalogClear = 0x4006
		};
	}

/*
 * Defines protobuf-net wire enums for addable devices, logon sequence, change commands for Icm,
 * lunar and team, name command state, and GNSS fix quality. Each ProtoEnum attribute repeats the
 * member's name and number, pinning the wire value explicitly rather than leaving it to
 * declaration order.
 */
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
	/// <summary>
	/// Values 0 to 3 line up with IcmAddableDevices; that enum also has ChemicalProtectionSuite at
	/// 4, which has no named member here.
	/// </summary>
	[ProtoContract(Name = "AddableDevice")]
	public enum AddableDevice
	{
		[ProtoEnum(Name = "Tic", Value = 0)]
		Tic = 0,
		[ProtoEnum(Name = "Escape", Value = 1)]
		Escape = 1,
		[ProtoEnum(Name = "Secondman", Value = 2)]
		Secondman = 2,
		[ProtoEnum(Name = "Portable", Value = 3)]
		Portable = 3,
	}

	/// <summary>
	/// Values rise from New (0) to Completed (4), so a test such as value &gt;=
	/// FirefighterNameReceived (2) holds for JumpseatPositionReceived (3) and Completed (4).
	/// </summary>
	[ProtoContract(Name = "AlphaScoutLogonSequence")]
	public enum AlphaScoutLogonSequence
	{
		[ProtoEnum(Name = "New", Value = 0)]
		New = 0,
		[ProtoEnum(Name = "SerialNumberAndSettingsReceived", Value = 1)]
		SerialNumberAndSettingsReceived = 1,
		[ProtoEnum(Name = "FirefighterNameReceived", Value = 2)]
		FirefighterNameReceived = 2,
		[ProtoEnum(Name = "JumpseatPositionReceived", Value = 3)]
		JumpseatPositionReceived = 3,
		[ProtoEnum(Name = "Completed", Value = 4)]
		Completed = 4,
	}

	/// <summary>
	/// Rename or team change for an Icm; CommandLunarChangeEventType uses the same two values.
	/// </summary>
	[ProtoContract(Name = "CommandIcmChangeEventType")]
	public enum CommandIcmChangeEventType
	{
		[ProtoEnum(Name = "ICM_CHANGE_NAME", Value = 0)]
		ICM_CHANGE_NAME = 0,
		[ProtoEnum(Name = "ICM_CHANGE_TEAM", Value = 1)]
		ICM_CHANGE_TEAM = 1,
	}

	[ProtoContract(Name = "CommandLunarChangeEventType")]
	public enum CommandLunarChangeEventType
	{
		[ProtoEnum(Name = "LUNAR_CHANGE_NAME", Value = 0)]
		LUNAR_CHANGE_NAME = 0,
		[ProtoEnum(Name = "LUNAR_CHANGE_TEAM", Value = 1)]
		LUNAR_CHANGE_TEAM = 1,
	}

	/// <summary>
	/// Values 0 to 9 are fixed on the wire; a new kind needs a new number, since a reused number
	/// would be read as its earlier meaning by existing peers.
	/// </summary>
	[ProtoContract(Name = "CommandTeamChangeEventType")]
	public enum CommandTeamChangeEventType
	{
		[ProtoEnum(Name = "TEAM_CHANGE_NEW", Value = 0)]
		TEAM_CHANGE_NEW = 0,
		[ProtoEnum(Name = "TEAM_CHANGE_DELETE", Value = 1)]
		TEAM_CHANGE_DELETE = 1,
		[ProtoEnum(Name = "TEAM_CHANGE_NAME", Value = 2)]
		TEAM_CHANGE_NAME = 2,
		[ProtoEnum(Name = "TEAM_CHANGE_MISSION", Value = 3)]
		TEAM_CHANGE_MISSION = 3,
		[ProtoEnum(Name = "TEAM_CHANGE_ORDER", Value = 4)]
		TEAM_CHANGE_ORDER = 4,
		[ProtoEnum(Name = "TEAM_CHANGE_LOCATION", Value = 5)]
		TEAM_CHANGE_LOCATION = 5,
		[ProtoEnum(Name = "TEAM_CHANGE_DESCRIPTION", Value = 6)]
		TEAM_CHANGE_DESCRIPTION = 6,
		[ProtoEnum(Name = "TEAM_CHANGE_VERSION", Value = 7)]
		TEAM_CHANGE_VERSION = 7,
		[ProtoEnum(Name = "TEAM_CHANGE_DEVICE_ADD", Value = 8)]
		TEAM_CHANGE_DEVICE_ADD = 8,
		[ProtoEnum(Name = "TEAM_CHANGE_DEVICE_REMOVE", Value = 9)]
		TEAM_CHANGE_DEVICE_REMOVE = 9,

	}

	/// <summary>
	/// Name command states created, joined and closed, numbered 0 to 2.
	/// </summary>
	[ProtoContract(Name = "EcbEcpNameCommandState")]
	public enum EcbEcpNameCommandState
	{
		[ProtoEnum(Name = "CREATED", Value = 0)]
		CREATED = 0,
		[ProtoEnum(Name = "JOINED", Value = 1)]
		JOINED = 1,
		[ProtoEnum(Name = "CLOSED", Value = 2)]
		CLOSED = 2,
	}

	/// <summary>
	/// Wire counterpart of LocationGnssGpsQualityIndicators with identical values 0 to 9, so a cast
	/// keeps the meaning, e.g. GNSS_GPS_FIX_FLOAT_RTK (6) to GnssGpsFixFloatRtk (6).
	/// </summary>
	[ProtoContract(Name = "GnssGpsQualityIndicators")]
	public enum GnssGpsQualityIndicators
	{
		[ProtoEnum(Name = "GNSS_GPS_FIX_UNSPECIFIED", Value = 0)]
		GNSS_GPS_FIX_UNSPECIFIED = 0,
		[ProtoEnum(Name = "GNSS_GPS_FIX_INVALID", Value = 1)]
		GNSS_GPS_FIX_INVALID = 1,
		[ProtoEnum(Name = "GNSS_GPS_FIX_GPS", Value = 2)]
		GNSS_GPS_FIX_GPS = 2,
		[ProtoEnum(Name = "GNSS_GPS_FIX_DIFFERENTIAL_GPS", Value = 3)]
		GNSS_GPS_FIX_DIFFERENTIAL_GPS = 3,
		[ProtoEnum(Name = "GNSS_GPS_FIX_PPS", Value = 4)]
		GNSS_GPS_FIX_PPS = 4,
		[ProtoEnum(Name = "GNSS_GPS_FIX_REAL_TIME_KINEMATIC", Value = 5)]
		GNSS_GPS_FIX_REAL_TIME_KINEMATIC = 5,
		[ProtoEnum(Name = "GNSS_GPS_FIX_FLOAT_RTK", Value = 6)]
		GNSS_GPS_FIX_FLOAT_RTK = 6,
		[ProtoEnum(Name = "GNSS_GPS_FIX_ESTIMATED", Value = 7)]
		GNSS_GPS_FIX_ESTIMATED = 7,
		[ProtoEnum(Name = "GNSS_GPS_FIX_MANUAL_INPUT_MODE", Value = 8)]
		GNSS_GPS_FIX_MANUAL_INPUT_MODE = 8,
		[ProtoEnum(Name = "GNSS_GPS_FIX_SIMULATION_MODE", Value = 9)]
		GNSS_GPS_FIX_SIMULATION_MODE = 9,

	}

}

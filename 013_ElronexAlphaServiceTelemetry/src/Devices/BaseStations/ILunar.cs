using Elronex.Library;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Devices;
using System;
using System.Linq;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
	/// <summary>
	/// Starts at 1, so a value of 0 matches no defined entry.
	/// </summary>
	public enum GlobalCommunicationServerDeviceType
	{
		Revision001 = 1
	}

	/// <summary>
	/// A base station assigned to a team, with its own position, alarm and search state.
	/// </summary>
	public interface ILunar :
		IBaseStation,
		IDevice,
		IDeviceWithTeam,
		IProtoBuf<TelemetryStateBaseStationLunar>
	{
		/// <summary>
		/// #002017. “SerialNumber” (counting number for preassigned lunar)
		/// </summary>
		long SerialNumber { get; set; }

		/// <summary>
		/// #002031. “BaseSystemVersion” Form: Hr.Min (like 02.4)
		/// </summary>
		Version SystemVersion { get; }

		string FirefighterName { get; set; }

		string TeamName { get; set; }

		string DisplayedName { get; set; }

		/// <summary>
		/// Seat number in relation to the cross member in which the breathing device is mounted. Counted clockwise when 
		/// looking from behind to the crossbar of a firefighting vehicle. 
		/// First seat is number one.
		/// </summary>
		int Seat { get; set; }

		/// <summary>
		/// Raw byte values as received from the device.
		/// </summary>
		byte BatteryStatus { get; set; }
		byte LteSignalStrength { get; set; }
		ILocation Location { get; set; }

		/// <summary>
		/// Null while this unit is not searching for another one.
		/// </summary>
		ILunarSearchStatus SearchTargetStatus { get; set; }
		ILunarAlarmStatus AlarmStatus { get; set; }
		TelemetryStateLunarEvacuation Evacuation { get; set; }
		TelemetryStateLunarParCheck ParCheck { get; set; }

		/// <summary>
		/// Both are read-only; LostLinkRecognizedAt holds the moment the lost link was detected.
		/// </summary>
		bool HasLostLink { get; }
		DateTime? LostLinkRecognizedAt { get; }
	}
}

/*
 * Defines a handheld device with team membership, disposal events and a protobuf state type,
 * exposing identity numbers, versions, logon progress and readings, plus Logon and Logoff
 * commands.
 */
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using System;
using Elronex.AlphaService.Telemetry.Helper;

namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
	public interface IAlphaScout :
		IIcm,
		IDeviceWithTeam,
		INotifyDisposing,
		IProtoBuf<TelemetryStateIcmAlphaScout>
	{
		#region Abstract

		int Vcn { get; set; }
		int SerialNumber { get; set; }
		int SerialNumberShort { get; set; }
		int PreferredBaseStationId { get; set; }
		int RadioModuleId { get; set; }
		Version FirmwareVersion { get; set; }

		Version SoftwareVersion { get; set; }

		bool IsRelayed { get; set; }

		int MessageId { get; set; }
		int PairedAlphaMitterId { get; set; }

		/// <summary>
		/// #005006. Values as enumeration (like "CHECK", "RESCUE", …)
		/// </summary>
		TelemetryStateIcmFunction Function { get; set; }
		TelemetryStateIcmLogonState LogonState { get; set; }

		/// <summary>
		/// Holds the logon step, from New (0) to Completed (4), as listed in
		/// AlphaScoutLogonSequence; it is kept apart from LogonState.
		/// </summary>
		AlphaScoutLogonSequence LogonSequence { get; set; }

		TimeSpan? SinceLogon { get; set; }

		bool IsCompanionLinked { get; set; }
		/// <summary>
		/// Battery and Temperature are nullable, so callers must handle a missing value.
		/// </summary>
		int? Battery { get; set; }
		int? Temperature { get; set; }

		IcmIncidentState? IncidentStatePhysicalDevice { get; set; }

		bool IsCompanionWithManuallyAttachedCylinder { get; }
		#endregion Abstract

		#region Methods

		void Logon();
		void Logoff();

		#endregion Methods
	}
}

/*
 * Contract for a sector that groups teams and devices by id. It carries a version number with its
 * change time and an IsEmpty check. It converts to and from TelemetryStateSector. The combined
 * add/remove methods take the current system time so membership changes and the update can happen
 * in one call.
 */
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry
{
    public interface ISector : INotifyPropertyChanged, IDisposable
	{
		#region Properties
		Guid Id { get; set; }
		string Name { get; set; }
		long Version { get; set; }
		DateTime VersionChangedAt { get; set; }
		/// <summary>
		/// Read-only; derived by the implementation rather than stored through this contract.
		/// </summary>
		bool IsEmpty { get; }

		ThreadSafeObservableCollection<Guid> Teams { get; }
		ThreadSafeObservableCollection<Guid> Devices { get; }
		#endregion

		#region ProtoBuf
		TelemetryStateSector ToProtoBuf();
		void FromProtoBuf(TelemetryStateSector protoBuf);
		#endregion

		#region Methods
		ISector Clone(CloneType cloneType);

		void AddTeam(ITeam team);
		void RemoveTeam(ITeam team);
		void RemoveIcm(IIcm icm);

		/// <summary>
		/// Takes the time from the caller, so version timestamps follow whatever clock is passed
		/// in, such as ITelemetrySettings.Now.
		/// </summary>
		void Update(DateTime systemDateTime);

		/// <summary>
		/// Teams are passed as objects, whereas devices below are passed as ids.
		/// </summary>
		void AddTeamsAndUpdate(DateTime systemDateTime, IEnumerable<ITeam> teams);
		void RemoveTeamsAndUpdate(DateTime systemDateTime, IEnumerable<ITeam> teams);

		void AddDevicesAndUpdate(DateTime systemDateTime, IEnumerable<Guid> deviceIds);
		void RemoveDevicesAndUpdate(DateTime systemDateTime, IEnumerable<Guid> deviceIds);
		#endregion
	}
}

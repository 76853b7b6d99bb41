/*
 * Contract for a team: descriptive text fields, a version with its change time, member device ids
 * and notifications. It also provides protobuf conversion, cloning, and version locking around
 * batched changes.
 */
using Elronex.AlphaService.Messages.Interfaces;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry
{
    public interface ITeam :
		INotifyPropertyChanged, INotifyDisposing, IDisposable
	{
		#region Properties
		Guid Id { get; set; }
		string Name { get; set; }
		string Mission { get; set; }
		string Order { get; set; }
		string Location { get; set; }
		string Description { get; set; }
		long Version { get; set; }
		DateTime VersionChangedAt { get; set; }
		ThreadSafeObservableCollection<Guid> Devices { get; }
		ThreadSafeObservableCollection<INotification> Notifications { get; }
		#endregion
		#region ProtoBuf
		TelemetryStateTeam ToProtoBuf();
		void FromProtoBuf(TelemetryStateTeam protoBuf);
		#endregion
		#region Methods
		ITeam Clone(CloneType cloneType);

		/// <summary>
		/// Lock and unlock pair up; UnlockVersionAndUpdate combines unlocking with an update at the
		/// given time.
		/// </summary>
		void LockVersion();
		void UnlockVersion();

		void UnlockVersionAndUpdate(DateTime systemDateTime);
		void Update(DateTime systemDateTime);

		void AddDevicesAndUpdate(DateTime systemDateTime, IEnumerable<Guid> deviceIds);
		void RemoveDevicesAndUpdate(DateTime systemDateTime, IEnumerable<Guid> deviceIds);
		#endregion
	}
}

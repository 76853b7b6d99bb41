using Elronex.AlphaService.Messages.Interfaces;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Messages.Interfaces;
using Elronex.AlphaService.Telemetry.Observer;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry
{
    /// <summary>
    /// Combines local system State and remote Telemetry into sector-view.
    /// </summary>
    /// <remarks>
    /// Receives telemetry state via service bus, updates state info, and provides system state.
    /// </remarks>
    public interface ITelemetryNode :
		IDevice, INotifyPropertyChanging, INotifyPropertyChanged, IDisposable
    {
		#region Properties
		/// <summary>
		/// Node seen on the network, combining its base stations, user, observers and view state.
		/// </summary>
		Guid Id { get; }
		string Name { get; set; }
		/// <summary>
		/// Sequential State Number of the Node. Only increased if Node’s update is received (see also Update()).
		/// </summary>
		ulong SequentialStateNumber { get; }
		Guid? IncidentId { get; set; }
		/// <summary>
		/// Describes the node's device; IncidentId is null while no incident is known.
		/// </summary>
		ITelemetryNodeInfo Info { get; }
		TelemetryNodeState State { get; set; }

		ThreadSafeObservableCollection<IBaseStation> BaseStations { get; }

		ITelemetryUser User { get; }
		IList<IObserver> Observers { get; }
		IViewState ViewState { get; }
		/// <summary>
		/// Times of the last state sent and received; both are null until that has happened.
		/// </summary>
		DateTime? LastStateSentAt { get; set; }
		DateTime? LastStateReceivedAt { get; set; }
		/// <summary>
		/// A flags value, so data may arrive over the local network, the cloud or both.
		/// </summary>
		TelemetryNodeDataReceivedBy DataReceivedBy { get; set; }
		#endregion
		#region ProtoBuf
		TelemetryStateNode ToProtoBuf();

		/// <param name="isReplay">if true members are always updated (even if old state is received)</param>
		void FromProtoBuf(TelemetryStateNode protoBuf, IEnumerable<IIcm> existingIcms, bool isReplay);
		#endregion
	}
}

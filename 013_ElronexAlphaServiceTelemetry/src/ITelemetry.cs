using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Messages.Interfaces;
using Elronex.Library;
using Elronex.Library.Threading;
using Elronex.ServiceBus;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry
{
    /// <summary>
    /// Central Interface to work with local and global Telemetry.
    /// </summary>
    public interface ITelemetry : INotifyPropertyChanged, IDisposable
	{
		#region Properties
		/// <summary>
		/// All access to the shared nodes, teams and sectors goes through this service bus,
		/// settings and the read and write locks below.
		/// </summary>
		IServiceBus ServiceBus { get; }
		ITelemetrySettings Settings { get; set; }

		ITelemetryNode LocalNode { get; }
		IBackgroundTimer ObserverBackgroundTimer { get; }
		bool IsStateBroadcastEnabled { get; set; }

		ThreadSafeObservableCollection<ITelemetryNode> Nodes { get; }

		ThreadSafeObservableCollection<ITeam> Teams { get; }
		/// <summary>
		/// Ids of removed teams and sectors are kept apart from the live collections.
		/// </summary>
		ThreadSafeObservableCollection<Guid> RemovedTeamIds { get; }
		ThreadSafeObservableCollection<ISector> Sectors { get; }
		ThreadSafeObservableCollection<Guid> RemovedSectorIds { get; }
		/// <summary>
		/// Locks exposed so callers can read or change several collections as one consistent step.
		/// </summary>
		IWriteLock WriteLock { get; }
		IReadLock ReadLock { get; }
		#endregion
		#region Methods

		/// <summary>
		/// Returns the node with the given network node ID.
		/// If no such node exists, a new node is assigned to this ID.
		/// </summary>
		ITelemetryNode GetAffectedNode(string networkNodeId, IEnumerable<ITelemetryNode> nodes = null);

		/// <summary>
		/// Sends a Telemetry State from local view.
		/// </summary>
		void BroadcastLocalState();
		/// <summary>
		/// Requests the Telemetry State from all other licensed devices.
		/// </summary>
		void BroadcastStateRequest();

		/// <summary>
		/// Sends a telemetry location request
		/// </summary>
		void SendLocation(double longitude, double latitude, int accuracy = 0);

		/// <summary>
		/// Sends a telemetry location given by its address
		/// </summary>
		void SendLocation(string street, string city, string postalCode, string country, string description = null);

		/// <summary>
		/// Sends a cloud command to any device connected to the Cloud
		/// </summary>
		void SendCloudCommand(ICloudCommand cloudCommand);
		/// <summary>
		/// Sends a Telemetry Logoff from local view.
		/// </summary>
		void BroadcastLogoff(IServiceBus serviceBus, bool blocking);

		/// <summary>
		/// Adds a base station that becomes visible in local network
		/// </summary>
		void AddLocalBaseStation(IBaseStation device);
		/// <summary>
		/// Removes a base station that’s not visible anymore in local network
		/// </summary>
		void RemoveLocalBaseStation(IBaseStation device);

		/// <summary>
		/// Removes a telemetry node from collection
		/// </summary>
		void RemoveNode(ITelemetryNode node);
		/// <summary>
		/// Removes a team form collection and assigns all associated devices to local team
		/// </summary>
		void RemoveTeam(ITeam team);

		/// <summary>
		/// Empties the telemetry model.
		/// </summary>
		void Clear();

		/// <summary>
		/// Builds one wire state message from the given nodes.
		/// </summary>
		TelemetryState GetTelemetryState(IEnumerable<ITelemetryNode> nodes);
		#endregion
	}
}

/*
 * Keeps the in-memory telemetry picture of the local machine and of remote nodes, and keeps it in
 * step with other nodes over a service bus. The picture is made of nodes with their base stations
 * and icms, teams and sectors, plus the ids of removed teams and sectors. The constructor builds
 * the collections, and Initialize then creates the timer, bus, settings, notify handler and local
 * node with its observers, subscribing the message handlers last. Incoming TelemetryState messages
 * are merged under the write lock in a fixed order: nodes, then teams, then sectors, with version
 * and change-date checks deciding whether a known team or sector is overwritten. The cleanup
 * methods drop team and sector members whose devices are gone, remove emptied teams and sectors,
 * and record their ids so that later state messages carry them as removed.
 */
namespace Elronex.AlphaService.Telemetry
{
    #region Using Directives

    using Elronex.AlphaService.Telemetry.Devices;
    using Elronex.AlphaService.Telemetry.Devices.BaseStations;
    using Elronex.AlphaService.Telemetry.Devices.Handhelds;
    using Elronex.AlphaService.Telemetry.Devices.Peripherals;
    using Elronex.AlphaService.Telemetry.Helper;
    using Elronex.AlphaService.Telemetry.Messages;
    using Elronex.AlphaService.Telemetry.Messages.Incoming;
    using Elronex.AlphaService.Telemetry.Messages.Interfaces;
    using Elronex.AlphaService.Telemetry.Messages.Internal;
    using Elronex.AlphaService.Telemetry.Observer;
    using Elronex.Library;
    using Elronex.Library.Extensions;
    using Elronex.Library.Settings;
    using Elronex.Library.Threading;
    using Elronex.ServiceBus;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elronex.AlphaService.Messages.Helper;
    using Elronex.Library.Extensions.System;
    using Elronex.Device.AlphaBase.Messages;
    using Elronex.AlphaService.Telemetry.Observer.AlphaBase;
    using Elronex.AlphaService.Messages.Internal;

    #endregion

    /// <summary>
    /// Contains all teams, base stations and icms
    /// </summary>
    public class TelemetryHandler : SynchonizedNotifyPropertyChangedBase, ITelemetry
    {
        /// <summary>
        /// Static, so one logger serves every instance for creation, finalization, disposal and
        /// message traces.
        /// </summary>
        protected static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof(TelemetryHandler));

        /// <summary>
        /// Kept after Initialize because every ObserverFactoryObserver built in
        /// AttachObserverFactoryToNode also receives this factory.
        /// </summary>
        protected readonly IServiceBusFactory _serviceBusFactory;

        /// <summary>
        /// Set by the first Dispose(bool) call and read only to decide whether the "Disposing"
        /// trace is written.
        /// </summary>
        private bool _disposed;

        private string _name;

        /// <summary>
        /// Guards only the IsStateBroadcastEnabled flag; the node, team and sector collections are
        /// guarded by the base class locks instead.
        /// </summary>
        private object _syncObj = new object();

        /// <summary>
        /// Set in AttachObserver to the node built for this machine, which is also added to Nodes;
        /// Dispose sets it to null, and Clear replaces it with a fresh node.
        /// </summary>
        private ITelemetryNode _localNode;

        /// <summary>
        /// Optional; when not null it is assigned as Info on every local node AttachObserver
        /// receives, including the one Clear recreates.
        /// </summary>
        private readonly ITelemetryNodeInfo _localNodeInfo;

        /// <summary>
        /// Created once in Initialize and passed to both the local and the remote observer
        /// factories, so all observers share this timer.
        /// </summary>
        private IBackgroundTimer _observerBackgroundTimer;

        /// <summary>
        /// Built only after ServiceBus exists, because NotifyHandler receives the bus in its
        /// constructor. It is handed to each ObserverFactoryObserver and to observers that
        /// implement IObserverWithNotifyHandler.
        /// </summary>
        private INotifyHandler _notifyHandler;

        /// <summary>
        /// Null until the first GetLocalTelemetryState call; afterwards it holds the incident id
        /// used in the previous local state, so an incident change can be detected.
        /// </summary>
        private Guid? _lastKnownIncidentId;

        /// <summary>
        /// True by default; when false, BroadcastLocalState and therefore the
        /// TelemetryBroadcastTelemetryState handler send nothing.
        /// </summary>
        private bool _isStateBroadcastEnabled = true;

        /// <summary>
        /// Construction time, written into started_at of every node entry that
        /// GetLocalTelemetryState returns.
        /// </summary>
        private readonly DateTime _startedAt = DateTime.Now;

        /// <summary>
        /// The collections must exist before Initialize runs, because AttachObserver adds the local
        /// node to Nodes and observer factories attach to this handler. Initialize is virtual and
        /// called here, so a derived override runs before the derived constructor body.
        /// </summary>
        public TelemetryHandler(string name, IServiceBusFactory serviceBusFactory, ITelemetryDatabaseShim databaseShim, ITelemetryNodeInfo nodeInfo)
        {
            // All five collections are created on the same Lock from the base class, so they share
            // one synchronization object.
            Nodes = ThreadSafeObservableCollection<ITelemetryNode>.WithoutDispatcher(Lock);
            Teams = ThreadSafeObservableCollection<ITeam>.WithoutDispatcher(Lock);
            Sectors = ThreadSafeObservableCollection<ISector>.WithoutDispatcher(Lock);
            RemovedTeamIds = ThreadSafeObservableCollection<Guid>.WithoutDispatcher(Lock);
            RemovedSectorIds = ThreadSafeObservableCollection<Guid>.WithoutDispatcher(Lock);

            _name = name;
            _serviceBusFactory = serviceBusFactory;
            _localNodeInfo = nodeInfo;
            // Supplies the current incident id for every state that GetTelemetryState and
            // GetLocalTelemetryState build.
            DatabaseShim = databaseShim;

            Logger.Trace("Creating {0}", GetType().Name);

            // Kept last so that every field and collection set above is available to the virtual
            // setup steps.
            Initialize();
        }

        /// <summary>
        /// Passes false, but Dispose(bool) performs the same cleanup for either value.
        /// </summary>
        ~TelemetryHandler()
        {
            Logger.Trace("Finalizing {0}", GetType().Name);
            // Disposes sectors, teams, nodes and the bus just as the public Dispose does.
            Dispose(false);
        }

        /// <summary>
        /// Handed to each node's FromProtoBuf during deserialization; false here and virtual so
        /// that a derived class can change it.
        /// </summary>
        protected virtual bool IsReplay => false;

        /// <summary>
        /// Raised with true before and false after each ApplyTelemetryState; the false call sits in
        /// a finally block, so it fires even when deserialization throws.
        /// </summary>
        public event EventHandler<bool> ProcessingTelemetryState;

        public IServiceBus ServiceBus { get; private set; }

        public ITelemetryDatabaseShim DatabaseShim { get; private set; }

        /// <summary>
        /// Replaced by a TelemetrySettingsExternal in Initialize and refreshed in place by
        /// HandleMessageSettingsChanged. Observers receive the reference current when they were
        /// attached, so assigning a new object later does not reach them.
        /// </summary>
        public ITelemetrySettings Settings { get; set; }

        public bool IsStateBroadcastEnabled
        {
            get { lock (_syncObj) { return _isStateBroadcastEnabled; } }
            set { lock (_syncObj) _isStateBroadcastEnabled = value; }
        }

        /// <summary>
        /// Shortcut to the first node in Nodes
        /// Use it where you need immediate access to the localnode
        /// </summary>
        public ITelemetryNode LocalNode => Nodes.FirstOrDefault();

        /// <summary>
        /// Exposes the single timer that drives both local and remote observers.
        /// </summary>
        public IBackgroundTimer ObserverBackgroundTimer => _observerBackgroundTimer;

        public ThreadSafeObservableCollection<ITelemetryNode> Nodes { get; private set; }

        public ThreadSafeObservableCollection<ITeam> Teams { get; private set; }

        public ThreadSafeObservableCollection<ISector> Sectors { get; private set; }

        public ThreadSafeObservableCollection<Guid> RemovedTeamIds { get; private set; }

        public ThreadSafeObservableCollection<Guid> RemovedSectorIds { get; private set; }

        
        /// <summary>
        /// Both accessors forward to the base class; every mutation in this class goes through
        /// WriteLock, and GetTelemetryState reads under ReadLock.
        /// </summary>
        public IWriteLock WriteLock => SynchonizedNotifyPropertyChangedBase.WriteLock;

        public IReadLock ReadLock => SynchonizedNotifyPropertyChangedBase.ReadLock;

        /// <summary>
        /// Runs the same cleanup as the finalizer, with disposing set to true.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Empties the whole picture under one write lock and then builds a fresh local node, so
        /// the handler stays usable afterwards. Sectors go first, then teams, then nodes. Each item
        /// is removed from its collection before it is disposed.
        /// </summary>
        public void Clear()
        {
            using (WriteLock.Acquire())
            {
                // Walking backwards keeps RemoveAt(i) from shifting items not yet visited; with
                // three sectors the indices 2, 1 and 0 are removed in turn, whereas a forward walk
                // would skip every second item.
                for (int i = Sectors.Count - 1; i >= 0; i--)
                {
                    ISector sector = Sectors[i];
                    Sectors.RemoveAt(i);
                    sector.Dispose();
                }

                for (int i = Teams.Count - 1; i >= 0; i--)
                {
                    ITeam team = Teams[i];
                    Teams.RemoveAt(i);
                    team.Dispose();
                }

                for (int i = Nodes.Count - 1; i >= 0; i--)
                {
                    ITelemetryNode node = Nodes[i];
                    Nodes.RemoveAt(i);
                    node.Dispose();
                }

                // The removed-id lists are emptied too, so the next state sent carries no
                // removals.
                RemovedSectorIds.Clear();
                RemovedTeamIds.Clear();

                // Recreates the local node with the id from GetLocalNodeGuid and attaches fresh
                // observers; _localNode then points at the new object, and _lastKnownIncidentId
                // keeps its value.
                AttachObserver(CreateTelemetryNode(GetLocalNodeGuid()));
            }
        }

        /// <summary>
        /// Sends the full local state built by GetLocalTelemetryState with ServiceBus.Send, unless
        /// broadcasting is switched off.
        /// </summary>
        public void BroadcastLocalState()
        {
            if (!IsStateBroadcastEnabled)
            {
                return;
            }

            TelemetryState message = GetLocalTelemetryState();
            Logger.Trace("Broadcasting local state");
            ServiceBus.Send(message);
        }

        public void BroadcastStateRequest()
        {
            // Carries no nodes, teams or sectors, only request_state; a receiver's
            // HandleMessageState sees the flag and answers with its own local state.
            TelemetryState message = new TelemetryState { request_state = true };
            Logger.Trace("Broadcasting state request");
            ServiceBus.Send(message);
        }

        /// <summary>
        /// Degrees are scaled by 10,000,000 and truncated toward zero into ints. For example
        /// 8.12345678 becomes 81234567.8 and then 81234567, while -8.12345678 becomes -81234567;
        /// digits past the seventh decimal are lost. The int range ends near ±214.7 degrees, so
        /// longitudes within ±180 and latitudes within ±90 fit.
        /// </summary>
        public void SendLocation(double longitude, double latitude, int accuracy = 0)
        {
            SendCloudCommand(new CommandLocationChange
            {
                longitude = (int)Math.Truncate(longitude * 10000000), 
                latitude = (int)Math.Truncate(latitude * 10000000),
                accuracy = accuracy
            });
        }

        /// <summary>
        /// Sets only the address fields and leaves the coordinate fields at their defaults;
        /// description may be null.
        /// </summary>
        public void SendLocation(string street, string city, string postalCode, string country, string description = null)
        {
            SendCloudCommand(new CommandLocationChange
            {
                street = street,
                city = city,
                postal_code = postalCode,
                country = country,
                description = description
            });
        }

        /// <summary>
        /// Stamps the local node id, a name and the current local time on the command before
        /// sending it. Any exception, including one from a null LocalNode once Nodes is empty, is
        /// logged as fatal and swallowed, so the caller gets no sign of failure.
        /// </summary>
        public void SendCloudCommand(ICloudCommand cloudCommand)
        {
            try
            {
                cloudCommand.SetNodeId(LocalNode.Id);
                // A non-blank name set by the caller is kept; only null, empty or whitespace names
                // are replaced by the local node's name.
                cloudCommand.node_name = string.IsNullOrWhiteSpace(cloudCommand.node_name) ? LocalNode.Name : cloudCommand.node_name;
                cloudCommand.SetTimeStamp(DateTime.Now);

                ServiceBus.Send(cloudCommand);
            }
            catch (Exception ex)
            {
                Logger.FatalException( $"TelemetryHandler: Unable to send cloud command ({cloudCommand.GetType()}): {ex} - {ex.Message}", ex);
            }
        }

        /// <summary>
        /// The caller can pass another bus; null falls back to ServiceBus. When there is no local
        /// node or no bus, as after Dispose where both are null, nothing is sent. Send errors are
        /// logged and swallowed.
        /// </summary>
        public void BroadcastLogoff(IServiceBus serviceBus, bool blocking)
        {
            serviceBus = serviceBus ?? ServiceBus;

            if (_localNode != null && serviceBus != null)
            {
                try
                {
                    // Built from the _localNode field rather than from LocalNode, the first entry
                    // in Nodes.
                    TelemetryLogoff message = new TelemetryLogoff(_localNode.Id);

                    Logger.Trace("Broadcasting logoff [node id: {0}]", _localNode.Id);

                    // In case EnsureProcessing throws an exception, Send will be called anyway (artifically).
                    // See ServiceBusMessageTrace.EnsureProcessing for details.
                    if (blocking)
                    {
                        serviceBus.Message.EnsureProcessing().Send(message);
                    }
                    else
                    {
                        serviceBus.Send(message);
                    }
                }
                catch (Exception ex)
                {
                    Logger.FatalException($"Unable to send logoff: {ex} - {ex.Message}", ex);
                }
            }
        }

        /// <summary>
        /// Adds straight to the local node; no team cleanup is needed, because adding a station
        /// leaves every existing team member valid.
        /// </summary>
        public void AddLocalBaseStation(IBaseStation device)
        {
            Logger.Trace("Adding local base station: {0}", device.Id);
            _localNode.BaseStations.Add(device);
        }

        /// <summary>
        /// After removal, CleanupTeams drops team members whose ids no longer match a base station
        /// or an icm from this.Icms(), and removes teams left empty, recording their ids.
        /// </summary>
        public void RemoveLocalBaseStation(IBaseStation device)
        {
            Logger.Trace("Removing local base station: {0}", device.Id);
            _localNode.BaseStations.Remove(device);
            CleanupTeams();
        }

        /// <summary>
        /// CleanupNode runs first, while the node is still in Nodes. For a remote node it removes
        /// the node's stations before cleaning teams and sectors, so their devices drop out of
        /// teams; the node is then disposed and removed.
        /// </summary>
        public virtual void RemoveNode(ITelemetryNode node)
        {
            CleanupNode(node);
            node.Dispose();
            Nodes.Remove(node);
        }

        /// <summary>
        /// Removes without disposing and without adding the id to RemovedTeamIds, so later state
        /// messages do not list the team among the removed ids.
        /// </summary>
        public virtual void RemoveTeam(ITeam team)
        {
            Teams.Remove(team);
        }

        /// <summary>
        /// Chained registration of every handler. Initialize calls it last, so no handler runs
        /// before the local node, settings and observers exist.
        /// </summary>
        protected void SubscribeServiceBus()
        {
            ServiceBus.Subscribe<TelemetryState>(HandleMessageState)
                .Subscribe<TelemetryLogoff>(HandleMessageLogoff)
                .Subscribe<MessageNetworkingNodeNew>(HandleMessageNetworkingNodeNew)
                .Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost)
                .Subscribe<CommandBaseStationRemoveIcm>(HandleMessageCommandBaseStationRemoveIcm)
                .Subscribe<CommandIcmTransfer>(HandleMessageCommandIcmTransfer)
                .Subscribe<CommandLunarChange>(HandleMessageCommandLunarChange)
                .Subscribe<CommandIcmChange>(HandleMessageCommandIcmChange)
                .Subscribe<TelemetryBroadcastTelemetryState>(HandleTelemetryBroadcastTelemetryState)
                .Subscribe<MessageSettingsChanged>(HandleMessageSettingsChanged);
        }

        /// <summary>
        /// Called without arguments, so it drops every subscription on the bus.
        /// </summary>
        protected void UnSubscribeServiceBus()
        {
            ServiceBus.UnSubscribe();
        }

        /// <summary>
        /// Maps a networking id to a node; a null or blank id gives null, and without a node list
        /// Nodes.ToSyncEnumerable() is searched. An id ending in "_APN" is compared with the node
        /// guid rebuilt from its 16 bytes in reverse order, text plus suffix; any other id must
        /// equal Guid.ToString() exactly. Guid byte order is mixed-endian, so the reversed guid's
        /// text is not the original text reversed.
        /// </summary>
        public ITelemetryNode GetAffectedNode(string networkNodeId, IEnumerable<ITelemetryNode> nodes = null)
        {
            if (string.IsNullOrWhiteSpace(networkNodeId))
            {
                return null;
            }

            if (nodes == null)
            {
                nodes = Nodes.ToSyncEnumerable();
            }
            
            if (networkNodeId.EndsWith("_APN"))
            {
                return nodes.FirstOrDefault(node =>
                    networkNodeId == new Guid(node.Id.ToByteArray().Reverse().ToArray()).ToString() + "_APN");
            }

            return nodes.FirstOrDefault(node => networkNodeId == node.Id.ToString());
        }

        /// <summary>
        /// Uses the incident id DatabaseShim reports now.
        /// </summary>
        public TelemetryState GetTelemetryState(IEnumerable<ITelemetryNode> nodes)
        {
            return GetTelemetryState(nodes, DatabaseShim.GetCurrentIncidentId());
        }

        /// <summary>
        /// Builds a state from the given nodes only, together with all teams and sectors, under the
        /// read lock. Teams and sectors whose ids are in the removed lists are left out of the item
        /// lists, but their ids are sent in removed_ids. For example, with teams A and B and B
        /// removed, the message carries A and B's id.
        /// </summary>
        public virtual TelemetryState GetTelemetryState(IEnumerable<ITelemetryNode> nodes, Guid currentIncidentId)
        {
            TelemetryState protoBuf = new TelemetryState();

            using (ReadLock.Acquire())
            {
                protoBuf.incident_id_guid = currentIncidentId.ToByteArray();
                
                foreach (ITelemetryNode localNode in nodes)
                {
                    protoBuf.nodes.Add(localNode.ToProtoBuf());
                }

                protoBuf.teams = new TelemetryStateTeams();
                protoBuf.teams.teams.AddRange(Teams
                    .Where(team => !RemovedTeamIds.Contains(team.Id))
                    .Select(team => team.ToProtoBuf()));
                protoBuf.teams.removed_ids.AddRange(RemovedTeamIds.Select(id => id.ToByteArray()));

                protoBuf.sectors = new TelemetryStateSectors();
                protoBuf.sectors.sectors.AddRange(Sectors
                    .Where(sector => !RemovedSectorIds.Contains(sector.Id))
                    .Select(sector => sector.ToProtoBuf()));
                protoBuf.sectors.removed_ids.AddRange(RemovedSectorIds.Select(id => id.ToByteArray()));
            }

            return protoBuf;
        }

        /// <summary>
        /// Order: drop the local node reference, dispose the timer, dispose and clear sectors,
        /// teams and nodes, then dispose the bus. A second call finds empty collections and a null
        /// bus and only repeats the clears.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                Logger.Trace("Disposing {0}", GetType().Name);
            }
            _disposed = true;

            _localNode = null;

            TypeExtensions.SafeDispose(ref _observerBackgroundTimer);

            foreach (ISector sector in Sectors)
            {
                sector.Dispose();
            }
            Sectors.Clear();

            foreach (ITeam team in Teams)
            {
                team.Dispose();
            }
            Teams.Clear();

            foreach (ITelemetryNode node in Nodes)
            {
                node.Dispose();
            }
            Nodes.Clear();

            if (ServiceBus != null)
            {
                // Once this is null, BroadcastLogoff without an explicit bus does nothing.
                ServiceBus.Dispose();
                ServiceBus = null;
            }
        }

        /// <summary>
        /// Order matters. The timer must exist before any observer factory, and Settings must be
        /// set before the settings handler reads it. The bus must exist before the notify handler
        /// and the observers, and subscribing comes last.
        /// </summary>
        protected virtual void Initialize()
        {
            _observerBackgroundTimer = CreateBackgroundTimerForObserver();

            ServiceBus = _serviceBusFactory.CreateForTelemetry();
            Settings = new TelemetrySettingsExternal();
            
            // Called directly to load settings and set the Cylinder compliance mode before any
            // observer gets Settings; the handler reads neither argument, so nulls are fine.
            HandleMessageSettingsChanged(null, null);

            // Needs ServiceBus, which was created just above.
            _notifyHandler = CreateNotifyHandlerForObserver();

            AttachObserver(CreateTelemetryNode(GetLocalNodeGuid()));

            SubscribeServiceBus();
        }

        /// <summary>
        /// Virtual seam; the handler built here is shared by the local observers and by every
        /// ObserverFactoryObserver.
        /// </summary>
        protected virtual INotifyHandler CreateNotifyHandlerForObserver()
        {
            return new NotifyHandler(this, ServiceBus, Elronex.AlphaService.Messages.Serializer.Instance);
        }

        protected virtual IBackgroundTimer CreateBackgroundTimerForObserver()
        {
            // Virtual seam for the timer shared by all observers.
            return new BackgroundTimer(50, true);
        }

        /// <summary>
        /// Resolves ISettings through ServiceLocator on every call and reads values into the given
        /// object, so the same Settings instance is updated in place.
        /// </summary>
        protected virtual void LoadSettings(object settings)
        {
            ServiceLocator.Instance.Resolve<ISettings>().Read(settings);
        }

        /// <summary>
        /// Local and remote nodes get different observer factories; this one is used only in
        /// AttachObserver.
        /// </summary>
        protected virtual IObserverFactory GetLocalObserverFactory(IBackgroundTimer backgroundTimer)
        {
            return new ObserverFactoryLocal(backgroundTimer);
        }

        /// <summary>
        /// Used for each remote node that DeserializeNodesFromProtoBuf creates.
        /// </summary>
        protected virtual IObserverFactory GetRemoteObserverFactory(IBackgroundTimer backgroundTimer)
        {
            return new ObserverFactoryRemote(backgroundTimer);
        }

        /// <summary>
        /// The local node id comes from Computer.UniqueIdOfComputer, so Clear recreates the node
        /// under the same id.
        /// </summary>
        protected virtual Guid GetLocalNodeGuid()
        {
            return Computer.UniqueIdOfComputer();
        }

        /// <summary>
        /// Deserializes under the write lock in the order nodes, teams, sectors, raising
        /// ProcessingTelemetryState around the work. The returned flag tells whether unknown nodes
        /// were created. It clears reused ids from RemovedTeamIds during team deserialization, and
        /// it makes HandleMessageState reply so a newly seen node learns the local state.
        /// </summary>
        protected virtual bool ApplyTelemetryState(DateTime timestampOfMessageCreation, TelemetryState message, TelemetryNodeDataReceivedBy dataReceivedBy)
        {
            ProcessingTelemetryState?.Invoke(this, true);

            Logger.Debug($"Processing staretd");

            try
            {
                using (WriteLock.Acquire())
                {
                    bool createNewNodes = DeserializeNodesFromProtoBuf(timestampOfMessageCreation, message, dataReceivedBy);
                    DeserializeTeamsFromProtoBuf(createNewNodes, message.teams);
                    DeserializeSectorsFromProtoBuf(message.sectors);
                    return createNewNodes;
                }
            }
            finally
            {
                Logger.Debug($"Processing done");
                ProcessingTelemetryState?.Invoke(this, false);
            }
        }

        /// <summary>
        /// Called for each node in TelemtryState message
        /// Can be overwritten to return false e.g. if we do not process data from other nodes
        /// </summary>
        /// <param name="receivedNode"></param>
        /// <returns></returns>
        protected virtual bool CanProcessNode(TelemetryStateNode receivedNode)
        {
            return true;
        }

        /// <summary>
        /// Takes the concrete TelemetryNode so that Info can be assigned. The node is stored,
        /// watched through an ObserverFactoryObserver and added to Nodes before
        /// factory.Attach(this) runs. Each returned observer gets Settings, ServiceBus and, where
        /// supported, the notify handler before Initialize is called on it.
        /// </summary>
        private void AttachObserver(TelemetryNode localNode)
        {
            if (_localNodeInfo != null)
            {
                localNode.Info = _localNodeInfo;
            }

            IObserverFactory factory = GetLocalObserverFactory(_observerBackgroundTimer);

            _localNode = localNode;
            AttachObserverFactoryToNode(_localNode, factory);
            Nodes.Add(localNode);

            // Attach receives the handler rather than the node, so the observers it returns work
            // against the whole telemetry picture.
            factory.Attach(this).ForEach(observer =>
            {
                observer.Settings = Settings;
                observer.ServiceBus = ServiceBus;

                if (observer is IObserverWithNotifyHandler observerWithNotifyHandler)
                {
                    observerWithNotifyHandler.NotifyHandler = _notifyHandler;
                }

                observer.Initialize();
            });
        }
        
        /// <summary>
        /// Builds the state that is sent for this machine. The first call only records the incident
        /// id. When a later call sees a different id, CleanupNode clears the icms from the local
        /// base stations, keeping the stations, and cleans teams and sectors. So after a switch
        /// from incident A to B, the first B state carries no icms left over from A.
        /// </summary>
        public TelemetryState GetLocalTelemetryState()
        {
            Guid incidentId = DatabaseShim.GetCurrentIncidentId();

            if (_lastKnownIncidentId != null)
            {
                if (!_lastKnownIncidentId.Value.Equals(incidentId))
                {
                    CleanupNode(_localNode);
                }
            }

            _lastKnownIncidentId = incidentId;

            // Only the local node is serialized, but the teams and sectors of the whole picture
            // are included.
            TelemetryState protoBuf = GetTelemetryState(new[] { _localNode }, incidentId);

            // set relative runtime of service
            protoBuf.nodes.ForEach(node => node.started_at = _startedAt.ToProtoBuf());

            return protoBuf;
        }

        /// <summary>
        /// The ObserverFactoryObserver is added to the node's Observers and attached to the node,
        /// and also to its ViewState when one exists.
        /// </summary>
        private void AttachObserverFactoryToNode(ITelemetryNode node, IObserverFactory factory)
        {
            ObserverFactoryObserver observer = new ObserverFactoryObserver(this, _serviceBusFactory, Settings, factory, _notifyHandler);
            node.Observers.Add(observer);
            observer.Attach(node);

            if (node.ViewState != null)
            {
                observer.Attach(node.ViewState);
            }
        }

        /// <summary>
        /// Works on copies of the station and icm lists, so removing items does not change the
        /// collections being enumerated. Icms are removed and disposed on every station.
        /// Notifications and stations are removed only when the node is not LocalNode, so the local
        /// node keeps its base stations. Teams are cleaned before sectors, so sector cleanup sees
        /// teams that were just dropped.
        /// </summary>
        private void CleanupNode(ITelemetryNode node)
        {
            Logger.Trace($"Cleaning up node {node.Id}");

            using (WriteLock.Acquire())
            {
                var baseStations = node.BaseStations.ToList();

                baseStations.ForEach(b =>
                {
                    b.Icms.ToList().ForEach(i =>
                    {
                        Logger.Trace($"Removing icm: {i.Id} - {i}");
                        b.Icms.Remove(i);
                        i.Dispose();
                    });
                });

                if (node != LocalNode)
                {
                    baseStations.ForEach(b =>
                    {
                        b.Notifications.ToList().ForEach(n =>
                        {
                            Logger.Trace($"Removing notification: {n.Id} - {n}");
                            b.Notifications.Remove(n);
                        });
                    });

                    baseStations.ForEach(baseStation =>
                    {
                        Logger.Trace($"Removing baseStation: {baseStation.Id} - {baseStation}");
                        node.BaseStations.Remove(baseStation);
                     });
                }
                
                CleanupTeams();
                CleanupSectors();
            }
        }
        
        /// <summary>
        /// existingIcms and existingTeams are deferred queries, so each Contains call sees the
        /// collections as they are at that moment. Sector device and team ids with no match are
        /// removed. A sector left with neither devices nor teams is recorded in RemovedSectorIds,
        /// disposed and removed.
        /// </summary>
        private void CleanupSectors()
        {
            using (WriteLock.Acquire())
            {
                var existingIcms = this.Icms().Select(icm => icm.Id);
                var existingTeams = Teams.Select(team => team.Id);

                Sectors.ForEach(sector =>
                {
                    sector.Devices.Where(id => !existingIcms.Contains(id)).ToList().ForEach(id => sector.Devices.Remove(id));
                    sector.Teams.Where(id => !existingTeams.Contains(id)).ToList().ForEach(id => sector.Teams.Remove(id));
                });

                Sectors.Where(sector => !sector.Devices.Any() && !sector.Teams.Any()).ToList().ForEach(sector =>
                {
                    Logger.Trace("Removing empty sector: {0} - {1}", sector.Id, sector.Name);
                    RemovedSectorIds.Add(sector.Id);
                    sector.Dispose();
                    Sectors.Remove(sector);
                });
            }
        }

        /// <summary>
        /// Valid device ids are the icm ids from this.Icms() plus the ids of all base stations on
        /// all nodes. For example, a team holding station S1 and icm I1 keeps S1 when I1
        /// disappears. Once S1 is gone too, the team is empty, so its id goes to RemovedTeamIds and
        /// the team is disposed and removed.
        /// </summary>
        private void CleanupTeams()
        {
            using (WriteLock.Acquire())
            {
                var icmIds = this.Icms().Select(icm => icm.Id);
                var baseStationIds = Nodes.SelectMany(n => n.BaseStations).Select(baseStation => baseStation.Id);
                var existingDevices = icmIds.Concat(baseStationIds);

                Teams.ForEach(team =>
                {
                    team.Devices.Where(id => !existingDevices.Contains(id)).ToList().ForEach(id => team.Devices.Remove(id));
                });

                Teams.Where(team => !team.Devices.Any()).ToList().ForEach(team =>
                {
                    Logger.Trace("Removing empty team: {0} - {1}", team.Id, team.Name);
                    RemovedTeamIds.Add(team.Id);
                    team.Dispose();
                    Teams.Remove(team);
                });
            }
        }

        /// <summary>
        /// Virtual seam used for both the local node and nodes first seen in a state message.
        /// </summary>
        protected virtual TelemetryNode CreateTelemetryNode(Guid id)
        {
            return new TelemetryNode(id);
        }

        /// <summary>
        /// Only the local node's stations are searched. Each station holding the icm loses it,
        /// without the icm being disposed. When it is an IAlphaScout, a MessageIcmDelete with its
        /// Vcn is sent first, and CleanupTeams then runs for each station where the icm was found.
        /// </summary>
        private void HandleMessageCommandBaseStationRemoveIcm(IMessageArgs args, CommandBaseStationRemoveIcm message)
        {
            Logger.Trace(() => $"Received {message.GetType().Name} from [{args.Source}]");

            using (WriteLock.Acquire())
            {
                _localNode.BaseStations.ForEach(station =>
                {
                    var affectedIcm = station.Icms.FirstOrDefault(icm => icm.Id == message.IcmId);

                    if (affectedIcm == null)
                    {
                        return;
                    }

                    Logger.Info("to remove: icm {0} from basestation {1}", affectedIcm.Id, station.Id);

                    if (affectedIcm is IAlphaScout aScout)
                    {
                        Logger.Info("affectedIcm is IAlphaScout: Vcn={0}, send AlphaBaseIcmRemove message", aScout.Vcn);
                        ServiceBus.Send(new MessageIcmDelete() { Vcn = aScout.Vcn });
                    }
                    
                    station.Icms.Remove(affectedIcm);

                    CleanupTeams();
                });
            }
        }

        /// <summary>
        /// Applies only when the local node is the target and not the source, and only if it has a
        /// base station. Every transferred icm goes to the first one, and icms already on that
        /// station are skipped.
        /// </summary>
        private void HandleMessageCommandIcmTransfer(IMessageArgs args, CommandIcmTransfer message)
        {
            Logger.Trace(() => $"Received {message.GetType().Name} from [{args.Source}]");

            if (_localNode.Id == message.SourceNodeId)
            {
                Logger.Trace($"Message {message.GetType().Name} ignored -> local node is sender");
                return;
            }

            if (_localNode.Id != message.TargetNodeId)
            {
                Logger.Trace($"Message {message.GetType().Name} ignored -> local node ({_localNode.Id}) is not target ({message.TargetNodeId})");
                return;
            }

            using (WriteLock.Acquire())
            {
                if (!_localNode.BaseStations.Any())
                {
                    Logger.Trace($"Message {message.GetType().Name} ignored -> local node does not contain any base to add icms to");
                    return;
                }

                message.icms
                    .Where(remoteItem => _localNode.BaseStations[0].Icms.All(localItem => localItem.Id != remoteItem.Guid))
                    .ForEach(remoteItem =>
                    {
                        // first: maybe we have to move the ICM from another basestation
                        IBaseStation movedBaseStation = Nodes.SelectMany(node => node.BaseStations).FirstOrDefault(station => station.Icms.Any(icm => icm.Id == remoteItem.Guid));

                        // An icm found on any node's station is moved as the same object, so its
                        // existing state is kept.
                        if (movedBaseStation != null)
                        {
                            IIcm movedIcm = movedBaseStation.Icms.FirstOrDefault(icm => icm.Id == remoteItem.Guid);

                            if (movedIcm != null)
                            {
                                movedBaseStation.Icms.Remove(movedIcm);
                                _localNode.BaseStations[0].Icms.Add(movedIcm);
                                return;
                            }
                        }

                        // second: create the new ICM on our local node
                        if (remoteItem.alpha_scout != null)
                        {
                            AlphaScout icm = new AlphaScout();
                            icm.FromProtoBuf(remoteItem.alpha_scout);

                            _localNode.BaseStations[0].Icms.Add(icm);
                        }
                        else if (remoteItem.virtual_icm != null)
                        {
                            VirtualIcm icm = new VirtualIcm();
                            icm.FromProtoBuf(remoteItem.virtual_icm);

                            _localNode.BaseStations[0].Icms.Add(icm);
                        }
                        else
                        {
                            // error case
                            Logger.Fatal("{0}.{1}", GetType(), nameof(HandleMessageCommandIcmTransfer) + ": unknown icm type for deserialization detected");
                        }
                    });
            }
        }

        /// <summary>
        /// Calls without args are ignored. The reply is sent after the lock is released. It happens
        /// when the sender asked for state or when the message introduced nodes not known before.
        /// </summary>
        protected virtual void HandleMessageState(IMessageArgs args, TelemetryState message)
        {
            if (args == null)
            {
                return;
            }

            Logger.Trace(() => $"Received {message.GetType().Name} from [{args.Source}]");
            
            bool reply;

            using (WriteLock.Acquire())
            {
                // The local network takes precedence over the cloud connection, and neither gives
                // Unknown; the sender's UTC timestamp is converted to local time before it is
                // stored as LastStateSentAt.
                reply = ApplyTelemetryState(args.TimestampUtc.ToLocalTime(), message, args.IsFromLocalNetwork ? TelemetryNodeDataReceivedBy.Local : args.IsFromCloudConnection ? TelemetryNodeDataReceivedBy.Cloud : TelemetryNodeDataReceivedBy.Unknown);
            }

            if (message.request_state || reply)
            {
                ReplyWithLocalState();
            }
        }

        /// <summary>
        /// Uses ServiceBus.Reply rather than Send.
        /// </summary>
        protected virtual void ReplyWithLocalState()
        {
            ServiceBus.Reply(GetLocalTelemetryState());
        }

        /// <summary>
        /// Each listed id that matches a node disposes and removes that node, then runs
        /// CleanupTeams; unlike RemoveNode, CleanupNode is not called, so sectors are not cleaned
        /// here.
        /// </summary>
        private void HandleMessageLogoff(IMessageArgs args, TelemetryLogoff message)
        {
            Logger.Trace(() => $"Received {message.GetType().Name} from [{args.Source}]");

            using (WriteLock.Acquire())
            {
                message.NodeIds.ForEach(receivedNodeId =>
                {
                    ITelemetryNode existingNode = Nodes.FirstOrDefault(localNode => localNode.Id == receivedNodeId);

                    if (existingNode != null)
                    {
                        existingNode.Dispose();
                        Nodes.Remove(existingNode);

                        CleanupTeams();
                    }
                });
            }
        }

        /// <summary>
        /// Unknown ids and the local node are ignored; a lost remote node stays in Nodes and is
        /// only marked Lost.
        /// </summary>
        private void HandleMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
        {
            ITelemetryNode affectedNode = GetAffectedNode(message.Id);

            if (affectedNode == null || LocalNode == affectedNode)
            {
                return;
            }

            affectedNode.State = TelemetryNodeState.Lost;
        }

        /// <summary>
        /// Only flips an existing remote node back to Connected; nodes are created solely from
        /// TelemetryState messages.
        /// </summary>
        private void HandleMessageNetworkingNodeNew(IMessageArgs args, MessageNetworkingNodeNew message)
        {
            ITelemetryNode affectedNode = GetAffectedNode(message.Id);

            if (affectedNode == null || LocalNode == affectedNode)
            {
                return;
            }

            affectedNode.State = TelemetryNodeState.Connected;
        }

        /// <summary>
        /// Clears and reloads the same Settings object, then derives the cylinder compliance mode
        /// and logs it.
        /// </summary>
        private void HandleMessageSettingsChanged(IMessageArgs args, MessageSettingsChanged message)
        {
            // NFPA compliance maps Low to LowNfpa, Nfpa2024 to Nfpa2024, and High or any other
            // value to HighNfpa. Every other compliance setting is read as EN/UK, where HighUk
            // maps to HighEnUk and anything else to LowEnNonUk.
            Cylinder.ComplianceModes GetComplianceMode()
            {
                if (Settings.PressureThresholdCompliance.Equals(PressureThresholdComplianceMode.NFPA))
                {
                    switch (Settings.PressureThresholdNfpaAlarm)
                    {
                        case PressureThresholdNfpaAlarmMode.Low:
                            return Cylinder.ComplianceModes.LowNfpa;
                        case PressureThresholdNfpaAlarmMode.Nfpa2024:
                            return Cylinder.ComplianceModes.Nfpa2024;
                        case PressureThresholdNfpaAlarmMode.High:
                        default:
                            return Cylinder.ComplianceModes.HighNfpa;
                    }
                }

                switch (Settings.PressureThresholdEnUkAlarm)
                {
                    case PressureThresholdEnUkAlarmMode.HighUk:
                        return Cylinder.ComplianceModes.HighEnUk;
                    case PressureThresholdEnUkAlarmMode.LowNonUk:
                    default:
                        return Cylinder.ComplianceModes.LowEnNonUk;
                }
            }
            
            Settings.Invalidate();

            LoadSettings(Settings);
            
            // Must follow LoadSettings, or GetComplianceMode would read stale values.
            Cylinder.ComplianceMode = GetComplianceMode();

            string thresholdText = Settings.PressureThresholdCompliance.Equals(PressureThresholdComplianceMode.NFPA) ? $"Using pressure threshold compliance '{Settings.PressureThresholdCompliance}' with alarm threshold '{Settings.PressureThresholdNfpaAlarm}'" : $"Using pressure threshold compliance '{Settings.PressureThresholdCompliance}'";
            string complianceText = $"Is compliant to latest NFPA standard: {Cylinder.ComplianceMode}";

            Logger.Info(thresholdText + ". " + complianceText);
        }

        /// <summary>
        /// Goes through BroadcastLocalState, so the IsStateBroadcastEnabled flag still applies.
        /// </summary>
        private void HandleTelemetryBroadcastTelemetryState(IMessageArgs args, TelemetryBroadcastTelemetryState message)
        {
            BroadcastLocalState();
        }

        /// <summary>
        /// A null or empty guid switches matching to the serial number; otherwise only the id is
        /// compared. A lunar that matches nothing drops the message, and the events are applied in
        /// order.
        /// </summary>
        private void HandleMessageCommandLunarChange(IMessageArgs args, CommandLunarChange message)
        {
            Logger.Trace(() => $"Received {message.GetType().Name} from [{args.Source}]");

            var receivedLunarId = message.guid == null || message.guid.Length == 0 ? null : (Guid?)new Guid(message.guid);

            ILunar affectedLunar = this.Lunars().FirstOrDefault(lunar => receivedLunarId.HasValue ? lunar.Id.Equals(receivedLunarId) :  lunar.SerialNumber.Equals(message.serial));

            if (affectedLunar == null)
            {
                Logger.Trace(() => $"Dropped message CommandLunarChange: No matching device found [id: {receivedLunarId} / serial: {message.serial}]");
                return;
            }

            message.events.ForEach(@event => ApplyLunarChangeEvent(affectedLunar, @event));
        }

        /// <summary>
        /// Matches by id when a guid is present. Otherwise only IAlphaScout icms can match, on
        /// either SerialNumber or SerialNumberShort, so other icm types are found by guid alone.
        /// </summary>
        private void HandleMessageCommandIcmChange(IMessageArgs args, CommandIcmChange message)
        {
            Logger.Trace(() => $"Received {message.GetType().Name} from [{args.Source}]");

            var receivedIcmId = message.guid == null || message.guid.Length == 0 ? null : (Guid?)new Guid(message.guid);

            IIcm affectedIcm = this.Icms().FirstOrDefault(icm => receivedIcmId.HasValue ? icm.Id.Equals(receivedIcmId) : (icm is IAlphaScout aScout && (aScout.SerialNumber == message.serial || aScout.SerialNumberShort == message.serial)));

            if (affectedIcm == null)
            {
                Logger.Trace(() => $"Dropped message CommandIcmChange: No matching device found [id: {receivedIcmId} / serial: {message.serial}]");
                return;
            }

            message.events.ForEach(@event => ApplyIcmChangeEvent(affectedIcm, @event));
        }

        /// <summary>
        /// When the lookup fails but an id or a non-blank name was given, a new Team with those
        /// values is returned without being added to Teams here. With no id and a blank name the
        /// result is null.
        /// </summary>
        private ITeam FindTeamByIdOrName(Guid? id, string name)
        {
            ITeam newTeam = TelemetryExtensions.FindTeamByIdOrName(this, id, name);
            if (newTeam == null && (id != null || !string.IsNullOrWhiteSpace(name)))
            {
                newTeam = new Team();
                if (id != null)
                {
                    newTeam.Id = id.Value;
                }

                if (!string.IsNullOrWhiteSpace(name))
                {
                    newTeam.Name = name;
                }
            }

            return newTeam;
        }

        /// <summary>
        /// Only LUNAR_CHANGE_TEAM is handled. The move happens only when the lunar's current team
        /// is a different object, and a freshly built Team always is; it is stamped with the
        /// current time and ByDeserialization.
        /// </summary>
        private void ApplyLunarChangeEvent(ILunar targetLunar, CommandLunarChangeEvent @event)
        {
            switch (@event.@event)
            {
                case CommandLunarChangeEventType.LUNAR_CHANGE_TEAM:
                {
                    var team = FindTeamByIdOrName(@event.NewGuid, @event.new_value_string);
                    if (this.GetTeamOfLunar(targetLunar) != team)
                    {
                        this.MoveLunarToTeam(targetLunar, team, DateTime.Now, TelemetryDataSource.ByDeserialization);
                    }
                    return;
                }

                default:
                    Logger.Trace(() => $"Unknown CommandLunarChangeEvent event: {@event.@event} for ICM {targetLunar.Id}");
                    return;
            }
        }
        /// <summary>
        /// Same flow as ApplyLunarChangeEvent for icms; any other event type is only traced.
        /// </summary>
        private void ApplyIcmChangeEvent(IIcm targetIcm, CommandIcmChangeEvent @event)
        {
            switch (@event.@event)
            {
                case CommandIcmChangeEventType.ICM_CHANGE_TEAM:
                {
                    var team = FindTeamByIdOrName(@event.NewGuid, @event.new_value_string);
                    if (this.GetTeamOfIcm(targetIcm) != team)
                    {
                        this.MoveIcmToTeam(targetIcm, team, DateTime.Now, TelemetryDataSource.ByDeserialization);
                    }
                    return;
                }

                default:
                    Logger.Trace(() => $"Unknown CommandIcmChange event: {@event.@event} for ICM {targetIcm.Id}");
                    return;
            }
        }

        /// <summary>
        /// For each accepted node, an unknown id creates a remote node with the remote observer
        /// factory. The node is marked Connected and given the incident id, the sender's timestamp
        /// and the local receive time from Settings.Now before FromProtoBuf runs.
        /// </summary>
        private bool DeserializeNodesFromProtoBuf(DateTime timestampOfMessageCreation, TelemetryState protoBuf, TelemetryNodeDataReceivedBy dataReceivedBy)
        {
            if (protoBuf == null)
            {
                return false;
            }

            bool createdNewNodes = false;

            // existing icms include also icms from telemetry state node data - so we are fine in any case
            var receivedAt = Settings.Now;
            var existingIcms = Nodes.SelectMany(node => node.BaseStations).SelectMany(baseStation => baseStation.Icms);

            List<ITelemetryNode> affectedNodes = new List<ITelemetryNode>();

            protoBuf.nodes.ForEach(receivedNode =>
            {
                if (!CanProcessNode(receivedNode))
                {
                    Logger.Trace($"Skipping node [id:{receivedNode.Guid}/name:{receivedNode.name}] from processing");
                    return;
                }

                // The received guid bytes are turned into a Guid for each comparison and again
                // when a new node is created.
                ITelemetryNode node = Nodes.FirstOrDefault(localNode => localNode.Id == new Guid(receivedNode.guid));

                if (node == null)
                {
                    node = CreateTelemetryNode(new Guid(receivedNode.guid));
                    AttachObserverFactoryToNode(node, GetRemoteObserverFactory(_observerBackgroundTimer));
                    Nodes.Add(node);
                    createdNewNodes = true;
                }

                var affectedIcms = node.BaseStations.SelectMany(baseStation => baseStation.Icms);
                // Snapshot of teams that are already empty before this node is applied. Those
                // still empty afterwards are disposed and removed without being recorded in
                // RemovedTeamIds.
                var teamAffecetdByDisabledIcms = Teams.Where(team => !team.Devices.Any()).ToList();

                // needed for correct times offset shift
                node.State = TelemetryNodeState.Connected;
                node.IncidentId = protoBuf.incident_id_guid.ToNullableGuid();
                node.LastStateSentAt = timestampOfMessageCreation;
                node.LastStateReceivedAt = receivedAt;

                // Channels accumulate as flags, so a node heard locally and then over the cloud
                // carries both; Unknown replaces whatever was set.
                if (dataReceivedBy == TelemetryNodeDataReceivedBy.Unknown)
                {
                    node.DataReceivedBy = TelemetryNodeDataReceivedBy.Unknown;
                }
                else
                {
                    node.DataReceivedBy |= dataReceivedBy;
                }
                
                // existingIcms is evaluated again here for each node, so the list includes icms
                // added by nodes processed earlier in the same message.
                node.FromProtoBuf(receivedNode, existingIcms.ToList(), this.IsReplay);

                affectedNodes.Add(node);

                // disbanded devices
                teamAffecetdByDisabledIcms.Where(team => !team.Devices.Any()).ForEach(team =>
                {
                    team.Dispose();
                    Teams.Remove(team);
                });
            });

            return createdNewNodes;
        }

        /// <summary>
        /// Merges teams in three steps. Reused ids are first taken off the removed list when new
        /// nodes appeared, and the sender's removed ids are added. Local teams now listed as
        /// removed are removed and disposed when CanRemoveEmptyTeam allows. Finally each received
        /// team is ignored if removed, added through AddTeam if unknown, or passed to
        /// CheckVersionFromProtobuf.
        /// </summary>
        private void DeserializeTeamsFromProtoBuf(bool createNewNodes, TelemetryStateTeams protoBuf)
        {
            if (protoBuf == null)
            {
                return;
            }

            if (createNewNodes)
            {
                CleanupReceivedTeamIdsFromRemovedTeamsList(protoBuf.teams);
            }
            RemovedTeamIds.AddRange(protoBuf.RemovedTeamIds, true);

            Teams.Where(localItem => RemovedTeamIds.Contains(localItem.Id)).ToList().ForEach(removedItem =>
            {
                // A team that CanRemoveEmptyTeam keeps stays in Teams, although its id remains in
                // RemovedTeamIds and GetTelemetryState leaves it out.
                if (CanRemoveEmptyTeam(removedItem))
                {
                    Teams.Remove(removedItem);
                    removedItem.Dispose();
                }
            });

            protoBuf.teams.ForEach(remoteItem =>
            {
                // removed teams
                if (RemovedTeamIds.Contains(remoteItem.Guid))
                {
                    Logger.Warn($"#  DeserializeTeamsFromProtoBuf(): ignore {remoteItem.name} :: RemovedTeamIds {remoteItem.Guid}");
                    return;
                }

                // new team creation
                ITeam team = Teams.FirstOrDefault(localItem => localItem.Id == remoteItem.Guid);

                if (team == null)
                {
                    team = new Team();
                    team.FromProtoBuf(remoteItem);

                    AddTeam(team);
                    return;
                }

                CheckVersionFromProtobuf(team, remoteItem);
            });
        }

        private void CleanupReceivedTeamIdsFromRemovedTeamsList(IEnumerable<TelemetryStateTeam> teams)
        {
            // in case of sync to cloud we can delete teams on another node and re-use the guid
            // for different devices (on the cloud)
            // in such cases we receive the GUID again and need to remove it from the
            // RemovedTeamIds list 
            List<Guid> teamIdsFromProtoBuf = teams.Select(t => t.Guid).ToList();
            RemovedTeamIds.Where(id => teamIdsFromProtoBuf.Contains(id)).ToList().ForEach(id => {
                RemovedTeamIds.Remove(id);
            });
        }

        /// <summary>
        /// Virtual hook; here every team listed as removed may go.
        /// </summary>
        protected virtual bool CanRemoveEmptyTeam(ITeam teamToRemove)
        {
            return true;
        }

        /// <summary>
        /// Received data wins when its version is higher, or equal with a change date that is not
        /// older. For example, local 3 against received 2 is ignored, 3 against 3 with a later
        /// local date is ignored, and 3 against 3 with equal dates is applied.
        /// </summary>
        protected virtual void CheckVersionFromProtobuf(ITeam existingTeam, TelemetryStateTeam remoteItem)
        {
            if (existingTeam.Version > remoteItem.version)
            {
                Logger.Info("Team info ignored [team:{0}] -> received outdated version [local version: {1} / received version: {2}]", existingTeam.Name, existingTeam.Version, remoteItem.version);
            }
            else if (existingTeam.Version == remoteItem.version && existingTeam.VersionChangedAt > remoteItem.VersionChangedAt)
            {
                Logger.Info("Team info ignored [team:{0}] -> received older version change date [local date: {1} / received date: {2}]", existingTeam.Name, existingTeam.VersionChangedAt, remoteItem.VersionChangedAt);
            }
            else
            {
                existingTeam.FromProtoBuf(remoteItem);
            }
        }

        /// <summary>
        /// Virtual hook through which every newly received team enters Teams.
        /// </summary>
        protected virtual void AddTeam(ITeam newTeam)
        {
            Teams.Add(newTeam);
        }

        /// <summary>
        /// Same merge as for teams, without reused-id handling or a removal hook: listed sectors
        /// are always removed and disposed, and received sectors are added or version-checked.
        /// </summary>
        private void DeserializeSectorsFromProtoBuf(TelemetryStateSectors protoBuf)
        {
            if (protoBuf == null)
            {
                return;
            }

            RemovedSectorIds.AddRange(protoBuf.RemovedSectorIds, true);

            Sectors.Where(localItem => RemovedSectorIds.Contains(localItem.Id)).ToList().ForEach(removedItem =>
            {
                Sectors.Remove(removedItem);
                removedItem.Dispose();
            });

            protoBuf.sectors.ForEach(remoteItem =>
            {
                // removed sectors
                if (RemovedSectorIds.Contains(remoteItem.Guid))
                {
                    return;
                }

                // new sector creation
                ISector sector = Sectors.FirstOrDefault(localItem => localItem.Id == remoteItem.Guid);

                if (sector == null)
                {
                    sector = new Sector();
                    sector.FromProtoBuf(remoteItem);

                    Sectors.Add(sector);
                    return;
                }

                // Same rule as CheckVersionFromProtobuf: a higher local version, or an equal
                // version with a later local change date, keeps the local sector.
                if (sector.Version > remoteItem.version)
                {
                    Logger.Info("Sector info ignored [sector:{0}] -> received outdated version [local version: {1} / received version: {2}]", sector.Name, sector.Version, remoteItem.version);
                }
                else if (sector.Version == remoteItem.version && sector.VersionChangedAt > remoteItem.VersionChangedAt)
                {
                    Logger.Info("Sector info ignored [sector:{0}] -> received older version change date [local date: {1} / received date: {2}]", sector.Name, sector.VersionChangedAt, remoteItem.VersionChangedAt);
                }
                else
                {
                    sector.FromProtoBuf(remoteItem);
                }
            });
        }
    }
}

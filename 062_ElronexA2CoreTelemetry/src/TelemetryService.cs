/*
 * Wraps one telemetry client and exposes its nodes, base stations, ICMs, lunars, teams and sectors
 * as counts, snapshots and assignment operations, with reads under ReadLock and most changes under
 * WriteLock. Initialize wires everything in a fixed order: settings, an observer, the client built
 * around that observer, an incoming and an outgoing service bus cross-subscribed to each other, a
 * one-second poll timer and a local base station. The observer's property and collection
 * notifications are sorted by sender or owner type and re-raised as typed events, each handler
 * call guarded by TryExecute. Callers register interval actions with AddTimer; the poll timer
 * snapshots the due ones and runs them on the UI thread. Dispose broadcasts a logoff, removes
 * protobuf registrations and tears the parts down in order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Timers;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using NLog;
using BaseStation = Elronex.AlphaService.Telemetry.Devices.BaseStations.BaseStation;

namespace Elronex.A2.Core.Telemetry
{
    public class TelemetryService : SynchonizedNotifyPropertyChangedBase, ITelemetryService
    {
        /// <summary>
        /// Shared logger, used for the RemoveIcm warning and for handler exceptions caught in
        /// TryExecute.
        /// </summary>
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(TelemetryService));

        /// <summary>
        /// Client created once in Initialize; a non-null value is also the guard that makes a
        /// second Initialize call return at once.
        /// </summary>
        private ITelemetry _telemetry;
        /// <summary>
        /// Created in InitializeObserver and passed into the client; its events are unsubscribed in
        /// Dispose before it is disposed.
        /// </summary>
        private TelemetryClientObserver _observer;
        /// <summary>
        /// Incoming bus, built directly from the Telemetry/Incoming endpoint name and the queue
        /// name from GetMessageQueueName.
        /// </summary>
        private IServiceBus _serviceBus;
        /// <summary>
        /// Outgoing bus, built by the factory for the Telemetry/Outgoing endpoint; SetupServiceBus
        /// links it with _serviceBus.
        /// </summary>
        private IServiceBus _serviceBusTelemetry;
        /// <summary>
        /// Polls every 1000 ms and runs the due entries of _timerConsumers.
        /// </summary>
        private Timer _timer;
        private TelemetryTimerHandler _timerHandler;
        /// <summary>
        /// Registered interval actions; changed under WriteLock in AddTimer, RemoveTimer and
        /// Dispose, and read under ReadLock by the poll handler.
        /// </summary>
        private IList<TimerConsumer> _timerConsumers = new List<TimerConsumer>();
        private IServiceBusFactory _serviceBusFactory;
        private TelemetryMonitoringFilter _monitoringFilter;
        /// <summary>
        /// Protected so subclasses can read the settings; it is disposed last in Dispose.
        /// </summary>
        protected ITelemetryServiceSettings _settings;
        /// <summary>
        /// Set only when Initialize appends protobuf types, so Dispose removes them once and only
        /// when they were appended.
        /// </summary>
        private bool _protobufsAdded;

        /// <summary>
        /// Leaves every field unset; Initialize must run before the other members, since most of
        /// them dereference _telemetry.
        /// </summary>
        public TelemetryService()
        {
            
        }

        /// <summary>
        /// Routes through the Initialize overload that creates a default ServiceBusFactory for the
        /// TelemetryClient endpoint.
        /// </summary>
        public TelemetryService(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, ITelemetryNodeInfo telemetryNodeInfo)
        {
            Initialize(settings, telemetryDatabaseShim, telemetryNodeInfo);
        }

        /// <summary>
        /// Uses the given factory for the client, the outgoing bus, the observer and
        /// CreateServiceBus.
        /// </summary>
        public TelemetryService(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, IServiceBusFactory serviceBusFactory, ITelemetryNodeInfo telemetryNodeInfo)
        {
            Initialize(settings, telemetryDatabaseShim, serviceBusFactory, telemetryNodeInfo);
        }

        /// <summary>
        /// Dispose(bool) does not branch on its flag, so the finalizer runs the same teardown as an
        /// explicit Dispose, logoff broadcast included.
        /// </summary>
        ~TelemetryService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Supplies a ServiceBusFactory bound to the TelemetryClient endpoint name and delegates to
        /// the full overload.
        /// </summary>
        public void Initialize(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, ITelemetryNodeInfo telemetryNodeInfo)
        {
            Initialize(settings, telemetryDatabaseShim, new ServiceBusFactory(ServiceBusEndPointNames.TelemetryClient), telemetryNodeInfo);
        }

        /// <summary>
        /// Returns at once if a client already exists, so a later call with other settings changes
        /// nothing. The order matters: the factory must be stored before InitializeObserver reads
        /// it, the observer must exist before the client is built around it, both buses must exist
        /// before SetupServiceBus, and the local node must exist before AddLocalBaseStation and
        /// settings.Initialize use it.
        /// </summary>
        public virtual void Initialize(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, IServiceBusFactory serviceBusFactory, ITelemetryNodeInfo telemetryNodeInfo)
        {
            if (_telemetry != null)
            {
                return;
            }

            _settings = settings;
            // Read once here; it later decides both whether protobufs are registered and which
            // queue name GetMessageQueueName returns.
            IsPrivateIncident = _settings.IsPrivateIncident;

            // The timer handler and the monitoring filter both get this service; both are disposed
            // in Dispose.
            _timerHandler = new TelemetryTimerHandler(this);
            _monitoringFilter = new TelemetryMonitoringFilter(this);
            _serviceBusFactory = serviceBusFactory;

            // Must stay after _serviceBusFactory is assigned, because InitializeObserver passes
            // that field to the observer's constructor.
            InitializeObserver();

            // Private incidents skip protobuf registration. The flag is set before appending so
            // Dispose will try to remove the types even if the append throws partway.
            if (!IsPrivateIncident)
            {
                _protobufsAdded = true;
                // Registers the protobuf types of the assembly holding ITelemetryMessage with the
                // shared serializer; Dispose removes the same assembly.
                Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(ITelemetryMessage)));
            }

            // Goes through the virtual CreateTelemetryClient, so a subclass can supply its own
            // ITelemetry.
            _telemetry = CreateTelemetryClient(telemetryDatabaseShim, serviceBusFactory, _settings.Settings, _observer, telemetryNodeInfo);
            // Unlike the outgoing bus, the incoming bus is not built by the factory; its queue
            // name depends on IsPrivateIncident.
            _serviceBus = new ServiceBus.ServiceBus(ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.Telemetry, ServiceBusEndPointNames.Incoming), GetMessageQueueName());
            _serviceBusTelemetry = serviceBusFactory.Create(ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.Telemetry, ServiceBusEndPointNames.Outgoing));

            // Runs after both buses exist, because SetupServiceBus subscribes each bus to the
            // other.
            SetupServiceBus();

            // optimized tick handlers
            AddTimer(this, TimeSpan.FromMilliseconds(300), () => OnPropertyChanged(() => SystemTime));
            // Both 300 ms consumers are polled by the 1000 ms timer, so each is due on every poll
            // and runs about once a second: the first raises a SystemTime change, this one the
            // Tick event.
            AddTimer(this, TimeSpan.FromMilliseconds(300), () =>
            {
                        if (Tick != null)
                            Tick(this, null);
            });

            // other elapse handlers
            _timer = new Timer(1000d);
            // System.Timers.Timer raises Elapsed on a pool thread; the handler only picks the due
            // consumers there and hands their execution to the UI thread.
            _timer.Elapsed += delegate(object sender, ElapsedEventArgs args)
            {
                // Guards against an Elapsed call that arrives after Dispose has run.
                if (_timer != null) // just making sure we are not disposed
                {
                    IEnumerable<TimerConsumer> elapsedConsumer;
                    using (ReadLock.Acquire())
                    {
                        // ToList copies the due consumers while the read lock is held, so the list
                        // can be walked on the UI thread after the lock is released while AddTimer
                        // or RemoveTimer change the original.
                        elapsedConsumer = _timerConsumers.Where((consumer) => consumer.IsElapsed).ToList();
                    }

                    // Nothing is posted to the UI thread unless at least one consumer is due.
                    if (elapsedConsumer.Any())
                        _settings.ExecuteOnUiThread(() =>
                        {
                            // TimerConsumer.Tick checks IsElapsed again, so a consumer already run
                            // since the snapshot is skipped.
                            elapsedConsumer.ForEach(

                                (consumer) => consumer.Tick());
                        });
                }
            };
            // Polling starts only now, after both 300 ms consumers are registered.
            _timer.Enabled = true;

            // Guarantees the local node has at least one base station, which the ICM methods
            // expect when they index BaseStations[0].
            AddLocalBaseStation();

            // The settings get the local node id and the queue name last, once the client exists.
            _settings.Initialize(_telemetry.LocalNode.Id, GetMessageQueueName());
        }

        /// <summary>
        /// Virtual factory for the client; the default uses the computer's unique id, as a string,
        /// as the client's identity.
        /// </summary>
        protected virtual ITelemetry CreateTelemetryClient(ITelemetryDatabaseShim telemetryDatabaseShim, IServiceBusFactory serviceBusFactory, Elronex.Library.Settings.ISettings settings, TelemetryClientObserver observer, ITelemetryNodeInfo telemetryNodeInfo)
        {
            return new TelemetryClient(Computer.UniqueIdOfComputer().ToString(), serviceBusFactory, telemetryDatabaseShim, settings, observer, telemetryNodeInfo);
        }

        /// <summary>
        /// Guid.Empty serves as the id of no sector.
        /// </summary>
        public static Guid UnassignedSectorId => Guid.Empty;

        /// <summary>
        /// Forwards to the client without taking any lock.
        /// </summary>
        public bool IsStateBroadcastEnabled
        {
            get { return _telemetry.IsStateBroadcastEnabled; }
            set { _telemetry.IsStateBroadcastEnabled = value; }
        }


        /// <summary>
        /// Gives direct access to the client; calls made through it bypass this service's locks.
        /// </summary>
        public ITelemetry TelemetryHandler => _telemetry;

        public TelemetryGrouping GroupedBy { get; set; }
        /// <summary>
        /// Set only in Initialize, from the settings.
        /// </summary>
        public bool IsPrivateIncident { get; private set; }

        /// <summary>
        /// Created in Initialize with this service as argument; null before that.
        /// </summary>
        public TelemetryTimerHandler TimerHandler => _timerHandler;

        public ITelemetryNode LocalNode => _telemetry.LocalNode;
        /// <summary>
        /// Before Initialize, when there is no client, this returns DateTime.MinValue. It is the
        /// timestamp every Update call in this class uses.
        /// </summary>
        public virtual DateTime SystemTime => _telemetry?.Settings.Now ?? DateTime.MinValue;

        public IEnumerable<ITelemetryNode> Nodes
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    // The sequence is obtained while the read lock is held.
                    return _telemetry.Nodes.ToSyncEnumerable();
                }
            }
        }

        /// <summary>
        /// The count properties each take the read lock for a single read of the client's
        /// collections.
        /// </summary>
        public int NodeCount
        {
            get { using (ReadLock.Acquire()) return _telemetry.Nodes.Count; }
        }

        public int TeamCount
        {
            get { using (ReadLock.Acquire()) return _telemetry.Teams.Count; }
        }

        public int SectorCount
        {
            get { using (ReadLock.Acquire()) return _telemetry.Sectors.Count; }
        }

        /// <summary>
        /// Adds up the ICMs of every station on every node: two stations with 3 and 4 ICMs give 7.
        /// </summary>
        public int IcmCount
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _telemetry.Nodes.Sum(node => node.BaseStations.Sum(station => station.Icms.Count));
                }
            }
        }

        /// <summary>
        /// Goes through the Lunars property, which takes the read lock again inside this one.
        /// </summary>
        public int LunarCount
        {
            get { using (ReadLock.Acquire()) return Lunars.Count(); }
        }

        /// <summary>
        /// Counts stations across all nodes, including lunars added to the local node by
        /// AddOrUpdateTeam.
        /// </summary>
        public int BaseStationCount
        {
            get { using (ReadLock.Acquire()) return _telemetry.Nodes.Sum(node => node.BaseStations.Count); }
        }

        /// <summary>
        /// The ICM and lunar filter properties pass straight to the client under the read lock.
        /// </summary>
        public IEnumerable<IIcm> IcmsPending
        {
            get { using (ReadLock.Acquire()) return _telemetry.IcmsPending(); }
        }

        public IEnumerable<IIcm> IcmsWithoutTeam
        {
            get { using (ReadLock.Acquire()) return _telemetry.IcmsWithoutTeam(); }
        }

        public IEnumerable<IIcm> IcmsWithoutSector
        {
            get { using (ReadLock.Acquire()) return _telemetry.IcmsWithoutSector(); }
        }

        public IEnumerable<ILunar> LunarsWithoutTeam
        {
            get { using (ReadLock.Acquire()) return _telemetry.LunarsWithoutTeam(); }
        }

        /// <summary>
        /// Flattens every node's stations' ICMs into a new List, so callers get a copy that later
        /// changes do not affect.
        /// </summary>
        public IEnumerable<IIcm> Icms
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _telemetry.Nodes
                        .SelectMany(node => node.BaseStations.SelectMany(station => station.Icms)).ToList();
                }
            }
        }

        /// <summary>
        /// AddOrUpdateTeam and GetIcmsNotAttachedToLunar use this property to test lunar
        /// membership.
        /// </summary>
        public IEnumerable<ILunar> Lunars
        {
            get { using (ReadLock.Acquire()) return _telemetry.Lunars(); }
        }

        public ITelemetryMonitoringFilter MonitoringFilter => _monitoringFilter;

        /// <summary>
        /// Passes to the client's notification list under the read lock.
        /// </summary>
        public IEnumerable<INotification> Notifications
        {
            get { using (ReadLock.Acquire()) return _telemetry.Notifications(); }
        }

        /// <summary>
        /// ToList gives the caller a copy, so it can be enumerated while teams are added or
        /// removed.
        /// </summary>
        public IEnumerable<ITeam> Teams
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _telemetry.Teams.ToList();
                }
            }
        }

        /// <summary>
        /// Same copy behaviour as Teams; the AddOrUpdateTeam overloads search it for a device's old
        /// sector.
        /// </summary>
        public IEnumerable<ISector> Sectors
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _telemetry.Sectors.ToList();
                }
            }
        }

        /// <summary>
        /// Combines every node's stations, using ToSyncEnumerable on both levels.
        /// </summary>
        public IEnumerable<IBaseStation> BaseStations
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _telemetry.Nodes.ToSyncEnumerable().SelectMany(node => node.BaseStations.ToSyncEnumerable());
                }
            }
        }

        /// <summary>
        /// Adds the team if the client lacks it, then gives it each lunar. An unknown lunar is
        /// added to the local node's stations. A known lunar is detached from any other team and
        /// from any sector that lists it directly. The lunar's ICMs are then assigned through the
        /// ICM overload, which takes the write lock again. Teams left with no devices are removed
        /// at the end.
        /// </summary>
        public void AddOrUpdateTeam(ITeam team, IEnumerable<ILunar> lunars)
        {
            using (WriteLock.Acquire())
            {
                // One timestamp for the whole pass, so every team and sector touched here gets the
                // same Update time.
                DateTime currentTime = this.SystemTime;

                if (!_telemetry.Teams.Contains(team))
                    _telemetry.Teams.Add(team);

                if (lunars != null)
                {
                    List<ITeam> affectedTeams = new List<ITeam>();

                    lunars.ForEach(lunar =>
                    {
                        // Lunars are stored as base stations of the local node, so a lunar not yet
                        // known is placed there rather than on a remote node.
                        if (!Lunars.Contains(lunar))
                            LocalNode.BaseStations.Add(lunar);
                        else
                        {
                            ITeam oldTeamOfLunar = GetTeamOfLunar(lunar);
                            // When the lunar already belongs to this team, nothing is removed and
                            // the team is not marked affected.
                            if (oldTeamOfLunar != null && oldTeamOfLunar != team)
                            {
                                oldTeamOfLunar.Devices.Remove(lunar.Id);
                                oldTeamOfLunar.Update(currentTime);
                                // Removal waits until the loop ends, because the old team may lose
                                // more devices in later iterations. Team A holding L1 and L2, both
                                // moved to B, still has L2 after L1 and is removed only after L2
                                // empties it.
                                affectedTeams.Add(oldTeamOfLunar);
                            }

                            // Only a sector listing the lunar id directly loses it; the sector of
                            // the lunar's old team is not changed.
                            ISector oldSectorOfLunar =
                                Sectors.FirstOrDefault(sector => sector.Devices.Contains(lunar.Id));

                            if (oldSectorOfLunar != null)
                            {
                                oldSectorOfLunar.Devices.Remove(lunar.Id);
                                oldSectorOfLunar.Update(currentTime);
                            }
                        }


                        // The Contains check keeps the team's device ids free of duplicates when a
                        // lunar is assigned twice.
                        if (!team.Devices.Contains(lunar.Id))
                            team.Devices.Add(lunar.Id);

                        lunar.TeamId = team.Id;
                        // The lunar's ICMs follow it into the same team, and ICMs still in an old
                        // team or sector are detached there.
                        AddOrUpdateTeam(team, lunar.Icms);
                    });

                    // Only affected teams that now have no devices are removed; teams that still
                    // hold devices stay.
                    affectedTeams.Where(t => !t.Devices.Any()).ForEach(RemoveTeam);
                }
            }
        }

        /// <summary>
        /// Same pattern as the lunar overload, for ICMs. An ICM not yet known goes onto the local
        /// node's first station, which AddLocalBaseStation provides. Virtual so subclasses can
        /// change it.
        /// </summary>
        public virtual void AddOrUpdateTeam(ITeam team, IEnumerable<IIcm> icms)
        {
            using (WriteLock.Acquire())
            {
                DateTime currentTime = this.SystemTime;
                
                if (!_telemetry.Teams.Contains(team))
                    _telemetry.Teams.Add(team);

                if (icms != null)
                {
                    List<ITeam> affectedTeams = new List<ITeam>();

                    icms.ForEach(icm =>
                    {
                        // Indexing BaseStations[0] needs at least one local station; Initialize
                        // and ResetTelemetry add one when none exists.
                        if (!Icms.Contains(icm))
                            LocalNode.BaseStations[0].Icms.Add(icm);
                        else
                        {
                            // The old team loses the ICM only when it differs from the target
                            // team, so reassigning to the same team changes nothing there.
                            ITeam oldTeamOfIcm = GetTeamOfIcm(icm);
                            if (oldTeamOfIcm != null && oldTeamOfIcm != team)
                            {
                                oldTeamOfIcm.Devices.Remove(icm.Id);
                                oldTeamOfIcm.Update(currentTime);
                                affectedTeams.Add(oldTeamOfIcm);
                            }

                            // As with lunars, only a sector listing the ICM id directly loses it.
                            ISector oldSectorOfIcm =
                                Sectors.FirstOrDefault(sector => sector.Devices.Contains(icm.Id));

                            if (oldSectorOfIcm != null)
                            {
                                oldSectorOfIcm.Devices.Remove(icm.Id);
                                oldSectorOfIcm.Update(currentTime);
                            }
                        }


                        // The Contains check keeps a repeated ICM from adding a second copy of its
                        // id.
                        if (!team.Devices.Contains(icm.Id))
                            team.Devices.Add(icm.Id);

                        icm.TeamId = team.Id;
                    });

                    // Removal of emptied teams waits until every ICM has been processed.
                    affectedTeams.Where(t => !t.Devices.Any()).ForEach(RemoveTeam);
                }
            }
        }

        /// <summary>
        /// Adds each ICM that is not already on the local node's first station; membership is
        /// checked against that station only. A null sequence is not handled.
        /// </summary>
        public void AddTeamlessIcms(IEnumerable<IIcm> icms)
        {
            using (WriteLock.Acquire())
                icms.Where(i => !LocalNode.BaseStations[0].Icms.Contains(i)).ForEach(i => LocalNode.BaseStations[0].Icms.Add(i));
        }

        /// <summary>
        /// Passes to the client while holding the write lock.
        /// </summary>
        public ITeam GetTeamOfLunar(ILunar lunar)
        {
            using (WriteLock.Acquire())
                return _telemetry.GetTeamOfLunar(lunar);
        }

        public ITeam GetTeamOfIcm(IIcm icm)
        {
            using (WriteLock.Acquire())
                return _telemetry.GetTeamOfIcm(icm);
        }

        /// <summary>
        /// Dissolves a team. Its device ids are copied first, its sector is looked up while it is
        /// still registered, member ICMs and lunars lose their TeamId, and the team is cleared and
        /// removed from the client. If it sat in a sector, its former devices are added to that
        /// sector directly: team T in sector S with devices a and b leaves S listing a and b but
        /// not T.
        /// </summary>
        public void RemoveTeam(ITeam team)
        {
            using (WriteLock.Acquire())
            {
                // The copy must be taken before team.Devices.Clear, or the sector would receive no
                // ids.
                var deviceIds = team.Devices.ToSyncArray();
                var sectorOfTeam = GetSectorOfTeam(team);
                // Union merges the team's ICMs and lunars as one sequence of IDeviceWithTeam,
                // dropping duplicates.
                var devices =
                    from icm in GetIcmsOfTeam(team).OfType<IDeviceWithTeam>().Union
                        (from lunar in GetLunarsOfTeam(team).OfType<IDeviceWithTeam>() select lunar)
                    select icm;
                // ToList materialises the query before TeamId is changed on each device.
                devices.ToList().ForEach(device => device.TeamId = null);
                team.Devices.Clear();
                _telemetry.RemoveTeam(team);

                if (sectorOfTeam != null)
                {
                    // The Any check skips AddRange when the team had no devices.
                    if (deviceIds.Any())
                        sectorOfTeam.Devices.AddRange(deviceIds, true);
                    sectorOfTeam.RemoveTeam(team);
                    sectorOfTeam.Update(SystemTime);
                }
            }
        }

        /// <summary>
        /// The team, sector and ICM lookups below pass straight to the client under the read lock.
        /// </summary>
        public IEnumerable<ILunar> GetLunarsOfTeam(ITeam team)
        {
            using (ReadLock.Acquire())
                return _telemetry.GetLunarsOfTeam(team);
        }

        public IEnumerable<IIcm> GetIcmsOfTeam(ITeam team)
        {
            using (ReadLock.Acquire())
                return _telemetry.GetIcmsOfTeam(team);
        }

        public IEnumerable<IIcm> GetIcmsOfSector(ISector sector)
        {
            using (ReadLock.Acquire())
                return _telemetry.GetIcmsOfSector(sector);
        }

        public IEnumerable<ITeam> GetTeamsOfSector(ISector sector)
        {
            using (ReadLock.Acquire())
                return _telemetry.GetTeamsOfSector(sector);
        }

        /// <summary>
        /// Empties the sector's device and team lists before removing it from the client. The teams
        /// and ICMs themselves stay registered.
        /// </summary>
        public void RemoveSector(ISector sector)
        {
            using (WriteLock.Acquire())
            {
                sector.Devices.Clear();
                sector.Teams.Clear();
                _telemetry.Sectors.Remove(sector);
            }
        }

        /// <summary>
        /// Makes the sector's team list equal to teams and, when icms is given, its direct device
        /// list equal to icms. Teams and their ICMs are taken out of other sectors first. Each
        /// changed sector and team gets one Update at the end, and the target only if its
        /// membership changed. For sector S with teams {A, B} and input {B, C}, C is added, A
        /// removed, both are updated, and S is updated too.
        /// </summary>
        public void AddOrUpdateSector(ISector sector, IEnumerable<ITeam> teams, IEnumerable<IIcm> icms = null)
        {
            using (WriteLock.Acquire())
            {
                // Collected so that each old sector is updated once after all removals, not after
                // each one.
                List<ISector> affectedSectors = new List<ISector>();
                List<ITeam> affectedTeams = new List<ITeam>();
                // Set when any team or ICM is added to or removed from the target sector.
                bool updateSector = false;

                if (!_telemetry.Sectors.Contains(sector))
                    _telemetry.Sectors.Add(sector);

                if (teams != null)
                {
                    teams.ForEach(team =>
                    {
                        // A team can be listed by only one sector here, so moving it removes it
                        // from its previous one.
                        ISector oldSectorOfTeam = GetSectorOfTeam(team);
                        if (oldSectorOfTeam != null && oldSectorOfTeam != sector)
                        {
                            oldSectorOfTeam.Teams.Remove(team.Id);
                            if (!affectedSectors.Contains(oldSectorOfTeam))
                                affectedSectors.Add(oldSectorOfTeam);
                        }
                    });

                    var icmsOfTeams = new List<IIcm>();
                    // ICMs reached through the incoming teams are removed from other sectors'
                    // direct lists, so they are no longer listed there as well.
                    icmsOfTeams.AddRange(teams.SelectMany(GetIcmsOfTeam));
                    icmsOfTeams.ForEach(icm =>
                    {
                        ISector oldSectorOfIcm = GetSectorOfIcm(icm);
                        if (oldSectorOfIcm != null && oldSectorOfIcm != sector)
                        {
                            oldSectorOfIcm.Devices.Remove(icm.Id);
                            if (!affectedSectors.Contains(oldSectorOfIcm))
                                affectedSectors.Add(oldSectorOfIcm);
                        }
                    });

                    // teams is enumerated several times in this block, so a lazily built sequence
                    // is evaluated again on each pass.
                    var teamsToAdd = teams.Where(team => !sector.Teams.Contains(team.Id)).ToList();
                    // Teams the sector holds now but which are missing from the input are removed;
                    // an empty teams list therefore clears the sector's teams.
                    var teamsToRemove = GetTeamsOfSector(sector).Where(team => !teams.Contains(team)).ToList();

                    sector.Teams.AddRange(teamsToAdd.Select(team => team.Id), true);
                    sector.Teams.RemoveRange(teamsToRemove.Select(team => team.Id));

                    // Both added and removed teams get an Update, since their sector changed.
                    affectedTeams.AddRange(teamsToAdd.Concat(teamsToRemove));
                    updateSector |= teamsToAdd.Concat(teamsToRemove).Any();
                }
                // A null icms leaves the direct device list as it is; an empty list removes every
                // ICM that GetIcmsOfSector reports for the sector.
                if (icms != null)
                {
                    icms.ForEach(icm =>
                    {
                        // As in AddOrUpdateTeam, an unknown ICM is placed on the local node's
                        // first station.
                        if (!Icms.Contains(icm))
                            LocalNode.BaseStations[0].Icms.Add(icm);
                        else
                        {
                            ISector oldSectorOfIcm = GetSectorOfIcm(icm);
                            if (oldSectorOfIcm != null && oldSectorOfIcm != sector)
                            {
                                oldSectorOfIcm.Devices.Remove(icm.Id);
                                affectedSectors.Add(oldSectorOfIcm);
                            }
                        }
                    });

                    // Both lists are computed before the sector is changed, so adding and removing
                    // do not affect each other.
                    var icmsToAdd = icms.Where(icm => !GetIcmsOfSector(sector).Contains(icm)).ToList();
                    var icmsToRemove = GetIcmsOfSector(sector).Where(icm => !icms.Contains(icm)).ToList();
                    sector.Devices.AddRange(icmsToAdd.Select(icm => icm.Id), true);
                    sector.Devices.RemoveRange(icmsToRemove.Select(icm => icm.Id));

                    updateSector |= icmsToAdd.Concat(icmsToRemove).Any();
                }

                // update sectors
                affectedSectors.ForEach(affectedSector => affectedSector.Update(this.SystemTime));
                // Teams are affected only through the teams branch above.
                affectedTeams.ForEach(affectedTeam => affectedTeam.Update(this.SystemTime));
                // The target sector's Update is skipped when nothing was added or removed.
                if (updateSector)
                    sector.Update(this.SystemTime);
            }
        }

        /// <summary>
        /// Behaves like the three-argument overload called with teams set to null: the sector is
        /// registered if needed, and its direct ICM list is made equal to icms.
        /// </summary>
        public void AddOrUpdateSector(ISector sector, IEnumerable<IIcm> icms)
        {
            using (WriteLock.Acquire())
            {
                List<ISector> affectedSectors = new List<ISector>();
                List<ITeam> affectedTeams = new List<ITeam>();
                bool updateSector = false;

                if (!_telemetry.Sectors.Contains(sector))
                    _telemetry.Sectors.Add(sector);

                if (icms != null)
                {
                    icms.ForEach(icm =>
                    {
                        if (!Icms.Contains(icm))
                            LocalNode.BaseStations[0].Icms.Add(icm);
                        else
                        {
                            ISector oldSectorOfIcm = GetSectorOfIcm(icm);
                            if (oldSectorOfIcm != null && oldSectorOfIcm != sector)
                            {
                                oldSectorOfIcm.Devices.Remove(icm.Id);
                                affectedSectors.Add(oldSectorOfIcm);
                            }
                        }
                    });

                    // Example: sector lists {i1, i2}, input {i2, i3}; i3 is added, i1 is removed,
                    // and the sector is updated.
                    var icmsToAdd = icms.Where(icm => !GetIcmsOfSector(sector).Contains(icm)).ToList();
                    var icmsToRemove = GetIcmsOfSector(sector).Where(icm => !icms.Contains(icm)).ToList();
                    sector.Devices.AddRange(icmsToAdd.Select(icm => icm.Id), true);
                    sector.Devices.RemoveRange(icmsToRemove.Select(icm => icm.Id));

                    updateSector |= icmsToAdd.Concat(icmsToRemove).Any();
                }

                // update sectors
                affectedSectors.ForEach(affectedSector => affectedSector.Update(this.SystemTime));
                affectedTeams.ForEach(affectedTeam => affectedTeam.Update(this.SystemTime));
                if (updateSector)
                    sector.Update(this.SystemTime);
            }
        }

        /// <summary>
        /// These sector lookups pass straight to the client under the read lock.
        /// </summary>
        public ISector GetSectorOfIcm(IIcm icm)
        {
            using (ReadLock.Acquire())
                return _telemetry.GetSectorOfIcm(icm);
        }

        public ISector GetSectorOfLunar(ILunar lunar)
        {
            using (ReadLock.Acquire())
                return _telemetry.GetSectorOfLunar(lunar);
        }

        public ISector GetSectorOfTeam(ITeam team)
        {
            using (ReadLock.Acquire())
                return _telemetry.GetSectorOfTeam(team);
        }

        /// <summary>
        /// Checks every ICM known on any station.
        /// </summary>
        public IEnumerable<IIcm> GetIcmsNotAttachedToLunar()
        {
            return GetIcmsNotAttachedToLunar(Icms);
        }

        /// <summary>
        /// Returns the source ICMs that no lunar holds: with source {i1, i2, i3} and a lunar
        /// holding i2, the result is {i1, i3}. The result is a List built under the read lock.
        /// </summary>
        public IEnumerable<IIcm> GetIcmsNotAttachedToLunar(IEnumerable<IIcm> sourceIcms)
        {
            using (ReadLock.Acquire())
            {
                var acquiredIcms = Lunars.SelectMany(lunar => lunar.Icms).ToList();
                return sourceIcms.Where(icm => !acquiredIcms.Contains(icm)).ToList();
            }
        }

        /// <summary>
        /// Passes to the client without taking a lock.
        /// </summary>
        public DateTime RemoteTimeToLocalTime(IIcm icm, DateTime remoteTime)
        {
            return _telemetry.RemoteTimeToLocalTime(icm, remoteTime);
        }

        /// <summary>
        /// Only ICMs whose CanEvacuate is true are set to EvacuationStarted; the rest keep their
        /// state.
        /// </summary>
        public void EvacuateAll()
        {
            using (WriteLock.Acquire())
            {
                Icms.Where(x => x.CanEvacuate).ForEach(icm => icm.Evacuation = TelemetryStateIcmEvacuation.EvacuationStarted);
            }
        }

        /// <summary>
        /// Looks up the ICM's station, team and sector before changing anything, then removes it
        /// from the station and disposes it. The team loses its id and is updated, or removed when
        /// the ICM was its last device. The sector loses the id and is updated.
        /// </summary>
        public void RemoveIcm(IIcm icm)
        {
            using (WriteLock.Acquire())
            {
                var baseContainingIcm = _telemetry.Nodes.SelectMany(node => node.BaseStations).FirstOrDefault(baseStation => baseStation.Icms.Contains(icm));
                var teamOfThisIcm = GetTeamOfIcm(icm);
                var sectorOfThisIcm = GetSectorOfIcm(icm);

                Logger.Warn($"RemoveIcm: baseContainingIcm ? {baseContainingIcm != null}");

                if (baseContainingIcm != null)
                    baseContainingIcm.Icms.Remove(icm);

                icm.Dispose();

                if (teamOfThisIcm != null)
                {
                    var team = teamOfThisIcm;
                    team.Devices.Remove(icm.Id);
                    // A team whose only device was this ICM is dissolved through RemoveTeam rather
                    // than kept empty.
                    if (team.Devices.Any())
                        team.Update(this.SystemTime);
                    else
                        RemoveTeam(team);
                }

                // The sector is changed only if it lists the ICM id directly.
                if (sectorOfThisIcm != null && sectorOfThisIcm.Devices.Contains(icm.Id))
                {
                    var sector = sectorOfThisIcm;
                    sector.Devices.Remove(icm.Id);
                    sector.Update(this.SystemTime);
                }
            }
        }

        /// <summary>
        /// The move and its timestamp are handled by the client, with the GUI named as source.
        /// </summary>
        public void MoveLunarToTeam(ILunar lunar, ITeam targetTeam)
        {
            using (WriteLock.Acquire())
                _telemetry.MoveLunarToTeam(lunar, targetTeam, this.SystemTime, TelemetryDataSource.Gui);
        }

        public void MoveIcmToTeam(IIcm icm, ITeam targetTeam)
        {
            using (WriteLock.Acquire())
                _telemetry.MoveIcmToTeam(icm, targetTeam, this.SystemTime, TelemetryDataSource.Gui);
        }

        /// <summary>
        /// Removes the ICM from every sector that lists it, updating each, then adds it to the
        /// target. A null target only detaches it, and a target already listing it is left
        /// unchanged.
        /// </summary>
        public void MoveIcmToSector(IIcm icm, ISector targetSector)
        {
            using (WriteLock.Acquire())
            {
                _telemetry.GetSectorsOfIcm(icm).ForEach(sector =>
                {
                    sector.Devices.Remove(icm.Id);
                    sector.Update(this.SystemTime);
                });

                if (targetSector != null && !targetSector.Devices.Contains(icm.Id))
                {
                    targetSector.Devices.Add(icm.Id);
                    targetSector.Update(this.SystemTime);
                }
            }
        }

        /// <summary>
        /// Takes the team out of its old sector and adds it to the target. A null target only
        /// detaches it. If the target is the old sector, the id is removed and added again, and
        /// that sector is updated twice.
        /// </summary>
        public void MoveTeamToSector(ITeam team, ISector targetSector)
        {
            using (WriteLock.Acquire())
            {
                var oldSectorOfTeam = _telemetry.GetSectorOfTeam(team);

                if (oldSectorOfTeam != null)
                {
                    oldSectorOfTeam.Teams.Remove(team.Id);
                    oldSectorOfTeam.Update(this.SystemTime);
                }

                if (targetSector != null && !targetSector.Teams.Contains(team.Id))
                {
                    targetSector.Teams.Add(team.Id);
                    targetSector.Update(this.SystemTime);
                }
            }
        }

        /// <summary>
        /// Uses the factory stored in Initialize.
        /// </summary>
        public IServiceBus CreateServiceBus(string name)
        {
            return _serviceBusFactory.Create(name);
        }

        /// <summary>
        /// Takes the client's own write lock, not this service's. After clearing, the local base
        /// station is added again, so BaseStations[0] is valid for the ICM methods. A replay
        /// service also sets its filter back to GUI.
        /// </summary>
        public void ResetTelemetry()
        {
            using (_telemetry.WriteLock.Acquire())
            {
                _telemetry.Clear();
                AddLocalBaseStation();
            }

            if (this is TelemetryServiceReplay)
                MonitoringFilter.FilterType = ViewStateType.Gui;
        }

        public bool IsLocalBaseStation(IBaseStation baseStation)
        {
            // A null station is never local.
            return baseStation != null && IsLocalBaseStation(baseStation.Id);
        }

        /// <summary>
        /// Treats as local the stations of LocalNode and of any node whose id equals this
        /// computer's unique id.
        /// </summary>
        public bool IsLocalBaseStation(Guid id)
        {
            var nodes = new List<ITelemetryNode>();
            if (LocalNode != null)
                nodes.Add(LocalNode);
            var clientNode = Nodes.FirstOrDefault(node => node.Id == Computer.UniqueIdOfComputer());
            if (clientNode != null)
                nodes.Add(clientNode);
            return nodes.SelectMany(node => node.BaseStations).Any(station => station.Id == id);
        }

        public void RemoveNode(ITelemetryNode node)
        {
            using (WriteLock.Acquire())
                _telemetry.RemoveNode(node);
        }

        /// <summary>
        /// Adds a station only if the local node has none. Its id is the computer's unique id, the
        /// same id IsLocalBaseStation(Guid) looks for.
        /// </summary>
        public void AddLocalBaseStation()
        {
            var localStationName = _settings.LocalBaseStationName;

            using (WriteLock.Acquire())
                if (!LocalNode.BaseStations.Any())
                    _telemetry.AddLocalBaseStation(new VirtualBaseStation
                    {
                        Id = Computer.UniqueIdOfComputer(),
                        MachineName = _settings.AlphaPersonalNetworkService.LocalMachineName,
                        Name = localStationName
                    });
        }

        /// <summary>
        /// Retrieve real client nodes, filtering out base stations (base's don't run a local node)
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ITelemetryNode> GetClientNodes()
        {
            // Keeps the peer monitor's active node keys that end with the network id suffix.
            var knownNetworkNodeIds =
                _settings.AlphaPersonalNetworkService.PeerNodeMonitor.ActiveNodes.Keys.Where(
                    key => key.EndsWith(_settings.AlphaPersonalNetworkService.IdSuffix)).ToList();

            // The local node is left out here and appended at the end of the result.
            var nonLocalNodeIds = Nodes.Except(new[] {_telemetry.LocalNode}).Select(node => node.Id).ToList();
            var clientNodeIds = nonLocalNodeIds.Where(id =>
            {
                // A node's key is its Guid with the 16 bytes of ToByteArray in reverse order,
                // formatted as a string and followed by the suffix. A node is a client only if
                // that key appears among the active peers.
                var integrationNodeId = new Guid(id.ToByteArray().Reverse().ToArray()).ToString()
                                        + _settings.AlphaPersonalNetworkService.IdSuffix;
                return knownNetworkNodeIds.Contains(integrationNodeId);
            });

            // Returns the matching non-local nodes followed by LocalNode, so the local node is
            // always present.
            return Nodes.Where(node => clientNodeIds.Contains(node.Id)).Concat(new[] {LocalNode});
        }

        /// <summary>
        /// New consumers have never ticked, so they are due on the first poll. The returned id
        /// serves RemoveTimer(Guid), and owner serves RemoveTimer(object).
        /// </summary>
        public Guid AddTimer(object owner, TimeSpan interval, Action action)
        {
            using (WriteLock.Acquire())
            {
                TimerConsumer newItem = new TimerConsumer(interval, action) { Owner = owner };
                _timerConsumers.Add(newItem);
                return newItem.Id;
            }
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift entries that have not been checked yet;
        /// every entry with that id is removed.
        /// </summary>
        public void RemoveTimer(Guid timerId)
        {
            using (WriteLock.Acquire())
                for(var i = _timerConsumers.Count - 1; i >= 0; i--)
                    if (_timerConsumers[i].Id == timerId)
                        _timerConsumers.RemoveAt(i);
        }

        /// <summary>
        /// Owners are compared by reference; the two consumers Initialize registers have this
        /// service as owner.
        /// </summary>
        public void RemoveTimer(object owner)
        {
            using (WriteLock.Acquire())
                for (var i = _timerConsumers.Count - 1; i >= 0; i--)
                    if (_timerConsumers[i].Owner == owner)
                        _timerConsumers.RemoveAt(i);
        }

        /// <summary>
        /// The broadcast and location methods pass to the client without locking; they are virtual
        /// so subclasses can change them.
        /// </summary>
        public virtual void BroadcastLocalState()
        {
            _telemetry.BroadcastLocalState();
        }

        public virtual void BroadcastStateRequest()
        {
            _telemetry.BroadcastStateRequest();
        }

        public virtual void SendLocation(double longitude, double latitude, int accuracy = 0)
        {
            _telemetry.SendLocation(longitude, latitude, accuracy);
        }

        public virtual void SendLocation(string street, string city, string postalCode, string country, string description = null)
        {
            _telemetry.SendLocation(street, city, postalCode, country, description);
        }

        /// <summary>
        /// Disposes everything through Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Read through the base type's name, so it is a static member of
        /// SynchonizedNotifyPropertyChangedBase, and every object of that base type shares this
        /// lock.
        /// </summary>
        public new WriteLock WriteLock => SynchonizedNotifyPropertyChangedBase.WriteLock;

        /// <summary>
        /// Same static source as WriteLock, under the Helper namespace's ReadLock type.
        /// </summary>
        public new Elronex.AlphaService.Telemetry.Helper.ReadLock ReadLock => SynchonizedNotifyPropertyChangedBase.ReadLock;

        #region Events

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnNodeChanged(ITelemetryNode sender, PropertyChangedEventArgs args)
        {
            // Each On method raises its event through TryExecute, so an exception thrown by a
            // subscriber is logged and does not reach the observer.
            if (NodeChanged != null)
                TryExecute(() => NodeChanged(sender, args));
        }

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnTeamChanged(ITeam sender, PropertyChangedEventArgs args)
        {
            if (TeamChanged != null)
                TryExecute(() => TeamChanged(sender, args));
        }

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnIcmChanged(IIcm sender, PropertyChangedEventArgs args)
        {
            if (IcmChanged != null)
                TryExecute(() => IcmChanged(sender, args));
        }

        /// <summary>
        /// Raised for property changes of any sender the dispatcher treats as a base station.
        /// </summary>
        protected virtual void OnBaseStationChanged(IBaseStation sender, PropertyChangedEventArgs args)
        {
            if (BaseStationChanged != null)
                TryExecute(() => BaseStationChanged(sender, args));
        }

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnSectorChanged(ISector sender, PropertyChangedEventArgs args)
        {
            if (SectorChanged != null)
                TryExecute(() => SectorChanged(sender, args));
        }

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
        {
            if (PeripheralChanged != null)
                TryExecute(() => PeripheralChanged(sender, args));
        }

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnNotificationChanged(INotification sender, PropertyChangedEventArgs args)
        {
            if (NotificationChanged != null)
                TryExecute(() => NotificationChanged(sender, args));
        }

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnNodesChanged(ITelemetry sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (NodesChanged != null)
                TryExecute(() => NodesChanged(sender, args));
            // A change to the node list also alters NodeCount, so that property change is raised
            // too.
            OnPropertyChanged(() => NodeCount);
        }

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnTeamsChanged(ITelemetry sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (TeamsChanged != null)
                TryExecute(() => TeamsChanged(sender, args));
            // TeamCount is refreshed the same way after the team list changes.
            OnPropertyChanged(() => TeamCount);
        }

        /// <summary>
        /// SectorCount gets no property change here, unlike NodeCount and TeamCount.
        /// </summary>
        protected virtual void OnSectorsChanged(ITelemetry sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (SectorsChanged != null)
                TryExecute(() => SectorsChanged(sender, args));
        }

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnNodeBaseStationsChanged(ITelemetryNode sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (NodeBaseStationsChanged != null)
                TryExecute(() => NodeBaseStationsChanged(sender, args));
            // A station change can also change the ICM total, so both counts are refreshed.
            OnPropertyChanged(() => BaseStationCount);
            OnPropertyChanged(() => IcmCount);
        }

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnBaseStationIcmsChanged(IBaseStation sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (BaseStationIcmsChanged != null)
                TryExecute(() => BaseStationIcmsChanged(sender, args));
            // Only IcmCount depends on a station's ICM list.
            OnPropertyChanged(() => IcmCount);
        }

        /// <summary>
        /// The remaining On methods forward their collection or property change to one event each,
        /// with no count refresh.
        /// </summary>
        protected virtual void OnMonitoredItemsChanged(IViewState sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (MonitoredItemsChanged != null)
                TryExecute(() => MonitoredItemsChanged(sender, args));
        }

        protected virtual void OnLunarAlarmStatusSearchersChanged(ILunarAlarmStatus sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (LunarAlarmStatusSearchersChanged != null)
                TryExecute(() => LunarAlarmStatusSearchersChanged(sender, args));
        }

        /// <summary>
        /// Implemented redundantly to allow forwarding events in subclasses
        /// </summary>
        protected virtual void OnNotificationsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (NotificationsChanged != null)
                TryExecute(() => NotificationsChanged(sender, args));
        }

        protected virtual void OnIcmPeripheralsChanged(IIcm sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (IcmPeripheralsChanged != null)
                TryExecute(() => IcmPeripheralsChanged(sender, args));
        }

        protected virtual void OnTeamIcmsChanged(ITeam sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (TeamIcmsChanged != null)
                TryExecute(() => TeamIcmsChanged(sender, args));
        }

        protected virtual void OnSectorIcmsChanged(ISector sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (SectorIcmsChanged != null)
                TryExecute(() => SectorIcmsChanged(sender, args));
        }

        protected virtual void OnSectorTeamsChanged(ISector sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (SectorTeamsChanged != null)
                TryExecute(() => SectorTeamsChanged(sender, args));
        }

        protected virtual void OnAltairSensorChanged(IAltairSensor sender, PropertyChangedEventArgs args)
        {
            if (AltairSensorChanged != null)
                TryExecute(() => AltairSensorChanged(sender, args));
        }

        protected virtual void OnViewStateChanged(IViewState sender, PropertyChangedEventArgs args)
        {
            if (ViewStateChanged != null)
                TryExecute(() => ViewStateChanged(sender, args));
        }

        protected virtual void OnLunarAlarmStatusChanged(ILunarAlarmStatus sender, PropertyChangedEventArgs args)
        {
            if (LunarAlarmStatusChanged != null)
                TryExecute(() => LunarAlarmStatusChanged(sender, args));
        }

        protected virtual void OnLunarSearchStatusChanged(ILunarSearchStatus sender, PropertyChangedEventArgs args)
        {
            if (LunarSearchStatusChanged != null)
                TryExecute(() => LunarSearchStatusChanged(sender, args));
        }

        protected virtual void OnLocationChanged(ILocation sender, PropertyChangedEventArgs args)
        {
            if (LocationChanged != null)
                TryExecute(() => LocationChanged(sender, args));
        }

        /// <summary>
        /// Raised by the 300 ms consumer from Initialize, with null event args.
        /// </summary>
        public event EventHandler Tick;
        public event TelemetryEventHandler<ITelemetryNode, PropertyChangedEventArgs> NodeChanged;
        public event TelemetryEventHandler<ITeam, PropertyChangedEventArgs> TeamChanged;
        public event TelemetryEventHandler<IIcm, PropertyChangedEventArgs> IcmChanged;
        public event TelemetryEventHandler<IBaseStation, PropertyChangedEventArgs> BaseStationChanged;
        public event TelemetryEventHandler<ISector, PropertyChangedEventArgs> SectorChanged;
        public event TelemetryEventHandler<IPeripheral, PropertyChangedEventArgs> PeripheralChanged;
        public event TelemetryEventHandler<INotification, PropertyChangedEventArgs> NotificationChanged;
        public event TelemetryEventHandler<IAltairSensor, PropertyChangedEventArgs> AltairSensorChanged;
        public event TelemetryEventHandler<IViewState, PropertyChangedEventArgs> ViewStateChanged;
        public event TelemetryEventHandler<ILunarAlarmStatus, PropertyChangedEventArgs> LunarAlarmStatusChanged;
        public event TelemetryEventHandler<ILunarSearchStatus, PropertyChangedEventArgs> LunarSearchStatusChanged;
        public event TelemetryEventHandler<ILocation, PropertyChangedEventArgs> LocationChanged;

        public event TelemetryEventHandler<ITelemetry, System.Collections.Specialized.NotifyCollectionChangedEventArgs> NodesChanged;
        public event TelemetryEventHandler<ITelemetry, System.Collections.Specialized.NotifyCollectionChangedEventArgs> TeamsChanged;
        public event TelemetryEventHandler<ITelemetry, System.Collections.Specialized.NotifyCollectionChangedEventArgs> SectorsChanged;
        public event TelemetryEventHandler<ISector, System.Collections.Specialized.NotifyCollectionChangedEventArgs> SectorIcmsChanged;
        public event TelemetryEventHandler<ISector, System.Collections.Specialized.NotifyCollectionChangedEventArgs> SectorTeamsChanged;
        public event TelemetryEventHandler<ITelemetryNode, System.Collections.Specialized.NotifyCollectionChangedEventArgs> NodeBaseStationsChanged;
        public event TelemetryEventHandler<IBaseStation, System.Collections.Specialized.NotifyCollectionChangedEventArgs> BaseStationIcmsChanged;
        public event TelemetryEventHandler<IViewState, System.Collections.Specialized.NotifyCollectionChangedEventArgs> MonitoredItemsChanged;
        public event TelemetryEventHandler<ILunarAlarmStatus, System.Collections.Specialized.NotifyCollectionChangedEventArgs> LunarAlarmStatusSearchersChanged;
        public event TelemetryEventHandler<ITeam, System.Collections.Specialized.NotifyCollectionChangedEventArgs> TeamIcmsChanged;
        public event TelemetryEventHandler<object, System.Collections.Specialized.NotifyCollectionChangedEventArgs> NotificationsChanged;
        public event TelemetryEventHandler<IIcm, System.Collections.Specialized.NotifyCollectionChangedEventArgs> IcmPeripheralsChanged;
        
        #endregion 


        #region Private Methods

        /// <summary>
        /// Reads _serviceBusFactory, so it must run after Initialize has stored the factory.
        /// </summary>
        private void InitializeObserver()
        {
            _observer = new TelemetryClientObserver(_serviceBusFactory);
            _observer.CollectionChanged += ObserverOnCollectionChanged;
            _observer.PropertyChanged += ObserverOnPropertyChanged;
        }

        /// <summary>
        /// This method is invoked by observer 
        /// </summary>
        protected virtual void ObserverOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Senders are tested in a fixed order and the first matching interface wins, so an
            // object implementing several of them reaches only the earliest handler. A sender
            // matching none is ignored.
            if (sender == null)
                return;

            var icm = sender as IIcm;
            if (icm != null)
            {
                OnIcmChanged(icm, args);
                return;
            }
            var node = sender as ITelemetryNode;
            if (node != null)
            {
                OnNodeChanged(node, args);
                return;
            }
            var team = sender as ITeam;
            if (team != null)
            {
                OnTeamChanged(team, args);
                return;
            }
            var sector = sender as ISector;
            if (sector != null)
            {
                OnSectorChanged(sector, args);
                return;
            }
            var baseStation = sender as IBaseStation;
            if (baseStation != null)
            {
                OnBaseStationChanged(baseStation, args);
                return;
            }
            var peripheral = sender as IPeripheral;
            if (peripheral != null)
            {
                OnPeripheralChanged(peripheral, args);
                return;
            }
            var notification = sender as INotification;
            if (notification != null)
            {
                OnNotificationChanged(notification, args);
                return;
            }
            var altairSensor = sender as IAltairSensor;
            if (altairSensor != null)
            {
                OnAltairSensorChanged(altairSensor, args);
                return;
            }
            var viewState = sender as IViewState;
            if (viewState != null)
            {
                OnViewStateChanged(viewState, args);
                return;
            }
            var lunarAlarmStatus = sender as ILunarAlarmStatus;
            if (lunarAlarmStatus != null)
            {
                OnLunarAlarmStatusChanged(lunarAlarmStatus, args);
                return;
            }
            var lunarSearchStatus = sender as ILunarSearchStatus;
            if (lunarSearchStatus != null)
            {
                OnLunarSearchStatusChanged(lunarSearchStatus, args);
                return;
            }
            var location = sender as ILocation;
            if (location != null)
            {
                OnLocationChanged(location, args);
                return;
            }
        }

        /// <summary>
        /// This method is invoked by observer 
        /// </summary>
        protected virtual void ObserverOnCollectionChanged(object sender, NotifyCollectionChangedEventArgsExt args)
        {
            // Notifications without an owning collection holder are ignored. Each handler returns
            // true as soon as the owner has its type, even when it raises nothing, so later types
            // are not tried and the order of these calls matters.
            if (sender == null || args.OwnerOfCollection == null)
                return;

            if (HandleCollectionChanged(args.OwnerOfCollection as ITelemetry, sender, args)) return;
            if (HandleCollectionChanged(args.OwnerOfCollection as ITelemetryNode, sender, args)) return;
            if (HandleCollectionChanged(args.OwnerOfCollection as ITeam, sender, args)) return;
            if (HandleCollectionChanged(args.OwnerOfCollection as ISector, sender, args)) return;
            if (HandleCollectionChanged(args.OwnerOfCollection as IBaseStation, sender, args)) return;
            if (HandleCollectionChanged(args.OwnerOfCollection as IIcm, sender, args)) return;
            if (HandleCollectionChanged(args.OwnerOfCollection as IAltair, sender, args)) return;
            if (HandleCollectionChanged(args.OwnerOfCollection as IViewState, sender, args)) return;
            if (HandleCollectionChanged(args.OwnerOfCollection as ILunarAlarmStatus, sender, args)) return;
        }


        /// <summary>
        /// Matches the sender by reference against the client's node, team and sector collections;
        /// any other collection is consumed without an event.
        /// </summary>
        private bool HandleCollectionChanged(ITelemetry telemetry, object sender, NotifyCollectionChangedEventArgsExt args)
        {
            if (telemetry == null)
                return false;

            if (sender == telemetry.Nodes)
                OnNodesChanged(telemetry, args.CollectionChangedEventArgs);
            else if (sender == telemetry.Teams)
                OnTeamsChanged(telemetry, args.CollectionChangedEventArgs);
            else if (sender == telemetry.Sectors)
                OnSectorsChanged(telemetry, args.CollectionChangedEventArgs);

            return true;
        }

        /// <summary>
        /// Only the node's BaseStations collection raises an event; other collections of a node are
        /// consumed silently.
        /// </summary>
        private bool HandleCollectionChanged(ITelemetryNode node, object sender, NotifyCollectionChangedEventArgsExt args)
        {
            if (node == null)
                return false;

            if (sender == node.BaseStations)
                OnNodeBaseStationsChanged(node, args.CollectionChangedEventArgs);

            return true;
        }

        /// <summary>
        /// Chooses the event by the collection's first generic type argument: Guid lists are the
        /// team's device ids and INotification lists its notifications. Any other type throws
        /// InvalidCastException, which is not caught by TryExecute and reaches the observer.
        /// </summary>
        private bool HandleCollectionChanged(ITeam team, object sender, NotifyCollectionChangedEventArgsExt args)
        {
            if (team == null)
                return false;

            var genericType = sender.GetType().GetGenericArguments()[0];
            if (genericType == typeof(Guid))
                OnTeamIcmsChanged(team, args.CollectionChangedEventArgs);
            else if (genericType == typeof(INotification))
            {
                OnNotificationsChanged(team, args.CollectionChangedEventArgs);
            }
            else
                throw new InvalidCastException(string.Format("unkown generic list type: {0}", genericType));

            return true;
        }

        /// <summary>
        /// Matches the sender by reference against the sector's Devices and Teams lists; any other
        /// sender throws InvalidCastException.
        /// </summary>
        private bool HandleCollectionChanged(ISector sector, object sender, NotifyCollectionChangedEventArgsExt args)
        {
            if (sector == null)
                return false;

            if (sector.Devices == sender)
                OnSectorIcmsChanged(sector, args.CollectionChangedEventArgs);
            else if (sector.Teams == sender)
                OnSectorTeamsChanged(sector, args.CollectionChangedEventArgs);
            else
            {
                var genericType = sender.GetType().GetGenericArguments()[0];
                throw new InvalidCastException(string.Format("unkown generic list type: {0}", genericType));
            }

            return true;
        }

        /// <summary>
        /// IIcm lists and INotification lists are forwarded; other station collections are consumed
        /// without an event.
        /// </summary>
        private bool HandleCollectionChanged(IBaseStation baseStation, object sender, NotifyCollectionChangedEventArgsExt args)
        {
            if (baseStation == null)
                return false;

            var genericType = sender.GetType().GetGenericArguments()[0];
            if (genericType == typeof(IIcm))
                OnBaseStationIcmsChanged(baseStation, args.CollectionChangedEventArgs);
            else if (genericType == typeof (INotification))
                OnNotificationsChanged(baseStation, args.CollectionChangedEventArgs);

            return true;
        }

        /// <summary>
        /// Peripheral and notification lists of an ICM are forwarded; others are ignored.
        /// </summary>
        private bool HandleCollectionChanged(IIcm icm, object sender, NotifyCollectionChangedEventArgsExt args)
        {
            if (icm == null)
                return false;

            var genericType = sender.GetType().GetGenericArguments()[0];
            if (genericType == typeof(IPeripheral))
                OnIcmPeripheralsChanged(icm, args.CollectionChangedEventArgs);
            else if (genericType == typeof (INotification))
                OnNotificationsChanged(icm, args.CollectionChangedEventArgs);

            return true;
        }

        /// <summary>
        /// For an IAltair owner, only notification lists are forwarded.
        /// </summary>
        private bool HandleCollectionChanged(IAltair altair, object sender, NotifyCollectionChangedEventArgsExt args)
        {
            if (altair == null)
                return false;

            var genericType = sender.GetType().GetGenericArguments()[0];
            if (genericType == typeof (INotification))
                OnNotificationsChanged(altair, args.CollectionChangedEventArgs);

            return true;
        }

        /// <summary>
        /// Only lists of IMonitoredItem are forwarded for a view state.
        /// </summary>
        private bool HandleCollectionChanged(IViewState viewState, object sender, NotifyCollectionChangedEventArgsExt args)
        {
            if (viewState == null)
                return false;

            var genericType = sender.GetType().GetGenericArguments()[0];
            if (genericType == typeof (IMonitoredItem))
                OnMonitoredItemsChanged(viewState, args.CollectionChangedEventArgs);

            return true;
        }

        /// <summary>
        /// Only searcher lists of ILunarSearchStatus type are forwarded.
        /// </summary>
        private bool HandleCollectionChanged(ILunarAlarmStatus lunarAlarmStatus, object sender, NotifyCollectionChangedEventArgsExt args)
        {
            if (lunarAlarmStatus == null)
                return false;

            var genericType = sender.GetType().GetGenericArguments()[0];
            if (genericType == typeof(ILunarSearchStatus))
                OnLunarAlarmStatusSearchersChanged(lunarAlarmStatus, args.CollectionChangedEventArgs);

            return true;
        }


        /// <summary>
        /// Teardown order: the logoff is broadcast first, while the incoming bus still exists. The
        /// timer consumers are cleared under the lock so later polls find none, then the handler,
        /// timer and buses are disposed. The observer's handlers are removed before the client and
        /// observer are disposed, so notifications raised during that no longer reach this
        /// service's events.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_telemetry != null)
                _telemetry.BroadcastLogoff(_serviceBus, true);

            // The flag is cleared before removal, so a later Dispose or the finalizer does not
            // remove the types again.
            if (_protobufsAdded && !IsPrivateIncident)
            {
                _protobufsAdded = false;
                Serializer.Instance.RemoveProtoBufsFromAssembly(Assembly.GetAssembly(typeof(ITelemetryMessage)));
            }

            using (WriteLock.Acquire())
            {
                _timerConsumers.Clear();
            }

            TypeExtensions.SafeDispose(ref _timerHandler);
            TypeExtensions.SafeDispose(ref _timer);
            TypeExtensions.SafeDispose(ref _serviceBus);
            TypeExtensions.SafeDispose(ref _serviceBusTelemetry);

            if (_observer != null)
            {
                _observer.CollectionChanged -= ObserverOnCollectionChanged;
                _observer.PropertyChanged -= ObserverOnPropertyChanged;
            }
            TypeExtensions.SafeDispose(ref _monitoringFilter);
            TypeExtensions.SafeDispose(ref _telemetry);
            TypeExtensions.SafeDispose(ref _observer);
            TypeExtensions.SafeDispose(ref _settings);
        }

        /// <summary>
        /// Runs a subscriber callback and logs any exception, with its source, message and stack
        /// trace, as fatal instead of rethrowing.
        /// </summary>
        private void TryExecute(Action action)
        {
            try
            {
                if (action != null)
                    action();
            }
            catch (Exception e)
            {
                Logger.FatalException(string.Format("Unhandled exception at {0}: Message={1}{2}{3}", e.Source, e.Message, Environment.NewLine, e.StackTrace), e);
            }
        }

        /// <summary>
        /// Private incidents use a fixed queue name; otherwise the name comes from the network
        /// service settings.
        /// </summary>
        private string GetMessageQueueName()
        {
            return IsPrivateIncident
                ? "privateTelemetryMessageProvider"
                : _settings.AlphaPersonalNetworkService.ServiceBusMessageQueueName;
        }

        #endregion 

        #region Private Types

        /// <summary>
        /// An action with its own interval. Owner and Id select it for removal, and IsElapsed tells
        /// the poll timer when it is due.
        /// </summary>
        private class TimerConsumer
        {
            private TimeSpan _interval;
            /// <summary>
            /// Starts at default(DateTime), the minimum value, so a new consumer is due at once.
            /// </summary>
            private DateTime _lastTick;
            private Action _tick;

            public TimerConsumer(TimeSpan interval, Action tick)
            {
                Id = Guid.NewGuid();
                _interval = interval;
                _tick = tick;
            }

            public Guid Id { get; private set; }
            public object Owner { get; set; }

            public bool IsElapsed
            {
                get
                {
                    // Strictly greater: a consumer is due only after more than its interval of
                    // local clock time has passed since its last run.
                    return DateTime.Now - _lastTick > _interval;
                }
            }

            /// <summary>
            /// Checks IsElapsed again because the UI thread may run the snapshot later than the
            /// poll. The finally block stamps _lastTick even when the action throws, so a failing
            /// action still waits a full interval before it is tried again.
            /// </summary>
            public void Tick()
            {
                if (IsElapsed)
                {
                    try
                    {
                        _tick();
                    }
                    finally
                    {
                        _lastTick = DateTime.Now;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Links the two buses both ways. The incoming bus subscribes node-new, node-lost, rename
        /// and telemetry messages with the outgoing bus as target, and the outgoing bus subscribes
        /// rename and telemetry messages back, so node messages go in one direction only. Virtual
        /// so subclasses can change the routing.
        /// </summary>
        protected virtual void SetupServiceBus()
        {
            _serviceBus
                .Subscribe<MessageNetworkingNodeNew>(_serviceBusTelemetry)
                .Subscribe<MessageNetworkingNodeLost>(_serviceBusTelemetry)
                .Subscribe<PeerRenameMachine>(_serviceBusTelemetry)
                .Subscribe<ITelemetryMessage>(_serviceBusTelemetry);

            _serviceBusTelemetry
                .Subscribe<PeerRenameMachine>(_serviceBus)
                .Subscribe<ITelemetryMessage>(_serviceBus);
        }
    }
}

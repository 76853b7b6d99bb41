/*
 * Declares the telemetry service that holds the node, team, sector, ICM and lunar model, raises
 * typed change events, and carries timers and outgoing commands. Item events report property
 * changes and collection events report membership changes. Each event names its source through the
 * generic sender type. Timers registered here are run by TelemetryTimerHandler, which reads
 * SystemTime as its only clock. TelemetryServiceReplay relies on that to drive timers from a time
 * set from outside.
 */
namespace Elronex.A2.Core.Telemetry
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using Elronex.AlphaService.Telemetry;
    using Elronex.AlphaService.Telemetry.Devices;
    using Elronex.AlphaService.Telemetry.Devices.BaseStations;
    using Elronex.AlphaService.Telemetry.Devices.Peripherals;
    using Elronex.AlphaService.Telemetry.Helper;
    using Elronex.ServiceBus;
    #endregion

    /// <summary>
    /// Generic over the sender, so each event below can declare its concrete source type instead of
    /// object.
    /// </summary>
    public delegate void TelemetryEventHandler<TSender, TEventArgs>(TSender sender, TEventArgs e);

    public interface ITelemetryService : INotifyPropertyChanged, IDisposable
    {
        event EventHandler Tick;

        /// <summary>
        /// Property-change events, one per item kind, with the sender typed as that kind.
        /// </summary>
        event TelemetryEventHandler<ITelemetryNode, PropertyChangedEventArgs> NodeChanged;
        event TelemetryEventHandler<ITeam, PropertyChangedEventArgs> TeamChanged;
        event TelemetryEventHandler<IIcm, PropertyChangedEventArgs> IcmChanged;
        event TelemetryEventHandler<IBaseStation, PropertyChangedEventArgs> BaseStationChanged;
        event TelemetryEventHandler<ISector, PropertyChangedEventArgs> SectorChanged;
        event TelemetryEventHandler<IPeripheral, PropertyChangedEventArgs> PeripheralChanged;
        event TelemetryEventHandler<IAltairSensor, PropertyChangedEventArgs> AltairSensorChanged;
        event TelemetryEventHandler<INotification, PropertyChangedEventArgs> NotificationChanged;
        event TelemetryEventHandler<IViewState, PropertyChangedEventArgs> ViewStateChanged;
        event TelemetryEventHandler<ILunarAlarmStatus, PropertyChangedEventArgs> LunarAlarmStatusChanged;
        event TelemetryEventHandler<ILunarSearchStatus, PropertyChangedEventArgs> LunarSearchStatusChanged;
        event TelemetryEventHandler<ILocation, PropertyChangedEventArgs> LocationChanged;

        /// <summary>
        /// Collection-change events: the sender is the owner of the changed collection, such as the
        /// telemetry root, a sector, node, base station, team, ICM or alarm status. The args list
        /// the added or removed items.
        /// </summary>
        event TelemetryEventHandler<ITelemetry, NotifyCollectionChangedEventArgs> NodesChanged;
        event TelemetryEventHandler<ITelemetry, NotifyCollectionChangedEventArgs> TeamsChanged;
        event TelemetryEventHandler<ITelemetry, NotifyCollectionChangedEventArgs> SectorsChanged;
        event TelemetryEventHandler<ISector, NotifyCollectionChangedEventArgs> SectorIcmsChanged;
        event TelemetryEventHandler<ISector, NotifyCollectionChangedEventArgs> SectorTeamsChanged;
        event TelemetryEventHandler<ITelemetryNode, NotifyCollectionChangedEventArgs> NodeBaseStationsChanged;
        event TelemetryEventHandler<IBaseStation, NotifyCollectionChangedEventArgs> BaseStationIcmsChanged;
        event TelemetryEventHandler<IViewState, NotifyCollectionChangedEventArgs> MonitoredItemsChanged;
        event TelemetryEventHandler<ILunarAlarmStatus, NotifyCollectionChangedEventArgs> LunarAlarmStatusSearchersChanged;
        event TelemetryEventHandler<ITeam, NotifyCollectionChangedEventArgs> TeamIcmsChanged;
        /// <summary>
        /// The only collection event whose sender is typed as plain object.
        /// </summary>
        event TelemetryEventHandler<object, NotifyCollectionChangedEventArgs> NotificationsChanged;
        event TelemetryEventHandler<IIcm, NotifyCollectionChangedEventArgs> IcmPeripheralsChanged;

        #region Properties
        #region Public

        bool IsStateBroadcastEnabled { get; set; }
        ITelemetryNode LocalNode { get; }
        /// <summary>
        /// TelemetryTimerHandler starts and ticks every timer with this value, so whatever it
        /// returns is the timers' notion of now. In replay it is the time last passed to SetNow.
        /// </summary>
        DateTime SystemTime { get; }
        /// <summary>
        /// The handler that owns the countdown timers and is driven by a timer registered through
        /// AddTimer.
        /// </summary>
        TelemetryTimerHandler TimerHandler { get; }
        TelemetryGrouping GroupedBy { get; set; }

        IEnumerable<ITelemetryNode> Nodes { get; }
        Boolean IsPrivateIncident { get; }
        Int32 BaseStationCount { get; }
        Int32 TeamCount { get; }
        Int32 SectorCount { get; }
        Int32 IcmCount { get; }
        Int32 LunarCount { get; }

        IEnumerable<IIcm> IcmsPending { get; }
        IEnumerable<IIcm> IcmsWithoutTeam { get; }
        IEnumerable<IIcm> IcmsWithoutSector { get; }
        IEnumerable<ILunar> LunarsWithoutTeam { get; }
        IEnumerable<ILunar> Lunars { get; }
        IEnumerable<IIcm> Icms { get; }
        IEnumerable<ITeam> Teams { get; }
        IEnumerable<ISector> Sectors { get; }
        IEnumerable<IBaseStation> BaseStations { get; }
        IEnumerable<INotification> Notifications { get; }
        ITelemetryMonitoringFilter MonitoringFilter { get; }

        /// <summary>
        /// Two overloads: teams are filled either with lunars or with ICMs, chosen by the element
        /// type of the second argument.
        /// </summary>
        void AddOrUpdateTeam(ITeam team, IEnumerable<ILunar> lunars);
        void AddOrUpdateTeam(ITeam team, IEnumerable<IIcm> icms);
        void AddTeamlessIcms(IEnumerable<IIcm> icms);

        ITeam GetTeamOfLunar(ILunar lunar);
        ITeam GetTeamOfIcm(IIcm icm);

        void RemoveTeam(ITeam team);
        IEnumerable<ILunar> GetLunarsOfTeam(ITeam team);
        IEnumerable<IIcm> GetIcmsOfTeam(ITeam team);

        void RemoveSector(ISector sector);
        /// <summary>
        /// The ICM list is optional here. The second overload takes ICMs without teams.
        /// </summary>
        void AddOrUpdateSector(ISector sector, IEnumerable<ITeam> teams, IEnumerable<IIcm>  icms = null);
        void AddOrUpdateSector(ISector sector, IEnumerable<IIcm> icms);
        ISector GetSectorOfIcm(IIcm icm);
        ISector GetSectorOfLunar(ILunar lunar);
        ISector GetSectorOfTeam(ITeam team);
        IEnumerable<IIcm> GetIcmsOfSector(ISector sector);
        IEnumerable<ITeam> GetTeamsOfSector(ISector sector);

        void RemoveNode(ITelemetryNode node);

        void AddLocalBaseStation();
        void ResetTelemetry();

        IEnumerable<IIcm> GetIcmsNotAttachedToLunar();
        IEnumerable<IIcm> GetIcmsNotAttachedToLunar(IEnumerable<IIcm> sourceIcms);
        void MoveLunarToTeam(ILunar lunar, ITeam targetTeam);
        void RemoveIcm(IIcm icm);
        void MoveIcmToTeam(IIcm icm, ITeam targetTeam);
        void MoveIcmToSector(IIcm icm, ISector targetSector);
        void MoveTeamToSector(ITeam team, ISector targetSector);

        void EvacuateAll();
        bool IsLocalBaseStation(IBaseStation baseStation);
        bool IsLocalBaseStation(Guid id);

        #endregion
        WriteLock WriteLock { get; }
        ReadLock ReadLock { get; }
        #endregion

        #region Methods
       
        #region Timer

        /// <summary>
        /// Runs the action at the given interval and returns an id for it. The owner lets
        /// RemoveTimer(owner) drop it without the id. TelemetryTimerHandler passes itself as the
        /// owner with a 150 ms interval.
        /// </summary>
        Guid AddTimer(Object owner, TimeSpan interval, Action action);

        void RemoveTimer(Guid timerId);

        /// <summary>
        /// Removal by owner, as TelemetryTimerHandler uses when its last timer is unregistered or
        /// when it is disposed.
        /// </summary>
        void RemoveTimer(Object owner);
        #endregion

        #region Commands

        /// <summary>
        /// The replay service overrides this, the state request and both SendLocation overloads as
        /// no-ops.
        /// </summary>
        void BroadcastLocalState();
        void BroadcastStateRequest();
        void SendLocation(Double longitude, Double latitude, int accuracy = 0);
        void SendLocation(String street, String city, String postalCode, String country, String description = null);

        IServiceBus CreateServiceBus(String name);
        /// <summary>
        /// Two forms: one takes an explicit service bus factory, the other does not.
        /// </summary>
        void Initialize(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, ITelemetryNodeInfo telemetryNodeInfo);
        void Initialize(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, IServiceBusFactory serviceBusFactory, ITelemetryNodeInfo telemetryNodeInfo);
        #endregion

        IEnumerable<ITelemetryNode> GetClientNodes();
        /// <summary>
        /// Converts a time reported for the given ICM into local time.
        /// </summary>
        DateTime RemoteTimeToLocalTime(IIcm icm, DateTime remoteTime);

        #endregion
    }
}

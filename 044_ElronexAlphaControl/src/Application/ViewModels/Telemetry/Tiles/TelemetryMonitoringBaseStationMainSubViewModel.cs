#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Domain.Constants;
using Elronex.AlphaControl.Foundation;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Observer.BaseStationObserver;
using Elronex.Library;
using Elronex.AlphaService.Networking.Peer;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Helper;

#endregion

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{

    /// <summary>
    /// Represents a view model for the base station tile main section.
    /// </summary>
    [Export(typeof(ITelemetryMonitoringBaseStationMainSubViewModel))]
    [View(ViewType = typeof(Presentation.Views.Telemetry.Tiles.TileDetailsBaseStationMainView))]
    public class TelemetryMonitoringBaseStationMainSubViewModel : ViewModelBase, ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringBaseStationDataProvider>, ITelemetryMonitoringBaseStationMainSubViewModel
    {

    #region Fields

        /// <summary>
        /// The service locator
        /// </summary>
        private readonly IServiceLocator _serviceLocator;

        /// <summary>
        /// The telemetry service
        /// </summary>
        private ITelemetryService _telemetryService;

        /// <summary>
        /// The _data provider
        /// </summary>
        internal ITelemetryMonitoringBaseStationDataProvider _dataProvider;

        /// <summary>
        /// Name of PC at the point of initial connection of the device
        /// </summary>
        private string _originalComputerName;

        /// <summary>
        /// Name of PC manually entered by user
        /// </summary>
        private string _localComputerName;


        /// <summary>
        /// Holds the name and the count of other supervisors shown as watching this base station;
        /// it is reset and rebuilt on every refresh.
        /// </summary>
        private SupervisorInfo _supervisorInfo;

    #endregion

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TelemetryMonitoringBaseStationMainSubViewModel"/> class.
        /// </summary>
        /// <param name="initValues">The init values.</param>
        /// <param name="dataProvider">The data provider.</param>
        [ImportingConstructor]
        public TelemetryMonitoringBaseStationMainSubViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringBaseStationDataProvider dataProvider)
        {
            _serviceLocator = initValues.ServiceLocator;
            _telemetryService = initValues.TelemetryService;
            _dataProvider = dataProvider;
            _supervisorInfo = new SupervisorInfo();
            // Handlers are attached before the first supervisor computation, so node changes are
            // not missed after construction.
            AttachToService(_telemetryService);
            SetSupervisorInfo();
        }


        #region View supervisor name

        /// <summary>
        /// Sets the supervisor info from the given telemetry nodes.
        /// </summary>
        /// <param name="nodes">The telemetry nodes.</param>
        internal void SetSupervisorInfo(IEnumerable<ITelemetryNode> nodes)
        {
            // The existing info is reset in place rather than replaced, so a null node list leaves
            // the reset state without raising a change notification.
            WatchedBy.Reset();

            string firstOtherSupervisorFullName = string.Empty;

            if (nodes == null) return;

            foreach (var node in nodes)
            {
                // Only connected nodes with a user and a view state are counted; the rest are
                // skipped.
                if ((node.User != null) && (node.ViewState!= null) && node.State == TelemetryNodeState.Connected) 
                {
                    IEnumerable<IMonitoredItem> monitoredSectors = node.ViewState.MonitoredAlphaBases.ToSyncEnumerable();
                    // Supervisors in tile view count as watching every base station; the first
                    // one's name is kept as a fallback display name.
                    if (node.ViewState.ViewType == ViewStateType.Global)
                    {
                        if (string.IsNullOrEmpty(firstOtherSupervisorFullName))
                        {
                            firstOtherSupervisorFullName
                                = string.Format("{0}, {1}",
                                                node.User.LastName,
                                                node.User.FirstName);
                        }

                        WatchedBy.OtherSupervisorsCount++;
                    }
                    else if ((node.ViewState.ViewType == ViewStateType.Local) ||
                                (node.ViewState.ViewType == ViewStateType.Custom))
                    {
                        // Dashboard and detail views count only when this base station is among
                        // the node's monitored items; the first such supervisor becomes the
                        // displayed name and later ones are counted as others.
                        if (monitoredSectors.Any(monitoredSector => monitoredSector.Id == _dataProvider.BaseStation.Id))
                        {
                            if (WatchedBy.IsDefaultName)
                            {
                                WatchedBy.Name = string.Format("{0}, {1}",
                                                               node.User.LastName,
                                                               node.User.FirstName);
                            }
                            else
                            {
                                WatchedBy.OtherSupervisorsCount++;
                            }
                        }
                    }
                }
            }

            // If no dashboard or detail supervisor was found, the first tile-view supervisor is
            // shown by name and removed from the others count. For example, three tile-view
            // supervisors give that name plus 2 others.
            if ((WatchedBy.IsDefaultName) && (!string.IsNullOrEmpty(firstOtherSupervisorFullName)))
            {
                WatchedBy.Name = firstOtherSupervisorFullName;
                WatchedBy.OtherSupervisorsCount--;
            }
            NotifyOfPropertyChange(() => WatchedBy);
        }

        /// <summary>
        /// Sets the supervisor info from the nodes of the telemetry service.
        /// </summary>
        private void SetSupervisorInfo()
        {
            SetSupervisorInfo(_telemetryService.Nodes);
        }

        #endregion

        /// <summary>
        /// Get the supervisor info proerty.
        /// </summary>
        public SupervisorInfo WatchedBy
        {
            get { return _supervisorInfo; }
            set
            {
                _supervisorInfo = value;
                NotifyOfPropertyChange(() => WatchedBy);
            }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="TelemetryMonitoringBaseStationMainSubViewModel"/> class from being created.
        /// </summary>
        internal TelemetryMonitoringBaseStationMainSubViewModel()
        {
            _supervisorInfo = new SupervisorInfo();
        }

    #endregion

    #region Properties

        /// <summary>
        /// Gets or sets the computer name.
        /// </summary>
        /// <value>
        /// The computer name.
        /// </value>
        public string ComputerName
        {
            get
            {
                // The name is resolved lazily and cached; once set, either here or by the user, it
                // is not looked up again.
                if (_localComputerName == null)
                {
                    ITelemetryNode node;
                    using (_telemetryService.ReadLock.Acquire())
                    {
                        // The node owning this base station is found under the read lock, so the
                        // node list is not changed during the search.
                        node = _telemetryService.Nodes.FirstOrDefault(n => n.BaseStations.Contains(_dataProvider.BaseStation));
                    }
                    if (node != null)
                    {
                        // For the local node the human-readable machine name is preferred, falling
                        // back to the plain machine name when it is blank.
                        if (_telemetryService.LocalNode == node)
                        {
                            _localComputerName = _serviceLocator.Resolve<IAlphaPersonalNetworkService>().LocalHumanReadableMachineName;
                            if (string.IsNullOrWhiteSpace(_localComputerName))
                            {
                                _localComputerName = _serviceLocator.Resolve<IAlphaPersonalNetworkService>().LocalMachineName;
                            }
                        }
                        else if (string.IsNullOrWhiteSpace(node.Name))
                        {
                            IPeerNodeMonitor peerNodeMonitor = _serviceLocator.Resolve<IAlphaPersonalNetworkService>().PeerNodeMonitor;

                            IMonitoredNode monitoredNode;

                            if (!peerNodeMonitor.ActiveNodes.TryGetValue(node.Id.ToString(), out monitoredNode))
                            {// For old alpha central version < 8.2.7 ITelemetryNode.Id is wrong therefor have to create it like peer node id.
								var peerNodeId = node.Id;
                                var bytesOfId = peerNodeId.ToByteArray();
                                var bytesReversed = bytesOfId.Reverse().ToArray();
                                var oldCompatibleTelemetryNodeId = new System.Guid(bytesReversed);
                                var uniqueOldCompatibleTelemetryNodeId = oldCompatibleTelemetryNodeId.ToString() +"_APN" ;

                                peerNodeMonitor.ActiveNodes.TryGetValue(uniqueOldCompatibleTelemetryNodeId, out monitoredNode);
                            }

                            if (monitoredNode != null)
                            {
                                // A blank display name falls back to the original computer name.
                                _localComputerName = string.IsNullOrWhiteSpace(monitoredNode.Node.display_name)
                                                        ? OriginalComputerName
                                                        : monitoredNode.Node.display_name.Trim();
                            }
                        }
                    }
                }

                return _localComputerName;
            }

            set
            {
                // Blank input is stored as null, which makes the next get resolve the name again
                // from the network.
                value = string.IsNullOrWhiteSpace(value) ? null : value;
                if (_localComputerName != value)
                {
                    _localComputerName = value;
                    NotifyOfPropertyChange(() => ComputerName);
                }
            }
        }

        /// <summary>
        /// Gets the Original ComputerName.
        /// </summary>
        /// <value>
        /// The Original ComputerName.
        /// </value>
        public string OriginalComputerName
        {
            get
            {
                if (_originalComputerName == null)
                {
                    ITelemetryNode node;
                    using (_telemetryService.ReadLock.Acquire())
                    {
                        node = _telemetryService.Nodes.FirstOrDefault(n => n.BaseStations.Contains(_dataProvider.BaseStation));
                    }
                    if (node != null)
                    {
                        if (_telemetryService.LocalNode == node)
                        {
                            _originalComputerName = _serviceLocator.Resolve<IAlphaPersonalNetworkService>().LocalMachineName;
                        }
                        else if (string.IsNullOrWhiteSpace(node.Name))
                        {
                            IPeerNodeMonitor peerNodeMonitor = _serviceLocator.Resolve<IAlphaPersonalNetworkService>().PeerNodeMonitor;

                            IMonitoredNode monitoredNode;

                            if (!peerNodeMonitor.ActiveNodes.TryGetValue(node.Id.ToString(), out monitoredNode))
                            {// For old alpha central version < 8.2.7 ITelemetryNode.Id is wrong therefor have to create it like peer node id.
								var peerNodeId = node.Id;
                                var bytesOfId = peerNodeId.ToByteArray();
                                var bytesReversed = bytesOfId.Reverse().ToArray();
                                var oldCompatibleTelemetryNodeId = new System.Guid(bytesReversed);
                                var uniqueOldCompatibleTelemetryNodeId = oldCompatibleTelemetryNodeId.ToString() +"_APN" ;
                                
                                peerNodeMonitor.ActiveNodes.TryGetValue(uniqueOldCompatibleTelemetryNodeId, out monitoredNode);
                            }

                            if (monitoredNode != null)
                            {
                                // A node name is preferred over the machine name; both are
                                // trimmed.
                                _originalComputerName = string.IsNullOrWhiteSpace(monitoredNode.Node.node_name)
										? monitoredNode.Node.machine_name.Trim()
										: monitoredNode.Node.node_name.Trim();
                            }
                        }
                    }
                }

                return _originalComputerName;
            }

        }

        /// <summary>
        /// Gets a value indicating whether this instance has lost devices.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has lost devices; otherwise, <c>false</c>.
        /// </value>
        public bool HasLostDevices
        {
            // Counts devices whose lost-link time is set; this is a different test from
            // HasLostLink, which DeviceCount uses.
            get { return LostDeviceCount > 0; }
        }

        /// <summary>
        /// Gets the number of devices.
        /// </summary>
        /// <value>
        /// The number of devices.
        /// </value>
        public int DeviceCount
        {
            get
            {
                using (_telemetryService.ReadLock.Acquire())
                {
                    return _dataProvider.Items.Count(item => !item.HasLostLink);
                }
            }
        }

        /// <summary>
        /// Gets the number of lost devices.
        /// </summary>
        /// <value>
        /// The number of lost devices.
        /// </value>
        public int LostDeviceCount
        {
            get
            {
                using (_telemetryService.ReadLock.Acquire())
                {
                    return _dataProvider.Items.Count(item => item.LostLinkRecognizedAt != null);
                }
            }
        }

        /// <summary>
        /// Gets the number of altair CMs.
        /// </summary>
        /// <value>
        /// The number of altair CMs.
        /// </value>
        public int AltairCount
        {
            get
            {
                using (_telemetryService.ReadLock.Acquire())
                {
                    // Counts devices that carry at least one Altair peripheral, not the
                    // peripherals themselves.
                    return _dataProvider.Items.Count(item => item.Peripherals.OfType<IAltair>().Any());
                }
            }
        }

        /// <summary>
        /// Gets the battery level.
        /// </summary>
        /// <value>
        /// The battery level.
        /// </value>
        public int BatteryLevel
        {
            get
            {
                var alphaBase = _dataProvider.BaseStation as IAlphaBase;
                if (alphaBase != null)
                {
                    // Non-alpha base stations report battery level 0.
                    return alphaBase.Power;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets the state of the power.
        /// </summary>
        /// <value>
        /// The state of the power.
        /// </value>
        public PowerState PowerState
        {
            get
            {
                var alphaBase = _dataProvider.BaseStation as IAlphaBase;
                if (alphaBase == null)
                {
                    return PowerState.Unknown;
                }

                using (_telemetryService.ReadLock.Acquire())
                {
                    // A power loss takes precedence over the supply type.
                    if (alphaBase.IsPowerLost)
                    {
                        return PowerState.Lost;
                    }

                    switch (alphaBase.PowerSupply)
                    {
                        case AlphaBasePowerSupply.ExternalPowerSource: return PowerState.PowerPlug;
                        // On battery, a level below the notification threshold shows as low power;
                        // a level equal to the threshold already counts as full.
                        case AlphaBasePowerSupply.Battery: return (alphaBase.Power < ConnectedDeviceAlphaBaseObserver.MinBatteryPowerLevelBeforeNotificationIsRaised) ? PowerState.BatteryLow : PowerState.Battery;
                        default: return PowerState.Unknown;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public TelemetryStateBaseStationState State
        {
            get { return _dataProvider.BaseStation.State; }
        }

        /// <summary>
        /// Gets the type of device.
        /// </summary>
        /// <value>
        /// The type of device.
        /// </value>
        public AlphaBaseDeviceType DeviceType
        {
            get
            {
                var alphaBase = _dataProvider.BaseStation as IAlphaBase;
                if (alphaBase != null)
                {
                    return alphaBase.DeviceType;
                }
                return AlphaBaseDeviceType.Unknown;
            }
        }

    #endregion

    #region Methods Overriding

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        /// <param name="disposed">if set to <c>true</c> [disposed].</param>
        public override void Dispose(bool disposing, bool disposed)
        {
            // Unsubscribes from the event aggregator even when already disposed; detaching from
            // the telemetry service happens only on the first dispose.
            if (_serviceLocator != null)
            {
                _serviceLocator.Resolve<Caliburn.Micro.IEventAggregator>().Unsubscribe(this);
            }

            if (!disposed && _telemetryService != null)
            {
                DetachFromService(_telemetryService);
            }
            // References are cleared after detaching, so handlers must not run after disposal.
            _telemetryService = null;
            _dataProvider = null;

            base.Dispose(disposing, disposed);
        }

    #endregion

    #region Methods

        /// <summary>
        /// Invalidates this view model.
        /// </summary>
        public void Invalidate()
        {
            Refresh();
        }

        /// <summary>
        /// Attaches to the telemetry service.
        /// </summary>
        /// <param name="telemetryService">The telemetry service.</param>
        protected void AttachToService(ITelemetryService telemetryService)
        {
            telemetryService.BaseStationChanged += TelemetryServiceOnBaseStationChanged;
            telemetryService.BaseStationIcmsChanged += TelemetryServiceOnBaseStationIcmsChanged;
            telemetryService.IcmPeripheralsChanged += TelemetryServiceOnIcmPeripheralsChanged;
            telemetryService.ViewStateChanged += TelemetryServiceOnViewStateChanged;
            telemetryService.MonitoredItemsChanged += TelemetryServiceOnMonitoredItemsChanged;
            telemetryService.NodeChanged += TelemetryServiceOnNodeChanged;
        }

        /// <summary>
        /// Detaches from telemetry service.
        /// </summary>
        /// <param name="telemetryService">The telemetry service.</param>
        protected void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.BaseStationChanged -= TelemetryServiceOnBaseStationChanged;
            telemetryService.BaseStationIcmsChanged -= TelemetryServiceOnBaseStationIcmsChanged;
            telemetryService.IcmPeripheralsChanged -= TelemetryServiceOnIcmPeripheralsChanged;
            telemetryService.ViewStateChanged -= TelemetryServiceOnViewStateChanged;
            telemetryService.MonitoredItemsChanged -= TelemetryServiceOnMonitoredItemsChanged;
            telemetryService.NodeChanged -= TelemetryServiceOnNodeChanged;
        }

        /// <summary>
        /// Telemetry services on node changed; refreshes the supervisor info when the node state changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnNodeChanged(ITelemetryNode sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == NameOf<ITelemetryNode>.Property(p => p.State))
            {
                SetSupervisorInfo();
            }
        }

        /// <summary>
        /// Telemetry services on monitored items changed; refreshes the supervisor info.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="notifyCollectionChangedEventArgs">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnMonitoredItemsChanged(IViewState sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            SetSupervisorInfo();
        }

        /// <summary>
        /// Telemetry services on view state changed; refreshes the supervisor info.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnViewStateChanged(IViewState sender, PropertyChangedEventArgs e)
        {
            SetSupervisorInfo();
        }

        /// <summary>
        /// Telemetry services on ICM peripherals changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnIcmPeripheralsChanged(IIcm sender, NotifyCollectionChangedEventArgs e)
        {
            // Peripheral changes on devices outside this base station are ignored; only the Altair
            // count can change.
            if (!_dataProvider.Items.Contains(sender))
            {
                return;
            }
            NotifyOfPropertyChange(() => AltairCount);
        }

        /// <summary>
        /// Telemetry services on base station ICMS changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args)
        {
            // Only this tile's own base station triggers a full refresh of every bound property.
            if (sender == _dataProvider.BaseStation)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Telemetries the service on base station changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnBaseStationChanged(IBaseStation sender, PropertyChangedEventArgs args)
        {
            if (sender == _dataProvider.BaseStation)
            {
                Invalidate();
            }
        }

    #endregion

    }

}

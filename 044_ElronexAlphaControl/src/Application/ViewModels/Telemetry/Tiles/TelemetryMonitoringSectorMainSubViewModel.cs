/*
 * Detail view model for a sector tile: it counts the sector's ICMs by state, derives the sector's
 * evacuation level and reports which supervisors are watching the sector. The counts are computed
 * on each read from the data provider's items under the telemetry service's read lock, so none is
 * cached. The constructor subscribes to ICM, sector, node and monitored-item events and then scans
 * the nodes once. The handlers raise a single property change, rescan the supervisors or call
 * Invalidate, which refreshes the provider and then every binding. Dispose detaches those handlers
 * and drops the service and provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Helper;

using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
	[Export(typeof(ITelemetryMonitoringSectorMainSubViewModel))]
	[View(ViewType = typeof(TileDetailsSectorMainView))]
	public class TelemetryMonitoringSectorMainSubViewModel : ViewModelBase,
	                                                         ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringSectorDataProvider>, 
															 ITelemetryMonitoringSectorMainSubViewModel
	{
		#region Ctor
		[ImportingConstructor]
		public TelemetryMonitoringSectorMainSubViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringSectorDataProvider dataProvider)
		{
			_serviceLocator = initValues.ServiceLocator;
			_telemetryService = initValues.TelemetryService;
			_dataProvider = dataProvider;
		    _supervisorInfo = new SupervisorInfo();

			// Handlers are attached before the first scan, so a node change arriving after it
			// still updates WatchedBy.
			AttachToService(_telemetryService);
		    SetSupervisorInfo();
		}

        // Ctor für den Design-Datenkontext im XAML
        internal TelemetryMonitoringSectorMainSubViewModel()
        {
            _supervisorInfo = new SupervisorInfo();
        }
        #endregion

	    #region Display-Properties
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
	    /// Rebuilds WatchedBy from the connected nodes that have a user and a view state. Each
	    /// global-view node adds one to the count, and the first one's name is remembered as a
	    /// fallback. In a custom or local view only nodes monitoring this sector take part: such a
	    /// node sets the name while WatchedBy reports IsDefaultName, otherwise it adds to the
	    /// count. If nothing set the name, the fallback is used and its count is taken back.
	    /// Example: global nodes A and B alone add two, then A becomes the name and one is removed,
	    /// leaving B counted.
	    /// </summary>
	    internal void SetSupervisorInfo(IEnumerable<ITelemetryNode> nodes)
	    {
	        WatchedBy.Reset();
	        var defaultName = string.Empty;

	        // With no node list, WatchedBy stays reset and no change notification is raised.
	        if (nodes == null) return;

	        foreach (var node in nodes)
	        {
	            if (node.User != null && node.ViewState != null 
	                && node.State == TelemetryNodeState.Connected)
	            {
	                var watchedItems = node.ViewState.MonitoredSectors.ToSyncEnumerable();

	                if (node.ViewState.ViewType == ViewStateType.Global)
	                {
	                    if (string.IsNullOrEmpty(defaultName))
	                    {
	                        defaultName = string.Format("{0}, {1}", node.User.LastName, node.User.FirstName);
	                    }
	                    WatchedBy.OtherSupervisorsCount++;
	                }
	                else if (node.ViewState.ViewType == ViewStateType.Custom || node.ViewState.ViewType == ViewStateType.Local)
	                {
	                    if (watchedItems.Any(monitoredSector => monitoredSector.Id == _dataProvider.Sector.Id))
	                    {
	                        if (WatchedBy.IsDefaultName)
	                        {
	                            WatchedBy.Name = string.Format("{0}, {1}", node.User.LastName, node.User.FirstName);
	                        }
	                        else
	                        {
	                            WatchedBy.OtherSupervisorsCount++;
	                        }
	                    }
	                }
	            }
	        }
	        if (WatchedBy.IsDefaultName && !string.IsNullOrEmpty(defaultName))
	        {
	            WatchedBy.Name = defaultName;
	            WatchedBy.OtherSupervisorsCount --;
	        }
	        NotifyOfPropertyChange(() => WatchedBy);
	    }

        private void SetSupervisorInfo()
        {
            SetSupervisorInfo(_telemetryService.Nodes);
        }

        public bool HasLostDevices
		{
			get { return LostDeviceCount > 0; }
		}
		public int DeviceCount
		{
			get {
                // Each count enumerates the provider's items inside the read lock; the using block
                // releases it even if enumeration throws.
                using (_telemetryService.ReadLock.Acquire())
                {
                    return _dataProvider.Items.Count(item => !item.HasLostLink);
                }
			}
		}
		public int LostDeviceCount
		{
			get
			{
                using (_telemetryService.ReadLock.Acquire())
                {
                    return _dataProvider.Items.Count(item => item.LostLinkRecognizedAt.HasValue);
                }
			}
		}
		public int UnassignedDeviceCount
		{
			get
			{
                using (_telemetryService.ReadLock.Acquire())
                {
                    // Intersect has set semantics, so an ICM that appears more than once in either
                    // sequence is counted only once.
                    return _dataProvider.Items.Intersect(_telemetryService.IcmsWithoutTeam).Count();
                }
			}
		}
		public int WithdrawalDeviceCount
		{
			get
			{
                using (_telemetryService.ReadLock.Acquire())
                {
                    return _dataProvider.Items.Count(item => item.IncidentState == IcmIncidentState.OnWayBack);
                }
			}
		}
		public int AltairCount
		{
			get
			{
                using (_telemetryService.ReadLock.Acquire())
                {
                    return _dataProvider.Items.Count(item => item.Peripherals.OfType<IAltair>().Any());
                }
			}
		}
		public TelemetryStateIcmEvacuation EvacuationState
		{
			get
			{
                IList<IIcm> items;
                using (_telemetryService.ReadLock.Acquire())
                {
                    // With zero or one item, the items are used as they are; with more, only
                    // virtual ICMs and scouts whose function is neither REPEATER nor BEEPER take
                    // part. The list is copied under the lock so Min can run after the lock is
                    // released.
                    items = _dataProvider.Items.Count() <= 1 ? _dataProvider.Items.ToList() :
                        _dataProvider.Items.Where(item => item is IVirtualIcm || (item is IAlphaScout && !((IAlphaScout)item).Function.IsIn(TelemetryStateIcmFunction.REPEATER, TelemetryStateIcmFunction.BEEPER))).ToList();
                }
			    // Min compares the enum's underlying values, so the lowest level among the chosen
			    // items decides; if filtering left none, for example when every item is a repeater
			    // or beeper, NONE is returned.
			    return items.Any() ? items.Min(item => item.Evacuation) : TelemetryStateIcmEvacuation.NONE;
			}
		}
		#endregion

		public override void Dispose(bool disposing, bool disposed)
		{
			if (_serviceLocator != null) _serviceLocator.Resolve<Caliburn.Micro.IEventAggregator>().Unsubscribe(this);
			// Handlers are detached only when not already disposed, and the locator is
			// null-checked because the design-time constructor leaves it unset.
			if (!disposed && _telemetryService != null) DetachFromService(_telemetryService);

			_telemetryService = null;
			_dataProvider = null;
			base.Dispose(disposing, disposed);
		}

		/// <summary>
		/// The provider is refreshed first, so that Refresh, which raises change notification for
		/// every property, makes the bindings read counts from current items.
		/// </summary>
		public void Invalidate()
		{
		    _dataProvider.Invalidate();
			base.Refresh();
		}

        protected void AttachToService(ITelemetryService telemetryService)
        {
            telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
            telemetryService.IcmPeripheralsChanged += TelemetryServiceOnIcmPeripheralsChanged;

            telemetryService.SectorChanged += TelemetryServiceOnSectorChanged;
            telemetryService.SectorTeamsChanged += TelemetryServiceOnSectorTeamsChanged;
            telemetryService.SectorIcmsChanged += TelemetryServiceOnSectorIcmsChanged;
            telemetryService.MonitoredItemsChanged += TelemetryServiceOnMonitoredItemsChanged;
            telemetryService.NodeChanged += TelemetryServiceOnNodeChanged;
        }

        protected void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;
            telemetryService.IcmPeripheralsChanged -= TelemetryServiceOnIcmPeripheralsChanged;

            telemetryService.SectorChanged -= TelemetryServiceOnSectorChanged;
            telemetryService.SectorTeamsChanged -= TelemetryServiceOnSectorTeamsChanged;
            telemetryService.SectorIcmsChanged -= TelemetryServiceOnSectorIcmsChanged;
            telemetryService.MonitoredItemsChanged -= TelemetryServiceOnMonitoredItemsChanged;
            telemetryService.NodeChanged -= TelemetryServiceOnNodeChanged;
        }

        private void TelemetryServiceOnNodeChanged(ITelemetryNode sender, System.ComponentModel.PropertyChangedEventArgs args)
	    {
            // Only node State changes are handled here; they rescan the nodes, which also raises
            // the change notification.
            if (args.PropertyName == NameOf<ITelemetryNode>.Property(p => p.State))
            {
                SetSupervisorInfo();
            }
	    }

	    /// <summary>
	    /// Any change to a node's monitored items triggers a full rescan, since the sector may have
	    /// been added to or removed from that list.
	    /// </summary>
	    private void TelemetryServiceOnMonitoredItemsChanged(IViewState sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
	    {
	        SetSupervisorInfo();
	    }

	    private void TelemetryServiceOnIcmPeripheralsChanged(IIcm sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (!_dataProvider.Items.Contains(sender)) return;
            NotifyOfPropertyChange(() => AltairCount);
		}

		private void TelemetryServiceOnIcmChanged(IIcm sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Events for ICMs outside this sector are ignored; only the listed property names
			// raise notifications, a State change triggers a full Invalidate, and any other
			// property name is ignored.
			if (!_dataProvider.Items.Contains(sender)) return;

			switch (e.PropertyName)
			{
				case "Evacuation":
                    NotifyOfPropertyChange(() => EvacuationState);
					return;
				case "DeviceStatus":
                case "OnWayHomeStartedAt":
					NotifyOfPropertyChange(() => WithdrawalDeviceCount);
					return;
				case "State":
					Invalidate();
					return;
			}
		}

		private void TelemetryServiceOnSectorChanged(ISector sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			if (sender == _dataProvider.Sector) Invalidate();
		}

		private void TelemetryServiceOnSectorIcmsChanged(ISector sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// The unassigned tile, recognised by its sector Id, invalidates on a change to any
			// sector, while other tiles react only to their own sector.
			if (sender == _dataProvider.Sector || _dataProvider.Sector.Id == TelemetryService.UnassignedSectorId) Invalidate();
		}

		private void TelemetryServiceOnSectorTeamsChanged(ISector sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (sender == _dataProvider.Sector || _dataProvider.Sector.Id == TelemetryService.UnassignedSectorId) Invalidate();
		}

		#region Fields
		private readonly IServiceLocator _serviceLocator;
		private ITelemetryService _telemetryService;
		internal ITelemetryMonitoringSectorDataProvider _dataProvider;
	    private SupervisorInfo _supervisorInfo;
		#endregion
    }
}

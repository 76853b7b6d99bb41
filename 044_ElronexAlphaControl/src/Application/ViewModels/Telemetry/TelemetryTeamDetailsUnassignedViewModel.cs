/*
 * Keeps a list of ICM tiles for the ICMs that belong to no team, kept in step with the telemetry
 * service through five event subscriptions made in the constructor. An ICM that joins a team, or
 * that a base station removes, loses its tile. An ICM that leaves a team, or that a base station
 * adds while it has no team, gains one. Other events only invalidate the view source or an
 * existing tile's data provider. When no team-less ICMs remain, a message is published to switch
 * to the monitoring view.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Missions;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    [Export(typeof (TelemetryTeamDetailsUnassignedViewModel))]
    [View(BaseViewModelType = typeof (TelemetryTeamDetailsViewModel))]
    public class TelemetryTeamDetailsUnassignedViewModel : TelemetryTeamDetailsViewModelBase, Caliburn.Micro.IHandle<TelemetryPersonNewMessage>, Caliburn.Micro.IHandle<TelemetryTeamNewMessage>
    {
        #region Constructor

        [ImportingConstructor]
        public TelemetryTeamDetailsUnassignedViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService) : base(serviceLocator, telemetryService)
        {
            // Subscribing first means no team change is missed between this point and the initial
            // fill below.
            AttachToService(telemetryService);

            // Replays every current team-less ICM as a team Remove event, so the Remove branch
            // builds one tile per ICM. The null sender is unused there. If the service has no
            // team-less ICMs, this same call publishes the switch-to-monitoring message at once.
            TelemetryServiceOnTeamIcmsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, _telemetryService.IcmsWithoutTeam.ToList()));

            SetGrouping(_telemetryService.GroupedBy);
            DisplayName = GetDisplayNameForGrouping(_telemetryService.GroupedBy);
        }

        #endregion

        /// <summary>
        /// Any grouping value not listed here falls back to the plain headline, the same one used
        /// for None.
        /// </summary>
        protected override string GetDisplayNameForGrouping(TelemetryGrouping groupedBy)
        {
            switch (groupedBy)
            {
                case TelemetryGrouping.None:
                    return Properties.Resources.TelemetryHeadline_HoldingBin;

                case TelemetryGrouping.State:
                    return Properties.Resources.TelemetryHeadline_HoldingBin_ByStatus;

                case TelemetryGrouping.Pressure:
                    return Properties.Resources.TelemetryHeadline_HoldingBin_ByPressure;

                default:
                    return Properties.Resources.TelemetryHeadline_HoldingBin;
            }
        }

        #region Custom Properties

        /// <summary>
        /// A fixed name; the team fields below return null because no team backs this list.
        /// </summary>
        public string Name
        {
            get { return Properties.Resources.TelemetryTeamNameUnassigned; }
        }

        public TimeSpan? TeamTime
        {
            get { return null; }
        }

        public string Mission
        {
            get { return null; }
        }

        public string Order
        {
            get { return null; }
        }

        public string Location
        {
            get { return null; }
        }

        public string Sector
        {
            get { return null; }
        }

        public string Description
        {
            get { return null; }
        }

        /// <summary>
        /// True only while the list has no tiles. Each handler that changes the list raises a
        /// change for it.
        /// </summary>
        public bool CanShowStartupInfo
        {
            get { return !_items.Any(); }
        }

        #endregion

        #region Custom Commands

        /// <summary>
        /// Goes through the message handler, so the command and a published message open the same
        /// person editor.
        /// </summary>
        public void AddPerson()
        {
            Handle(new TelemetryPersonNewMessage());
        }

        public void Handle(TelemetryPersonNewMessage message)
        {
            ActivateEditViewModel(new TelemetryPersonEditConductor(_serviceLocator, _telemetryService));
        }

        /// <summary>
        /// The team editor gets its own factory, built from the same locator and service.
        /// </summary>
        public void Handle(TelemetryTeamNewMessage message)
        {
            ActivateEditViewModel(new TelemetryTeamEditConductor(new TelemetryTeamEditConductorFactory(_serviceLocator, _telemetryService), _serviceLocator, _telemetryService));
        }

        #endregion

        /// <summary>
        /// Must subscribe exactly the handlers DetachFromService unsubscribes, or the service keeps
        /// this view model alive.
        /// </summary>
        private void AttachToService(ITelemetryService telemetryService)
        {
            telemetryService.PeripheralChanged += TelemetryServiceOnPeripheralChanged;
            telemetryService.IcmChanged += TelemetryServiceOnIcmChanged;
            telemetryService.IcmPeripheralsChanged += TelemetryServiceOnPeripheralsChanged;
            telemetryService.TeamIcmsChanged += TelemetryServiceOnTeamIcmsChanged;
            telemetryService.BaseStationIcmsChanged += TelemetryServiceOnBaseStationIcmsChanged;
        }

        protected override void DetachFromService(ITelemetryService telemetryService)
        {
            telemetryService.PeripheralChanged -= TelemetryServiceOnPeripheralChanged;
            telemetryService.IcmChanged -= TelemetryServiceOnIcmChanged;
            telemetryService.IcmPeripheralsChanged -= TelemetryServiceOnPeripheralsChanged;
            telemetryService.TeamIcmsChanged -= TelemetryServiceOnTeamIcmsChanged;
            telemetryService.BaseStationIcmsChanged -= TelemetryServiceOnBaseStationIcmsChanged;
        }

        /// <summary>
        /// The checks run under the service's read lock. They return early unless the ICM has no
        /// team, is monitored, and has at least one ICylinder peripheral. Invalidation happens
        /// after the lock is released.
        /// </summary>
        private void TelemetryServiceOnPeripheralsChanged(IIcm sender, NotifyCollectionChangedEventArgs e)
        {
            using (_telemetryService.ReadLock.Acquire())
            {
                if (!_telemetryService.IcmsWithoutTeam.Contains(sender) || !_telemetryService.MonitoringFilter.IsMonitored(sender, true) || !sender.Peripherals.OfType<ICylinder>().Any())
                {
                    return;
                }
            }

            _viewSource.Invalidate(sender, null);
        }

        private void TelemetryServiceOnIcmChanged(IIcm sender, PropertyChangedEventArgs e)
        {
            // A LogonState change on a team-less ICM is replayed as a base-station Add. That adds
            // a tile if none exists, or refreshes the existing one.
            if ((e.PropertyName == "LogonState") && _telemetryService.IcmsWithoutTeam.Contains(sender))
            {
                TelemetryServiceOnBaseStationIcmsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new List<IIcm> {sender}));
            }

            // Unmonitored ICMs still get the tile handling above but do not invalidate the view
            // source.
            if (!_telemetryService.MonitoringFilter.IsMonitored(sender, true))
            {
                return;
            }

            _viewSource.Invalidate(sender, e);
        }

        /// <summary>
        /// On Add, ICMs that gained a team lose their tile. On Remove, ICMs left with no team and
        /// no tile gain one. For example, an ICM with Id 7 removed from a team gets a tile only if
        /// GetTeamOfIcm now returns null. If it was moved straight into another team, it gets none.
        /// </summary>
        protected override void TelemetryServiceOnTeamIcmsChanged(ITeam sender, NotifyCollectionChangedEventArgs args)
        {
            //track icms assigned to a team
            if (args.Action == NotifyCollectionChangedAction.Add)
            {
                GetIcms(args.NewItems).ForEach(icm =>
                {
                    // Matches on Id against tiles of any type.
                    var existingItem = _items.FirstOrDefault(item => item.Id == icm.Id);
                    if (existingItem != null)
                    {
                        _items.Remove(existingItem);
                        // A disposed tile can no longer be read, so a context popup showing it closes.
                        if (_contextViewModel.Icm == existingItem) _contextViewModel.Close();
                        // Disposed only after leaving the list, so the view never shows a disposed
                        // tile.
                        existingItem.Dispose();
                    }
                });
            }
            //track removal of icms
            else if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems != null)
            {
                GetIcms(args.OldItems).ForEach(icm =>
                {
                    // The duplicate check only considers TelemetryMonitoringIcmViewModel tiles,
                    // which prevents a second tile for the same Id.
                    if ((_telemetryService.GetTeamOfIcm(icm) == null) && _items.OfType<TelemetryMonitoringIcmViewModel>().FirstOrDefault(item => item.Id == icm.Id) == null)
                    {
                        _items.Add(new TelemetryMonitoringIcmViewModel(GetInitValues(), new TelemetryMonitoringSingleIcmDataProvider(_telemetryService, icm)));
                    }
                });
            }
            NotifyOfPropertyChange(() => CanShowStartupInfo);

            // Runs after both branches, so the switch to monitoring happens as soon as the last
            // team-less ICM gets a team.
            if (!_telemetryService.IcmsWithoutTeam.Any())
            {
                Messenger.Publish(new TelemetryShowMonitoringMessage());
            }
        }

        protected override void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args)
        {
            // Raised again after the list changes, so the value bound to the view stays current.
            NotifyOfPropertyChange(() => CanShowStartupInfo);

            // ICMs that already have a team are ignored here; the team events own them.
            if (args.Action == NotifyCollectionChangedAction.Add && args.NewItems.Count > 0)
            {
                args.NewItems.Cast<IIcm>().ForEach(icm =>
                {
                    if (_telemetryService.GetTeamOfIcm(icm) == null)
                    {
                        var existingItem = _items.OfType<TelemetryMonitoringIcmViewModel>().FirstOrDefault(item => item.Id == icm.Id);
                        if (existingItem == null)
                        {
                            _items.Add(new TelemetryMonitoringIcmViewModel(GetInitValues(), new TelemetryMonitoringSingleIcmDataProvider(_telemetryService, icm)));
                        }
                        else
                        {
                            // An existing tile is refreshed rather than duplicated, and the filter
                            // is rerun so its visibility follows the new data.
                            existingItem.DataProvider.Invalidate();
                            RefreshFilter();
                        }
                    }
                });

                NotifyOfPropertyChange(() => CanShowStartupInfo);

                // Returning here keeps the Remove check below from running on an Add event.
                return;
            }

            // Tiles are matched by Id against tiles of any type and dropped from the list.
            if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems.Count > 0)
            {
                args.OldItems.Cast<IIcm>().ForEach(icm =>
                {
                    var existingItem = _items.FirstOrDefault(item => item.Id == icm.Id);
                    if (existingItem != null)
                    {
                        _items.Remove(existingItem);
                    }
                });
                NotifyOfPropertyChange(() => CanShowStartupInfo);

                // Same rule as the team handler: an empty team-less set sends the user to the
                // monitoring view.
                if (!_telemetryService.IcmsWithoutTeam.Any())
                {
                    Messenger.Publish(new TelemetryShowMonitoringMessage());
                }
            }
        }
    }
}

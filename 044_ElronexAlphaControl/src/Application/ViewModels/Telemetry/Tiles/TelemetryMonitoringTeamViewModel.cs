/*
 * Drives the monitoring tile for one team: it builds a main sub-view and a status sub-view,
 * listens to telemetry service events about the team, its ICMs, base stations and peripherals, and
 * re-runs Invalidate when a change touches this team. Invalidate refreshes the base state, then
 * adds or removes an Altair sub-view depending on whether any of the provider's ICMs carries an
 * Altair peripheral, then asks the filtering view model to refresh. The event handlers recognise
 * this team by comparing against the provider's Team instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public class TelemetryMonitoringTeamViewModel : TelemetryMonitoringItemConductorViewModelBase<ITelemetryMonitoringTeamDataProvider>
    {
        public TelemetryMonitoringTeamViewModel(
            ITelemetryMonitoringItemInitValues initValues,
            ITelemetryMonitoringTeamDataProvider dataProvider)
            : base(initValues, dataProvider)
        {
            // The main sub-view sits at index 0 and the status sub-view at index 1 until an Altair
            // sub-view is inserted at index 1 between them.
            Items.Add(new TelemetryMonitoringTeamMainSubViewModel(initValues, dataProvider));
            Items.Add(new TelemetryMonitoringTeamStatusSubViewModel(initValues, dataProvider));

            // A null sender skips both the membership check and the base handling, so this call
            // only builds the Altair sub-view for the initial item set.
            TelemetryServiceOnPeripheralChanged(null, null);
            Invalidate();

            // Items[0] is still the main sub-view here, because UpdateAltairSubView inserts at
            // index 1.
            ActivateItem(Items[0]);
        }

        public override Guid Id
        {
            get
            {
                return DataProvider.Team.Id;
            }
        }

        public override string Name
        {
            get
            {
                // A missing or whitespace-only name yields null rather than an empty string; any
                // other name is trimmed.
                if (!string.IsNullOrWhiteSpace(DataProvider.Team.Name))
                {
                    return DataProvider.Team.Name.Trim();
                }

                return null;
            }
        }

        /// <summary>
        /// Forwards the call to every sub-view that implements
        /// ITelemetryMonitoringTeamMainSubViewModel; OfType skips the others.
        /// </summary>
        public void AttachToParTimer()
        {
            Items.OfType<ITelemetryMonitoringTeamMainSubViewModel>().ForEach(item => item.AttachToParTimer());
        }

        public void DetachFromParTimer()
        {
            Items.OfType<ITelemetryMonitoringTeamMainSubViewModel>().ForEach(item => item.DetachFromParTimer());
        }

        public override void Invalidate()
        {
            base.Invalidate();

            UpdateAltairSubView();

            // The filter refresh runs after the Altair sub-view update; it is skipped if
            // InitValues or its filtering view model is null.
            if (InitValues != null && InitValues.FilteringViewModel != null)
            {
                InitValues.FilteringViewModel.RefreshFilter();
            }
        }

        protected override void AttachToService(ITelemetryService telemetryService)
        {
            base.AttachToService(telemetryService);

            telemetryService.TeamChanged += TelemetryServiceOnTeamChanged;
            telemetryService.TeamIcmsChanged += TelemetryServiceOnTeamIcmsChanged;
            telemetryService.BaseStationIcmsChanged += TelemetryServiceOnBaseStationIcmsChanged;
            telemetryService.NodeBaseStationsChanged += TelemetryServiceOnNodeBaseStationsChanged;
        }

        protected override void DetachFromService(ITelemetryService telemetryService)
        {
            // This class's handlers are removed before the base detaches its own, which is the
            // reverse of the order in AttachToService.
            telemetryService.TeamChanged -= TelemetryServiceOnTeamChanged;
            telemetryService.TeamIcmsChanged -= TelemetryServiceOnTeamIcmsChanged;
            telemetryService.BaseStationIcmsChanged -= TelemetryServiceOnBaseStationIcmsChanged;
            telemetryService.NodeBaseStationsChanged -= TelemetryServiceOnNodeBaseStationsChanged;

            base.DetachFromService(telemetryService);
        }

        protected override void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
        {
            // Ignores changes to peripherals that belong to none of the provider's ICMs; the
            // constructor's null sender passes straight through.
            if (sender != null && !DataProvider.Items.Any(item => item.Peripherals.Contains(sender)))
            {
                return;
            }

            if (sender != null)
            {
                base.TelemetryServiceOnPeripheralChanged(sender, args);
            }

            UpdateAltairSubView();
        }

        /// <summary>
        /// Turns a base station being added to or removed from a node into an ICM change on that
        /// base station. For example, removing a base station that holds ICMs A and B sends a
        /// Remove event carrying A and B to the ICM handler. Only Add and Remove are handled; every
        /// other action returns without doing anything.
        /// </summary>
        private void TelemetryServiceOnNodeBaseStationsChanged(ITelemetryNode sender, NotifyCollectionChangedEventArgs e)
        {
            IEnumerable<IBaseStation> baseStations = null;

            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                baseStations = e.NewItems.Cast<IBaseStation>();
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                baseStations = e.OldItems.Cast<IBaseStation>();
            }

            if (baseStations == null)
            {
                return;
            }

            baseStations.ForEach(baseStation => TelemetryServiceOnBaseStationIcmsChanged(baseStation, new NotifyCollectionChangedEventArgs(e.Action, baseStation.Icms.ToSyncArray())));
        }

        private void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs e)
        {
            IEnumerable<IIcm> icms = null;

            // NewItems is checked first, so an event that carries both lists is judged only by its
            // added ICMs.
            if (e.NewItems != null)
            {
                icms = e.NewItems.Cast<IIcm>();
            }
            else if (e.OldItems != null)
            {
                icms = e.OldItems.Cast<IIcm>();
            }

            if (icms == null)
            {
                return;
            }

            // Checks the team's Devices against the ids of the affected ICMs, so the tile is
            // invalidated only when this team is involved.
            if (DataProvider.Team.Devices.ContainsAny(icms.Select(icm => icm.Id)))
            {
                Invalidate();
            }
        }

        private void TelemetryServiceOnTeamIcmsChanged(ITeam sender, NotifyCollectionChangedEventArgs args)
        {
            // The reference comparison means only events raised by this exact team instance count.
            if (ReferenceEquals(sender, DataProvider.Team))
            {
                Invalidate();
            }
        }

        private void TelemetryServiceOnTeamChanged(ITeam sender, PropertyChangedEventArgs args)
        {
            // Only a Name change is forwarded; raising the notification for Name makes the trimmed
            // value be read again.
            if (ReferenceEquals(sender, DataProvider.Team) && args.PropertyName == "Name")
            {
                NotifyOfPropertyChange(() => Name);
            }
        }

        /// <summary>
        /// Keeps at most one Altair sub-view while any ICM has an Altair peripheral: it inserts a
        /// new one at index 1 if none exists, and otherwise invalidates the existing one.
        /// </summary>
        private void UpdateAltairSubView()
        {
            if (DataProvider.Items.Any(item => item.Peripherals.Any(peripheral => peripheral is IAltair)))
            {
                var altairViewModel = Items.OfType<TelemetryMonitoringTeamAltairSubViewModel>().FirstOrDefault();
                if (altairViewModel == null)
                {
                    Items.Insert(1, new TelemetryMonitoringTeamAltairSubViewModel(InitValues, DataProvider));
                }
                else
                {
                    altairViewModel.Invalidate();
                }
            }
            else
            {
                var altairViewModel = Items.OfType<TelemetryMonitoringTeamAltairSubViewModel>().FirstOrDefault();
                if (altairViewModel != null)
                {
                    // If the Altair view is active, activation moves to the first item, the main
                    // sub-view, before the Altair view is removed from Items.
                    if (ActiveItem == altairViewModel)
                    {
                        ActiveItem = Items.FirstOrDefault();
                    }

                    Items.Remove(altairViewModel);
                }
            }
        }
    }
}

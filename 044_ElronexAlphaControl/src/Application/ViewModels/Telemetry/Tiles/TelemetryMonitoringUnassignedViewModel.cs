/*
 * Drives the tile for ICMs that are not assigned to any team. It mirrors the team tile, but it has
 * a fixed Guid.Empty id, a name taken from the resources and a null OrderByField. Any change to
 * the team list or to any base station's ICMs re-runs Invalidate without checking which ICMs are
 * affected. Invalidate refreshes the base state, adds or removes the Altair sub-view depending on
 * whether any provided ICM has an Altair peripheral, and then refreshes the filter.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public class TelemetryMonitoringUnassignedViewModel : TelemetryMonitoringItemConductorViewModelBase<ITelemetryMonitoringUnassignedDataProvider>
    {
        public TelemetryMonitoringUnassignedViewModel(
            ITelemetryMonitoringItemInitValues initValues,
            ITelemetryMonitoringUnassignedDataProvider dataProvider)
            : base(initValues, dataProvider)
        {
            Items.Add(new TelemetryMonitoringUnassignedMainSubViewModel(initValues, dataProvider));
            Items.Add(new TelemetryMonitoringUnassignedStatusSubViewModel(initValues, dataProvider));

            // A null sender only runs the Altair check; unlike the team tile, this constructor
            // does not call Invalidate.
            TelemetryServiceOnPeripheralChanged(null, null);

            // Items[0] is the main sub-view, because the Altair sub-view is always inserted at
            // index 1.
            ActivateItem(Items[0]);
        }

        public override Guid Id
        {
            get
            {
                return Guid.Empty;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.TelemetryTeamNameUnassigned;
            }
        }

        public override string OrderByField
        {
            get
            {
                return null;
            }
        }

        public override void Invalidate()
        {
            base.Invalidate();

            UpdateAltairSubView();

            // The filter refresh is skipped if InitValues or its filtering view model is null.
            if (InitValues != null && InitValues.FilteringViewModel != null)
            {
                InitValues.FilteringViewModel.RefreshFilter();
            }
        }

        protected override void AttachToService(ITelemetryService telemetryService)
        {
            base.AttachToService(telemetryService);

            telemetryService.TeamsChanged += TelemetryServiceOnTeamsChanged;
            telemetryService.BaseStationIcmsChanged += TelemetryServiceOnBaseStationIcmsChanged;
        }

        protected override void DetachFromService(ITelemetryService telemetryService)
        {
            // This class's handlers are removed before the base detaches its own, which is the
            // reverse of the subscription order.
            telemetryService.TeamsChanged -= TelemetryServiceOnTeamsChanged;
            telemetryService.BaseStationIcmsChanged -= TelemetryServiceOnBaseStationIcmsChanged;

            base.DetachFromService(telemetryService);
        }

        protected override void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
        {
            // Ignores changes to peripherals that belong to none of the provided ICMs; a null
            // sender skips the check and the base handler.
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
        /// Invalidates on every team list change, without inspecting the changed teams.
        /// </summary>
        private void TelemetryServiceOnTeamsChanged(ITelemetry sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            Invalidate();
        }

        /// <summary>
        /// Invalidates on an ICM change at any base station, unlike the team tile, which first
        /// filters by its team's devices.
        /// </summary>
        private void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            Invalidate();
        }

        private void UpdateAltairSubView()
        {
            // Inserts the Altair sub-view at index 1 if it is missing and any ICM has an Altair
            // peripheral; if the view already exists, it is invalidated instead.
            if (DataProvider.Items.Any(item => item.Peripherals.Any(peripheral => peripheral is IAltair)))
            {
                var altairViewModel = Items.OfType<TelemetryMonitoringUnassignedAltairSubViewModel>().FirstOrDefault();
                if (altairViewModel == null)
                {
                    Items.Insert(1, new TelemetryMonitoringUnassignedAltairSubViewModel(InitValues, DataProvider));
                }
                else
                {
                    altairViewModel.Invalidate();
                }
            }
            else
            {
                var altairViewModel = Items.OfType<TelemetryMonitoringUnassignedAltairSubViewModel>().FirstOrDefault();
                if (altairViewModel != null)
                {
                    // If the Altair view is active, activation moves to the main sub-view before
                    // the Altair view is removed from Items.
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

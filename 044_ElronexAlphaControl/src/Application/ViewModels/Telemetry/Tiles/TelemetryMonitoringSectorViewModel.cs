#region Using Directives

using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Foundation;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles.Services;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Observer.BaseStationObserver;
using Elronex.AlphaService.Telemetry.Util;

using Elronex.AlphaService.Networking.Peer;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.Library.Extensions;

#endregion

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    /// <summary>
    /// Represents a sector view model for the telemetry function.
    /// </summary>
    public class TelemetryMonitoringSectorViewModel : TelemetryMonitoringItemConductorViewModelBase<ITelemetryMonitoringSectorDataProvider>
    {

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TelemetryMonitoringSectorViewModel"/> class.
        /// </summary>
        /// <param name="initValues">The init values.</param>
        /// <param name="dataProvider">The data provider.</param>
        public TelemetryMonitoringSectorViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringSectorDataProvider dataProvider) : base(initValues, dataProvider)
        {
            // The main section is always the first item; it is activated below as Items[0], so it
            // must be added before anything else.
            Items.Add(new TelemetryMonitoringSectorMainSubViewModel(initValues, dataProvider));
            // Called with null sender and args to run the peripheral refresh once at construction;
            // the handler must therefore tolerate null arguments.
            TelemetryServiceOnPeripheralChanged(null, null);
            ActivateItem(Items[0]);
        }

    #endregion

    #region Properties

        /// <summary>
        /// Gets the unique identifier of the sector.
        /// </summary>
        /// <value>
        /// The unique identifier of the sector.
        /// </value>
        public override Guid Id
        {
            get { return DataProvider.Sector.Id;
            }

        }

        /// <summary>
        /// Gets or sets the name of the sector.
        /// </summary>
        /// <value>
        /// The name of the sector.
        /// </value>
        public override string Name
        {
            get // Check if string only has spaces and then return null to see if additional name can be saved
            {
                // Whitespace-only names count as no name, so null is returned and the additional
                // name can still be saved.
                if (!string.IsNullOrWhiteSpace(DataProvider.Sector.Name))
                    return DataProvider.Sector.Name.Trim(); // Trim spaces from the start and end - required for proper sorting
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the field by which this object is ordered by default.
        /// </summary>
        /// <value>
        /// The name of the ordering field.
        /// </value>
        public override string OrderByField
        {
            get
            {
                // The unassigned sector has no default ordering field; every other sector uses the
                // base ordering.
                if (DataProvider is TelemetryMonitoringSectorUnassignedDataProvider)
                {
                    return null;
                }

                return base.OrderByField;
            }
        }

        #endregion

        #region Methods Private

        /// <summary>
        /// Attaches to the telemetry service.
        /// </summary>
        /// <param name="telemetryService">The telemetry service.</param>
        protected override void AttachToService(ITelemetryService telemetryService)
        {
            // The base subscriptions are made first; detaching reverses this and calls the base
            // last.
            base.AttachToService(telemetryService);

            telemetryService.NodeBaseStationsChanged += TelemetryServiceOnNodeBaseStationsChanged;
            telemetryService.BaseStationIcmsChanged += TelemetryServiceOnBaseStationIcmsChanged;

            telemetryService.TeamsChanged += TelemetryServiceOnTeamsChanged;
            telemetryService.TeamIcmsChanged += TelemetryServiceOnTeamIcmsChanged;
            telemetryService.SectorChanged += TelemetryServiceOnSectorChanged;
            telemetryService.SectorIcmsChanged += TelemetryServiceOnSectorIcmsChanged;
            telemetryService.SectorTeamsChanged += TelemetryServiceOnSectorTeamsChanged;
        }

        /// <summary>
        /// Detaches from telemetry service.
        /// </summary>
        /// <param name="telemetryService">The telemetry service.</param>
        protected override void DetachFromService(ITelemetryService telemetryService)
        {

            telemetryService.NodeBaseStationsChanged -= TelemetryServiceOnNodeBaseStationsChanged;
            telemetryService.BaseStationIcmsChanged -= TelemetryServiceOnBaseStationIcmsChanged;

            telemetryService.TeamsChanged -= TelemetryServiceOnTeamsChanged;
            telemetryService.TeamIcmsChanged -= TelemetryServiceOnTeamIcmsChanged;
            telemetryService.SectorChanged -= TelemetryServiceOnSectorChanged;
            telemetryService.SectorIcmsChanged -= TelemetryServiceOnSectorIcmsChanged;
            telemetryService.SectorTeamsChanged -= TelemetryServiceOnSectorTeamsChanged;
            // The base detach runs after this class has removed its own handlers, mirroring the
            // attach order.
            base.DetachFromService(telemetryService);
        }

        /// <summary>
        /// Telemetry services on sector changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnSectorChanged(ISector sender, PropertyChangedEventArgs args)
        {
            // Only a name change of this tile's own sector affects the tile; other sectors and
            // properties are ignored.
            if (sender == DataProvider.Sector && args.PropertyName == nameof(DataProvider.Sector.Name))
            {
                NotifyOfPropertyChange(() => Name);
            }
        }

        /// <summary>
        /// Telemetry services on team ICMS changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnTeamIcmsChanged(ITeam sender, NotifyCollectionChangedEventArgs args)
        {
            // A snapshot is taken before invalidating the provider, because Invalidate rebuilds
            // Items and the old contents would otherwise be lost.
            var oldItems = DataProvider.Items.ToList();
            DataProvider.Invalidate();

            // The tile is refreshed only when the set of device ids actually differs, which avoids
            // a redraw for every team change elsewhere.
            if (!oldItems.EqualsItems(DataProvider.Items, icm => icm.Id))
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Telemetry services on teams changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnTeamsChanged(ITelemetry sender, NotifyCollectionChangedEventArgs args)
        {
            // Same snapshot-and-compare pattern as for team devices: copy, rebuild, refresh only
            // on a difference in ids.
            var oldItems = DataProvider.Items.ToList();
            DataProvider.Invalidate();

            if (!oldItems.EqualsItems(DataProvider.Items, icm => icm.Id))
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Telemetry services on base station ICMS changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnBaseStationIcmsChanged(IBaseStation sender, NotifyCollectionChangedEventArgs args)
        {
            // Same snapshot-and-compare pattern: a base station's device list change may move
            // devices into or out of this sector.
            var oldItems = DataProvider.Items.ToList();
            DataProvider.Invalidate();

            if (!oldItems.EqualsItems(DataProvider.Items, icm => icm.Id))
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Telemetry services on node base stations changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnNodeBaseStationsChanged(ITelemetryNode sender, NotifyCollectionChangedEventArgs args)
        {
            // Same snapshot-and-compare pattern, applied when a node gains or loses base stations.
            var oldItems = DataProvider.Items.ToList();
            DataProvider.Invalidate();

            if (!oldItems.EqualsItems(DataProvider.Items, icm => icm.Id))
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Telemetries the service on sector ICMS changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnSectorIcmsChanged(ISector sender, NotifyCollectionChangedEventArgs args)
        {
            // The unassigned sector refreshes on any sector's device change, since a device
            // leaving any sector may become unassigned.
            if (sender == DataProvider.Sector || (DataProvider.Sector.Id == global::Elronex.A2.Core.Telemetry.TelemetryService.UnassignedSectorId))
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Telemetries the service on sector teams changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void TelemetryServiceOnSectorTeamsChanged(ISector sender, NotifyCollectionChangedEventArgs args)
        {
            // As with devices, the unassigned sector refreshes for every sector's team change.
            if (sender == DataProvider.Sector || (DataProvider.Sector.Id == global::Elronex.A2.Core.Telemetry.TelemetryService.UnassignedSectorId))
            {
                Invalidate();
            }
        }

    #endregion

    }

}

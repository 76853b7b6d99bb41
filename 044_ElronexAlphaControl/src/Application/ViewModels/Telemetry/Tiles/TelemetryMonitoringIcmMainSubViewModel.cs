/*
 * Supplies the main detail tile for one ICM. Its Id and firefighter name come straight from the
 * data provider's ICM, while its sector name is cached and refreshed from the telemetry service.
 * On top of the base subscriptions, it listens to sector list, sector and sector membership
 * events, and each of these recomputes the sector name. Name changes are announced only when the
 * provider's ICM reports a FirefighterName change, before the event is passed to the base handler.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    [Export(typeof (ITelemetryMonitoringIcmMainSubViewModel))]
    [View(ViewType = typeof(TileDetailsMainView))]
    public class TelemetryMonitoringIcmMainSubViewModel : TelemetryMonitoringMainSubViewModel<ITelemetryMonitoringSingleIcmDataProvider>,
        ITelemetryMonitoringIcmMainSubViewModel
    {
        /// <summary>
        /// Cached sector name, which is null when the ICM belongs to no sector; it changes only
        /// through UpdateSectorName.
        /// </summary>
        string _sector;

        [ImportingConstructor]
        public TelemetryMonitoringIcmMainSubViewModel(
            ITelemetryMonitoringItemInitValues initValues,
            ITelemetryMonitoringSingleIcmDataProvider dataProvider)
            : base(initValues, dataProvider)
        {
            this.UpdateRadioLinkStates();
            this.UpdatePeripherals();
            // Fills the cached sector before any sector event arrives.
            this.UpdateSectorName();
        }
         #region ITelemetryMonitoringDeviceMainSubViewModel Members

        public override Guid Id
        {
            get { return this._dataProvider.Icm.Id; }
        }

        public override String Name
        {
            get { return this._dataProvider.Icm.FirefighterName; }
        }

        public override string Sector
        {
            get { return this._sector; }
        }

        #endregion

        #region Dispose

        public override void Dispose(Boolean disposing, Boolean disposed)
        {
            base.Dispose(disposing, disposed);
        }

        #endregion

        #region private Methods

        protected override void AttachToService(ITelemetryService telemetryService)
        {
            base.AttachToService(telemetryService);
            telemetryService.SectorsChanged += this.TelemetryServiceOnSectorsChanged;
            telemetryService.SectorChanged += this.TelemetryServiceOnSectorChanged;
            telemetryService.SectorIcmsChanged += this.TelemetryServiceOnSectorIcmsChanged;
        }

        protected override void DetachFromService(ITelemetryService telemetryService)
        {
            base.DetachFromService(telemetryService);
            telemetryService.SectorsChanged -= this.TelemetryServiceOnSectorsChanged;
            telemetryService.SectorChanged -= this.TelemetryServiceOnSectorChanged;
            telemetryService.SectorIcmsChanged -= this.TelemetryServiceOnSectorIcmsChanged;
        }

        protected override void TelemetryServiceOnIcmChanged(IIcm sender, PropertyChangedEventArgs args)
        {
            // Compares by reference, so only this tile's ICM, and only a change to its
            // FirefighterName property, causes a Name notification.
            if (sender == _dataProvider.Icm && args.PropertyName == "FirefighterName")
            {
                NotifyOfPropertyChange(() => Name);
            }

            base.TelemetryServiceOnIcmChanged(sender, args);
        }

        /// <summary>
        /// Any membership change in any sector may move this ICM, so the name is recomputed without
        /// checking the sender.
        /// </summary>
        private void TelemetryServiceOnSectorIcmsChanged(ISector sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateSectorName();
        }

        private void TelemetryServiceOnSectorsChanged(ITelemetry sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            UpdateSectorName();
        }


        private void TelemetryServiceOnSectorChanged(ISector sender, PropertyChangedEventArgs args)
        {
            UpdateSectorName();
        }

        private void UpdateSectorName()
        {
            var sector = this._telemetryService.GetSectorOfIcm(this._dataProvider.Icm);
            var sectorName = sector == null ? null : sector.Name;
            // Raises Sector only on an actual change. String inequality compares by value, so the
            // same name coming from a different sector object stays silent, while leaving all
            // sectors (a name becoming null) raises it.
            if (this._sector != sectorName)
            {
                this._sector = sectorName;
                NotifyOfPropertyChange(() => Sector);
            }
        }

        #endregion
    }
}

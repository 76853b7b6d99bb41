/*
 * Drives the context popup for a base station tile. Open stores the tile item, refreshes every
 * binding and shows the popup. Each action resolves the live base station by the item's Id from
 * the telemetry service. It then either narrows the monitoring filter to that station and
 * publishes a show-monitoring message, or publishes an edit message carrying names taken from the
 * tile. Both actions finish by closing, which clears the item. Editing is refused during replay or
 * while the edit shell already holds an edit view model.
 */
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.Library;
using System.Linq;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups
{
    public class TelemetryBaseStationContextViewModel : TelemetryContextViewModelBase
    {
        public TelemetryBaseStationContextViewModel(IEditShell editShell, IServiceLocator serviceLocator, ITelemetryService telemetryService) : base(serviceLocator, telemetryService)
        {
            _editShell = editShell;
        }

        public ITelemetryMonitoringItemViewModel Item { get; set; }

        public void Open(ITelemetryMonitoringItemViewModel item)
        {
            Item = item;
            // An empty property name signals that all properties changed, so CanEditSelectedItem
            // and other bindings are re-read for the new item.
            NotifyOfPropertyChange(string.Empty);

            IsOpen = true;
        }

        public override void Close()
        {
            base.Close();
            // Cleared after the base close, so CurrentItem yields null until the next Open.
            Item = null;
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            _editShell = null;

            base.Dispose(disposing, disposed);
            
            Item = null;
        }

        #region Public Interface

        public bool CanEditSelectedItem
        {
            get
            {
                // Edits are refused whenever the telemetry service is a replay.
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }

                return !IsEditing && CurrentItem != null;
            }
        }
        
        public void ViewBaseStationDetails()
        {
            if( CurrentItem == null ) { return; }

            _telemetryService.MonitoringFilter.FilterType = ViewStateType.Custom;
            _telemetryService.MonitoringFilter.ClearBaseStations();
            _telemetryService.MonitoringFilter.ClearSectors();
            // The filter is switched to Custom and emptied of base stations and sectors before
            // this station is added, so the monitoring view shows only this station.
            _telemetryService.MonitoringFilter.AddMonitoring(CurrentItem);
            Messenger.Publish(new TelemetryShowMonitoringMessage());

            Close();
        }

        public void EditSelectedItem()
        {
            if (CanEditSelectedItem)
            {
                var baseStation = CurrentItem;
                var baseStationViewModel = Item as TelemetryMonitoringBaseStationViewModel;

                if (baseStation != null)
                {
                    Messenger.Publish(new TelemetryBaseStationEditMessage 
                    {
                        BaseStation = baseStation,
                        BaseStationName = baseStationViewModel.Name,
                        OriginalComputerName = baseStationViewModel.OriginalComputerName,
                        ComputerName = baseStationViewModel.ComputerName
                    });
                }
            }

            // Closes whether or not the edit message was published.
            Close();
        }

        #endregion
        #region Fields

        private IEditShell _editShell;

        #endregion

        #region Properties

        /// <summary>
        /// Looked up by Id on every read. If the service no longer lists a station with that Id,
        /// this is null and both actions do nothing but close.
        /// </summary>
        private IBaseStation CurrentItem { get { return Item == null ? null : _telemetryService.BaseStations.FirstOrDefault(baseStation => baseStation.Id == Item.Id); } }

        /// <summary>
        /// True while the shared edit shell holds an edit view model. Once Dispose nulls the shell,
        /// this reads false.
        /// </summary>
        private bool IsEditing { get { return _editShell != null && _editShell.EditViewModel != null; } }

        #endregion
    }
}

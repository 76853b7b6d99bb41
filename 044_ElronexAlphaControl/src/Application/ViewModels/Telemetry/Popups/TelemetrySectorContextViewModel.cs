/*
 * Drives the context popup for a sector tile. Open stores the tile item, refreshes all bindings
 * and shows the popup. Every Can property returns false during replay. Edit, delete and attach
 * work on the live ISector found by Id in the telemetry service. The evacuation actions set
 * Evacuation on the ICM items of the tile's data provider: eligible items go to REQUESTED, items
 * able to confirm go to CONFIRMED, and CONFIRMED items go back to NONE. All actions except
 * ViewSectorDetails close the popup unconditionally, and closing clears Sector. The messenger
 * subscription made in the constructor is removed in Dispose.
 */
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups
{
    public class TelemetrySectorContextViewModel : TelemetryContextViewModelBase, Caliburn.Micro.IHandle<SettingsChangedMessage>
    {
        public TelemetrySectorContextViewModel(IEditShell editShell, IServiceLocator serviceLocator, ITelemetryService telemetryService) : base(serviceLocator, telemetryService)
        {
            _editShell = editShell;

            // Registers this instance for SettingsChangedMessage through its IHandle
            // implementation.
            Messenger.Subscribe(this);

            LoadSettings();
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            _editShell = null;

            // Undoes the constructor's subscription, so a disposed instance receives no further
            // messages.
            Messenger.Unsubscribe(this);

            base.Dispose(disposing, disposed);

            Sector = null;
        }

        public ITelemetryMonitoringItemViewModel Sector { get; set; }

        /// <summary>
        /// Null while no sector is open.
        /// </summary>
        public string SectorName { get { return Sector == null ? null : Sector.Name; } }

        public IEnumerable<IIcm> AttachableBeepers
        {
            get
            {
                // An empty sequence is returned when the sector is not open or no longer in the
                // service, which also makes CanAttachBeeperToSelectedItem false.
                if (AffectedSector() == null)
                {
                    return Enumerable.Empty<IIcm>();
                }

                // Takes every ICM not already in the sector and keeps only IAlphaScout units with
                // NORMAL function and no team, sorted by firefighter name. Example: with four
                // scouts, where one is in this sector and one is in a team, two remain as
                // candidates.
                return _telemetryService.Icms
                                        .Except(_telemetryService.GetIcmsOfSector(AffectedSector()))
                                        .OfType<IAlphaScout>()
                                        .Where(icm => icm.Function == TelemetryStateIcmFunction.NORMAL)
                                        .Where(icm => _telemetryService.GetTeamOfIcm(icm) == null)
                                        .OrderBy(icm => icm.FirefighterName);
            }
        }

        #region Helper methods ...

        private void LoadSettings()
        {
            var settings = _serviceLocator.Resolve<ISettings>().Read<TelemetrySettings>(new TelemetrySettings());
        }

        #endregion

        #region Public Interface

        public void Open(ITelemetryMonitoringItemViewModel sector)
        {
            Sector = sector;
            NotifyOfPropertyChange(string.Empty);

            IsOpen = true;
        }

        public override void Close()
        {
            base.Close();
            Sector = null;
        }


        
        public bool CanEvacuateSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }

                // A tile that is not a TelemetryMonitoringSectorViewModel makes the ?. chain null,
                // and ?? turns that into false.
                return (Sector as TelemetryMonitoringSectorViewModel)?.DataProvider.Items.Any(icm => icm.CanEvacuate) ?? false;
            }
        }

        public bool CanAttachBeeperToSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }

                return AttachableBeepers.Any();
            }
        }

        public bool CanEvacuateConfirmSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }

                return (Sector as TelemetryMonitoringSectorViewModel)?.DataProvider.Items.Any(icm => icm.CanConfirmEvacuation) ?? false;
            }
        }

        public bool CanEvacuateResetSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }

                // Reset is offered only once at least one item has reached CONFIRMED.
                return (Sector as TelemetryMonitoringSectorViewModel)?.DataProvider.Items.Any(icm => icm.Evacuation == TelemetryStateIcmEvacuation.CONFIRMED) ?? false;
            }
        }

        public bool CanEditSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }

                return !IsEditing && AffectedSector() != null;
            }
        }

        public bool CanDeleteSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }

                // Uses the same rule as editing: the sector must still exist in the service and no
                // edit may be in progress.
                return !IsEditing && AffectedSector() != null;
            }
        }


        public void ViewSectorDetails()
        {
            // For the unassigned sector Id, a new Sector carrying only that Id is handed to the
            // filter instead of looking one up in Sectors. If the lookup finds nothing, Close is
            // skipped and the popup stays open.
            var sector = Sector.Id == TelemetryService.UnassignedSectorId ? new Sector {Id = TelemetryService.UnassignedSectorId} : AffectedSector();

            if (sector != null)
            {
                _telemetryService.MonitoringFilter.FilterType = ViewStateType.Custom;
                _telemetryService.MonitoringFilter.ClearBaseStations();
                _telemetryService.MonitoringFilter.ClearSectors();
                _telemetryService.MonitoringFilter.AddMonitoring(sector);
                Messenger.Publish(new TelemetryShowMonitoringMessage());

                Close();
            }
        }

        public void EvacuateSelectedItem()
        {
            // Only items whose CanEvacuate is true become REQUESTED. All other items keep their
            // current state.
            if (CanEvacuateSelectedItem)
            {
                (Sector as TelemetryMonitoringSectorViewModel)?.DataProvider.Items
                        .Where(icm => icm.CanEvacuate)
                        .ForEach(icm => icm.Evacuation = TelemetryStateIcmEvacuation.REQUESTED);
            }

            Close();
        }

        public void AttachSelectedItemToSector(IIcm icm)
        {
            // The sector is re-resolved by Id, so MoveIcmToSector receives the service's current
            // ISector. A null icm is ignored.
            if (CanAttachBeeperToSelectedItem && icm != null && AffectedSector() != null)
            {
                _telemetryService.MoveIcmToSector(icm, AffectedSector());
            }

            Close();
        }

        public void EvacuateConfirmSelectedItem()
        {
            // Items whose CanConfirmEvacuation is true become CONFIRMED.
            if (CanEvacuateConfirmSelectedItem)
            {
                (Sector as TelemetryMonitoringSectorViewModel)?.DataProvider.Items
                        .Where(icm => icm.CanConfirmEvacuation)
                        .ForEach(icm => icm.Evacuation = TelemetryStateIcmEvacuation.CONFIRMED);
            }
            Close();
        }

        public void EvacuateResetSelectedItem()
        {
            // Only CONFIRMED items are set back to NONE. REQUESTED items are left as they are.
            if (CanEvacuateResetSelectedItem)
            {
                (Sector as TelemetryMonitoringSectorViewModel)?.DataProvider.Items
                    .Where(icm => icm.Evacuation == TelemetryStateIcmEvacuation.CONFIRMED)
                    .ForEach(icm => icm.Evacuation = TelemetryStateIcmEvacuation.NONE);
            }

            Close();
        }

        public void DeleteSelectedItem()
        {
            if (CanDeleteSelectedItem)
            {
                var sector = AffectedSector();

                if (sector != null)
                {
                    _telemetryService.RemoveSector(sector);
                }
            }

            Close();
        }

        public void EditSelectedItem()
        {
            if (CanEditSelectedItem)
            {
                var sector = AffectedSector();

                if (sector != null)
                {
                    // The message carries only the live sector. Unlike the base station popup, no
                    // names are copied from the tile.
                    Messenger.Publish(new TelemetrySectorEditMessage {Sector = sector});
                }
            }

            Close();
        }

        #endregion

        #region Messages

        /// <summary>
        /// Satisfies IHandle&lt;SettingsChangedMessage&gt; with an empty body. It is virtual, so
        /// subclasses may react to settings changes.
        /// </summary>
        public virtual void Handle(SettingsChangedMessage message)
        {
        }

        #endregion

        #region Fields

        private IEditShell _editShell;

        #endregion

        #region Properties

        /// <summary>
        /// Queried afresh on each call, so every Can property and action sees the current contents
        /// of Sectors. Returns null when no sector is open or its Id is no longer listed.
        /// </summary>
        private ISector AffectedSector()
        {
            return Sector == null 
                   ? null 
                   : _telemetryService.Sectors.FirstOrDefault(sector => sector.Id == Sector.Id);
        }

        /// <summary>
        /// True while the edit shell holds an edit view model. It reads false after Dispose nulls
        /// the shell.
        /// </summary>
        private bool IsEditing { get { return _editShell != null && _editShell.EditViewModel != null; } }

        #endregion
    }
}

/*
 * Drives the context popup for one monitoring tile. Open stores the tile, re-raises every property
 * and shows the popup. Each action method then re-checks its Can guard, acts on the telemetry
 * service or the device, and closes the popup; the one exception is an unparsable incident state.
 * The device behind the tile is looked up in the service by Id on every read, so guards and
 * actions see the current device, or null once it is gone. The guards weigh the device kind
 * (virtual, scout, other physical), incident and evacuation state, global settings and any running
 * edit. Many of them refuse during a replay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Elronex.A2.Core;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.MVVMHelper.Shell;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Support;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups
{
    public class TelemetryIcmContextViewModel
        : TelemetryContextViewModelBase
    {
        /// <summary>
        /// Only its EditViewModel is consulted, to tell whether an edit is already running; the
        /// field is dropped on dispose.
        /// </summary>
        private IEditShell _editShell;

        public TelemetryIcmContextViewModel(
            IEditShell editShell,
            IServiceLocator serviceLocator,
            ITelemetryService telemetryService)
            : base(serviceLocator, telemetryService)
        {
            _editShell = editShell;
        }

        /// <summary>
        /// The tile the popup was opened for; Open sets it, and Close and Dispose clear it.
        /// </summary>
        public ITelemetryMonitoringItemViewModel Icm { get; set; }

        private IIcm CurrentIcm
        {
            get
            {
                if (Icm != null)
                {
                    // The Id is matched against the service's current list on each access. A
                    // removed device yields null, and repeated reads within one guard search again
                    // each time.
                    return _telemetryService.Icms.FirstOrDefault(icm => icm.Id == Icm.Id);
                }
                return null;
            }
        }

        private bool IsEditing
        {
            // While this is true, the delete, edit and move guards refuse.
            get { return _editShell != null && _editShell.EditViewModel != null; }
        }

        public string IcmName { get { return Icm == null ? null : Icm.Name; } }

        public IEnumerable<ITeam> MoveToTargetTeams
        {
            get
            {
                // The iterator body runs lazily, each time a binding enumerates it. Example:
                // legacy teams C, A, B with the device in B yield the unassigned entry, then A and
                // C. A device in no team yields A, B, C with no unassigned entry.
                IIcm currentIcm = CurrentIcm;
                List<ITeam> teams = _telemetryService.MonitoringFilter.ApplyLegacyOnly().ToList();

                // fetch own team
                ITeam ownTeam = teams.FirstOrDefault(t => t.Devices.Contains(currentIcm.Id));

                // and remove it from the full list
                if (ownTeam != null)
                {
                    teams.Remove(ownTeam);

                    // return "Not assigned" if icm has a team
                    yield return new Team
                    {
                        Id = Guid.Empty,
                        Name = Properties.Resources.TelemetryTeamNameUnassigned
                    };
                }

                // return others
                foreach (ITeam team in teams.OrderBy(t => t.Name))
                {
                    yield return team;
                }
            }
        }

        public IEnumerable<ISector> MoveToTargetSectors
        {
            get
            {
                // Same shape as MoveToTargetTeams, but over all sectors, using the service's
                // sector lookup for the device. Removal works only if the returned sector equals
                // an entry of the list.
                var currentIcm = CurrentIcm;
                var sectors = _telemetryService.Sectors.ToList();
                var ownSector = _telemetryService.GetSectorOfIcm(currentIcm);
                if (ownSector != null)
                {
                    sectors.Remove(ownSector);
                    yield return new Sector
                    {
                        Id = Guid.Empty,
                        Name = Properties.Resources.TelemetrySectorNameUnassigned
                    };
                }

                foreach (ISector sector in sectors.OrderBy(t => t.Name))
                {
                    yield return sector;
                }
            }
        }

        public void Open(ITelemetryMonitoringItemViewModel icm)
        {
            Icm = icm;
            // Notifying with an empty name tells bindings that every property changed. All guards
            // and target lists are therefore re-read for the new tile before IsOpen shows the
            // popup.
            NotifyOfPropertyChange(string.Empty);
            IsOpen = true;
        }

        public override void Close()
        {
            // The popup is hidden before the tile is cleared. After this CurrentIcm is null, and
            // guards that need a device return false.
            base.Close();
            Icm = null;
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            // The edit shell is dropped before the base disposal and the tile reference after it.
            _editShell = null;
            base.Dispose(disposing, disposed);

            Icm = null;
        }

        public bool CanEvacuateSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                // Requesting evacuation needs both the device's permission and the
                // single-evacuation global setting. The setting is resolved anew on every read.
                IIcm icm = CurrentIcm;
                return
                    icm != null && icm.CanEvacuate &&
                    _serviceLocator.Resolve<IGlobalSettingMapper>().IsSingleEvacuationEnabled;
            }
        }

        public bool CanEvacuateConfirmSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                IIcm icm = CurrentIcm;
                return
                    icm != null && icm.CanConfirmEvacuation &&
                    _serviceLocator.Resolve<IGlobalSettingMapper>().IsSingleEvacuationEnabled;
            }
        }

        public bool CanEvacuateResetSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                // Reset is offered only for a CONFIRMED evacuation. Unlike request and confirm, it
                // ignores the global setting.
                IIcm icm = CurrentIcm;
                return icm != null && icm.Evacuation == TelemetryStateIcmEvacuation.CONFIRMED;
            }
        }
        
        public bool CanChangeIncidentStatus
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                // Outside replay, a virtual device can always change status and a physical one
                // decides by its own check. Any other kind, or no device, gets false.
                if (CurrentIcm is IVirtualIcm)
                {
                    return true;
                }

                var icm = CurrentIcm as IPhysicalIcm;
                return icm != null && icm.CanChangeTelemetricIncidentStatus();
            }
        }
      
        public bool IsAdditionalDevicesEnabled
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                // Only the replay check and the global setting decide this; the device is not
                // consulted.
                return _serviceLocator.Resolve<IGlobalSettingMapper>().IsAdditionalDevicesEnabled;
            }
        } 

        public bool CanSetStartBreathing
        {
            get
            {
                // A virtual device always qualifies, a scout only as a companion with a manually
                // attached cylinder. Anything else, including no device, does not.
                if (CurrentIcm is IVirtualIcm)
                {
                    return true;
                }

                var icm = CurrentIcm as IAlphaScout;
                return icm != null && icm.IsCompanionWithManuallyAttachedCylinder;
            }
        }

        public bool CanSetOnLocation
        {
            get
            {
                if (CurrentIcm == null)
                {
                    return false;
                }

                if (CurrentIcm is IVirtualIcm)
                {
                    return true;
                }

                var icm = CurrentIcm as IAlphaScout;
                if (icm != null)
                {
                    return icm.IsCompanionWithManuallyAttachedCylinder;
                }

                // For other physical devices, allowed only while the incident state is still
                // before OnLocation in enum order, so reordering IcmIncidentState
                // changes this rule.
                return ((int)(CurrentIcm.IncidentState)) < ((int)IcmIncidentState.OnLocation);
            }
        }

        public bool CanSetFinished
        {
            get
            {
                // Only virtual devices can be set to finished.
                if (CurrentIcm is IVirtualIcm)
                {
                    return true;
                }

                return false;
            }
        }

        public bool CanDeleteSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                if (IsEditing)
                    return false;

                // A scout is blocked only when its logon is COMPLETED and its State is 0; either
                // one differing makes it deletable. Virtual devices are always deletable, other
                // physical kinds never.
                var icm = CurrentIcm as IAlphaScout;
                if (icm != null)
                {
                    return icm.LogonState != TelemetryStateIcmLogonState.COMPLETED || icm.State != 0;
                }

                if (CurrentIcm is IVirtualIcm)
                {
                    return true;
                }

                return false;
            }
        }

        public bool CanEditSelectedItem
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                return !IsEditing && CurrentIcm != null;
            }
        }

        public bool CanEditCurrentPressure
        {
            get
            {
                if (!CanEditSelectedItem)
                    return false;

                // A device without a cylinder peripheral has no pressure to edit.
                if(CurrentIcm.Peripherals.FirstOfTypeOrNull<ICylinder>() == null)
                    return false;

                // Pressure can only be edited from Activated onward in enum order, and only where
                // it is not measured live: virtual wearers, manual-cylinder companions, or scouts
                // whose link is lost.
                if(((int)(CurrentIcm.IncidentState)) < ((int)IcmIncidentState.Activated)) return false;

                // && binds tighter than ||, so a virtual device passes alone. A scout additionally
                // needs the manual cylinder or a lost link.
                return CurrentIcm is IVirtualIcm ||
                       CurrentIcm is IAlphaScout &&
                       (((IAlphaScout)CurrentIcm).IsCompanionWithManuallyAttachedCylinder ||
                        CurrentIcm.HasLostLink);
            }
        }

        public bool CanMoveSelectedItemToTeam
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                // Only the team count and a running edit matter here; the selected device is not
                // consulted, even when it is null.
                List<ITeam> teams = _telemetryService.MonitoringFilter.ApplyLegacyOnly().ToList();

                return !IsEditing && teams.Any();
            }
        }

        public bool CanMoveSelectedItemToSector
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                var icm = CurrentIcm;
                // Sector moves are offered only for a device that sits in no team, and only while
                // at least one sector exists.
                return icm != null && !IsEditing && _telemetryService.GetTeamOfIcm(icm) == null && _telemetryService.SectorCount > 0;
            }
        }

        public bool CanMoveSelectedItemToSectorOnly
        {
            get
            {
                // These three split the two move guards into exclusive cases for the menu.
                // Example: teams exist and the device is in a team, so team is true and sector
                // false, making only TeamOnly true. When both guards are false, all three are
                // false.
                return !CanMoveSelectedItemToTeam && CanMoveSelectedItemToSector;
            }
        }

        public bool CanMoveSelectedItemToTeamOnly
        {
            get
            {
                return CanMoveSelectedItemToTeam && !CanMoveSelectedItemToSector;
            }
        }

        public bool CanMoveSelectedItemToTeamOrSector
        {
            get
            {
                return CanMoveSelectedItemToTeam && CanMoveSelectedItemToSector;
            }
        }
        public bool CanShowGasValuesOfSelectedItem
        {
            get
            {
                // Applies only to ICM tiles whose items include an Altair sub-tile that is not yet
                // the active item.
                var tile = Icm as TelemetryMonitoringIcmViewModel;
                if (tile != null)
                {
                    var altairSubTile = tile.Items.FirstOfTypeOrNull<TelemetryMonitoringItemAltairSubViewModel>();
                    return altairSubTile != null && tile.ActiveItem != altairSubTile;
                }
                return false;
            }
        }

        public bool CanStartManualPressureCalculation
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                // Start and stop mirror each other. A virtual device is judged by StartedAt, a
                // companion scout with a manual cylinder by StartBreathingRecognizedAt. No value
                // offers start; a value offers stop.
                var icm = CurrentIcm as IVirtualIcm;
                if (icm != null)
                {
                    return !icm.StartedAt.HasValue;
                }
                var icmAlphaScout = CurrentIcm as IAlphaScout;
                if (icmAlphaScout != null && icmAlphaScout.IsCompanionWithManuallyAttachedCylinder)
                {
                    return !icmAlphaScout.StartBreathingRecognizedAt.HasValue;
                }
                return false;
            }
        }

        public bool CanStopManualPressureCalculation
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                    return false;

                var icm = CurrentIcm as IVirtualIcm;
                if (icm != null)
                {
                    return icm.StartedAt.HasValue;
                }
                var icmAlphaScout = CurrentIcm as IAlphaScout;
                if (icmAlphaScout != null && icmAlphaScout.IsCompanionWithManuallyAttachedCylinder)
                {
                    return icmAlphaScout.StartBreathingRecognizedAt.HasValue;
                }
                return false;
            }
        }
        
        public void StartManualPressureCalculation()
        {
            if (CanStartManualPressureCalculation)
            {
                // The kind test repeats the guard's, so only those two kinds reach StartBreathing,
                // stamped with the service's system time.
                if (CurrentIcm is IVirtualIcm || CurrentIcm is IAlphaScout && ((IAlphaScout) CurrentIcm).IsCompanionWithManuallyAttachedCylinder)
                {
                    CurrentIcm.StartBreathing(_telemetryService.SystemTime);
                }
            }

            Close();
        }

        public void StopManualPressureCalculation()
        {
            if (CanStopManualPressureCalculation)
            {
                if (CurrentIcm is IVirtualIcm || CurrentIcm is IAlphaScout && ((IAlphaScout)CurrentIcm).IsCompanionWithManuallyAttachedCylinder)
                {
                    // Stopping needs no time stamp; only the device call is made.
                    CurrentIcm.StopBreathing();
                }
            }

            Close();
        }

        public void MoveSelectedItemToTeam(ITeam targetTeam)
        {
            // The guard is evaluated again at click time, so a move that is no longer allowed does
            // nothing, yet the popup still closes.
            if (CanMoveSelectedItemToTeam)
            {
                IIcm icm = CurrentIcm;
                // The target may be the placeholder team with Id Guid.Empty from
                // MoveToTargetTeams; it is passed to the service unchanged.
                _telemetryService.MoveIcmToTeam(icm, targetTeam);
            }

            Close();
        }

        public void MoveSelectedItemToSector(ISector targetSector)
        {
            if (CanMoveSelectedItemToSector)
            {
                IIcm icm = CurrentIcm;
                _telemetryService.MoveIcmToSector(icm, targetSector);
            }

            Close();
        }

        public void EvacuateSelectedItem()
        {
            if (CanEvacuateSelectedItem)
            {
                // The evacuation state is set directly on the device. This method requests, the
                // next one confirms, and the one after resets to NONE.
                CurrentIcm.Evacuation = TelemetryStateIcmEvacuation.REQUESTED;
            }

            Close();
        }

        public void EvacuateConfirmSelectedItem()
        {
            if (CanEvacuateConfirmSelectedItem)
            {
                CurrentIcm.Evacuation = TelemetryStateIcmEvacuation.CONFIRMED;
            }

            Close();
        }

        public void EvacuateResetSelectedItem()
        {
            if (CanEvacuateResetSelectedItem)
            {
                CurrentIcm.Evacuation = TelemetryStateIcmEvacuation.NONE;
            }

            Close();
        }

        public void DeleteSelectedItem()
        {
            if (CanDeleteSelectedItem)
            {
                IIcm icm = CurrentIcm;
                if (icm != null)
                {
                    // Removal goes through the service, not through the device itself.
                    _telemetryService.RemoveIcm(icm);
                }
            }

            Close();
        }

        public void ChangeIncidentStatus(string incidentState)
        {
            IcmIncidentState state;
            // The state arrives from the view as a string and is parsed by Enum.TryParse, which
            // takes a case-sensitive name or a numeric value. A string that fails to parse returns
            // at once and leaves the popup open.
            if (!Enum.TryParse(incidentState, out state))
            {
                return;
            }

            // The status buttons are enabled by the CanSet properties, which do not check for
            // replay, so a replay is refused here.
            if (_telemetryService is ITelemetryReplay)
            {
                Close();
                return;
            }

            // No Can guard is re-checked here; only the replay test above applies. Virtual and
            // physical devices are set through their own interfaces, and a device of neither kind,
            // or none, stays unchanged.
            var virtualIcm = CurrentIcm as IVirtualIcm;
            if (virtualIcm != null)
            {
                virtualIcm.IncidentState = state;
            }
            else
            {
                var icm = CurrentIcm as IPhysicalIcm;
                if(icm != null)
                    icm.IncidentState = state;
            }

            Close();
        }

        public void AdditionalDevices(string addedDevice)
        {
            // The view's string is mapped to an addable device kind. A null result leaves the
            // device unchanged, but the popup still closes.
            IcmAddableDevices? addableDevice = Elronex.AlphaService.Telemetry.Devices.Handhelds.Icm.IcmAddableDevice(addedDevice);
            AdditionalDevices(addableDevice);
        }

        private void AdditionalDevices(IcmAddableDevices? addableDevice)
        {

            var icm = CurrentIcm;
            if (icm != null && addableDevice.HasValue)
            {
                // This toggles the kind: one already present is removed, otherwise it is added.
                if (CurrentIcm.HasIcmAddableDevice(addableDevice).HasValue)
                    icm.RemoveDevice(addableDevice);
                else
                    icm.AddDevice(addableDevice);
            }

            Close();
        }

        /// <summary>
        /// Each of these checks one fixed kind for a view binding; with no device selected, all of
        /// them report false.
        /// </summary>
        public bool HasIcmAddableTicDevice { get { return HasIcmAddableDevice(IcmAddableDevices.Tic); } }
        public bool HasIcmAddableEscapeDevice { get { return HasIcmAddableDevice(IcmAddableDevices.Escape); } }
        public bool HasIcmAddableSecondmanDevice { get { return HasIcmAddableDevice(IcmAddableDevices.Secondman); } }
        public bool HasIcmAddablePortableDevice { get { return HasIcmAddableDevice(IcmAddableDevices.Portable); } } 

        private bool HasIcmAddableDevice(IcmAddableDevices? addableDevice)
        {
            var icm = CurrentIcm;
            if (icm == null)
                return false;

            if (addableDevice.HasValue)
                return icm.HasIcmAddableDevice(addableDevice) != null;

            return false;
        }

        public void ShowGasValuesOfSelectedItem()
        {
            var tile = Icm as TelemetryMonitoringIcmViewModel;
            if (tile != null)
            {
                var altairSubTile = tile.Items.FirstOfTypeOrNull<TelemetryMonitoringIcmAltairSubViewModel>();
                if (altairSubTile != null && tile.ActiveItem != altairSubTile)
                {
                    // The tile's active item is switched to the gas-value sub-tile, and only when
                    // it is not already active.
                    tile.ActivateItem(altairSubTile);
                }
            }

            Close();
        }

        public void EditSelectedItem()
        {
            if (CanEditSelectedItem)
            {
                IIcm icm = CurrentIcm;
                if (icm != null)
                {
                    // A request carrying the device is published on the event aggregator. Its
                    // subscribers perform the edit, and this popup only closes.
                    Messenger.Publish(new TelemetryPersonEditMessage
                                          {
                                              Icm = icm
                                          });
                }
            }

            Close();
        }

        public void EditCurrentPressure()
        {
            if (CanEditCurrentPressure)
            {
                IIcm icm = CurrentIcm;
                if (icm != null)
                {
                    // Pressure edits travel the same way as person edits, with their own message
                    // type.
                    Messenger.Publish(new TelemetryPersonEditPressureMessage
                    {
                        Icm = icm
                    });
                }
            }

            Close();
        }
    }
}

using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.A2.Core.Telemetry;
using Elronex.Library.Extensions;
using Elronex.Library;
using Elronex.Library.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups
{
    /// <summary>
    /// View model for the context menu of the Team monitoring options in the telemetry tab.
    /// </summary>
    /// <seealso cref="TelemetryContextViewModelBase" />
    ///  <seealso cref="IHandle" />
    public class TelemetryTeamContextViewModel : TelemetryContextViewModelBase, IHandle<SettingsChangedMessage>
    {

        private DisplayTimerType _displayTimerType;
        private IEditShell _editShell;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelemetryTeamContextViewModel"/> class.
        /// </summary>
        /// <param name="editShell">The shell containing the edit page.</param>
        /// <param name="serviceLocator">The dependency injection container.</param>
        /// <param name="telemetryService">The telemetry service.</param>
        public TelemetryTeamContextViewModel(IEditShell editShell, IServiceLocator serviceLocator, ITelemetryService telemetryService)
            : base(serviceLocator, telemetryService)
        {
            _editShell = editShell;

            // Subscribing here requires the Unsubscribe in Dispose, otherwise the messenger keeps
            // this instance alive and keeps delivering settings changes.
            Messenger.Subscribe(this);

            LoadSettings();
        }

        /// <summary>
        /// Disposes all resources.
        /// </summary>
        /// <param name="disposing">True, if the resources are to be disposed explicitly, otherwise false.</param>
        /// <param name="disposed">True, if this instance has already been disposed, otherwise false.</param>
        public override void Dispose(bool disposing, bool disposed)
        {
            // Team is cleared after base disposal, so anything base.Dispose does can still see the
            // current team.
            _editShell = null;

            Messenger.Unsubscribe(this);

            base.Dispose(disposing, disposed);

            Team = null;
        }


        /// <summary>
        /// Gets or sets the view model for the respectively affected (monitoring) team.
        /// </summary>
        /// <value>
        /// The team.
        /// </value>
        public ITelemetryMonitoringItemViewModel Team { get; set; }

        /// <summary>
        /// Gets the name of the team.
        /// This is specifically made for the landscape and tile view. Binding with Team Name caused performance issues
        /// in landscape view. As landscape and tile view is just seen for the unassigned TelemetryMonitoringItem
        /// we only need the name of this view. Additionally using this as binding by using the existing Team property
        /// does not refresh the view when the name of the same Items changes.
        /// </summary>
        public string TeamName
        {
            get
            {
                return Team?.Name;
            }
        }

        #region Loading configurations

        private void LoadSettings()
        {
            ISettings settings = _serviceLocator.Resolve<ISettings>();

            settings.Read(new Elronex.AlphaControl.Domain.Settings.TelemetrySettings());
            IGlobalSettingMapper globalSettingMapper = _serviceLocator.Resolve<IGlobalSettingMapper>();
            // The timer display mode is cached and refreshed only by SettingsChangedMessage;
            // CanStartTimer and CanStopTimer read this cached value.
            _displayTimerType = globalSettingMapper.DisplayTimerType;

        }
        #endregion
        #region UI Int

        /// <summary>
        /// Opens this modal dialogue for a specific team view model.
        /// </summary>
        /// <param name="team">The team.</param>
        public void Open(ITelemetryMonitoringItemViewModel team)
        {
            Team = team;
            // An empty property name refreshes every binding, which re-evaluates all Can* guards
            // for the new team before the menu shows.
            NotifyOfPropertyChange(string.Empty);
            IsOpen = true;
        }

        /// <summary>
        /// Closes this modal dialogue and resets team value.
        /// </summary>
        public override void Close()
        {
            base.Close();
            //clear the teamListViewModel to release allocated objects.
            //Should avoid continued updates of a view model that is not even visible.
            Team = null;
        }


        public bool CanEvacuateSelectedTeam
        {
            get
            {
                ITeam team = AffectedTeam();
                // Evacuate and confirm are blocked in replay, but reset is not checked against
                // replay here.
                return team != null && !(_telemetryService is TelemetryServiceReplay) && AffectedIcms(team).Any(icm => icm.CanEvacuate);
            }
        }

        public bool CanEvacuateConfirmSelectedTeam
        {
            get
            {
                ITeam team = AffectedTeam();
                return team != null && !(_telemetryService is TelemetryServiceReplay) && AffectedIcms(team).Any(icm => icm.CanConfirmEvacuation);
            }
        }

        public bool CanEvacuateResetSelectedTeam
        {
            get
            {
                ITeam team = AffectedTeam();
                // Reset applies only to ICMs whose evacuation was confirmed; started but
                // unconfirmed evacuations stay untouched.
                return team != null && AffectedIcms(team).Any(icm => icm.Evacuation == TelemetryStateIcmEvacuation.CONFIRMED);
            }
        }

        public bool CanDeleteSelectedTeam
        {
            get
            {
                return !IsEditing && AffectedTeam() != null && !(_telemetryService is TelemetryServiceReplay);
            }
        }

        public bool CanChangeIncidentStatus
        {
            get
            {
                ITeam team = AffectedTeam();
                if (team == null || _telemetryService is TelemetryServiceReplay)
                {
                    return false;
                }

                // A team without physical ICMs may always change status; otherwise a single ICM
                // that denies the change blocks it for all, and at least one must positively allow
                // it.
                IEnumerable<IPhysicalIcm> physicalIcms = AffectedIcms(team).OfType<IPhysicalIcm>();

                if (!physicalIcms.Any())
                    return true;

                if (physicalIcms.Any(icm => icm.DenyChangeTelemetricIncidentStatus()))
                {
                    return false;
                }

                return physicalIcms.Any(icm => icm.CanChangeTelemetricIncidentStatus());
            }
        }

        public bool CanSetStartBreathing
        {
            get
            {
                // AffectedIcms(null) resolves the team itself and yields an empty sequence when
                // none is found, so these getters need no null check; an empty team then enables
                // start breathing and OnLocation but leaves CanSetStartBreathing false unless a
                // virtual ICM exists.
                var team = AffectedIcms(AffectedTeam());
                if (!team.OfType<IVirtualIcm>().Any())
                {
                    return team.OfType<IPhysicalIcm>().Any(icm => !icm.DenyChangeTelemetricIncidentStatus());
                }
                else
                {
                    return true;
                }
            }
        }

        public bool CanSetOnLocation
        {
            get
            {
                IEnumerable<IPhysicalIcm> physicalIcms = AffectedIcms(AffectedTeam()).OfType<IPhysicalIcm>();
                if (!physicalIcms.Any())
                    return true;

                // OnLocation is allowed while any physical ICM is still below OnLocation.
                return physicalIcms.Any(icm => icm.IncidentState < IcmIncidentState.OnLocation);

            }
        }

        public bool CanSetFinished
        {
            get
            {
                // Finished can only be set manually when the team has no physical ICMs at all.
                return !AffectedIcms(AffectedTeam()).OfType<IPhysicalIcm>().Any();
            }
        }

        public bool CanEditSelectedTeam
        {
            get
            {
                return !IsEditing && AffectedTeam() != null && !(_telemetryService is TelemetryServiceReplay);
            }
        }

        public bool CanEditSelectedTeamPressure
        {
            get
            {
                if (!CanEditSelectedTeam)
                {
                    return false;
                }

                // Pressure can only be edited for ICMs that carry a cylinder and have reached at
                // least OnLocation, and that are either virtual or scouts whose pressure does not
                // come from a live reading (a manually attached cylinder as companion, or a lost
                // link).
                return _telemetryService.GetIcmsOfTeam(AffectedTeam()).Where(x => x.Peripherals.FirstOfTypeOrNull<ICylinder>() != null && x.IncidentState >= IcmIncidentState.OnLocation).Where(x => x is IVirtualIcm || (x is IAlphaScout && (((IAlphaScout)x).IsCompanionWithManuallyAttachedCylinder || x.HasLostLink))).Any();
            }
        }

        public bool CanStartTimer
        {
            //This code is weird. It says that the timer may only be started if the timer is visible and if the user has the
            //right to actually see the team (not in replay or as unassigned node, because there are no timers there).
            //But why? Well, it looks like if there are no visible timer, there would be no way to stop a timer. So if a team
            //already has a started timer, it is working even when not visible. So to avoid the fact that the user cannot see any timers,
            //a timer may only be turned off if it is visible.
            get { return _displayTimerType == DisplayTimerType.TimerCountDown && !(Team is TelemetryMonitoringUnassignedViewModel) && !(_telemetryService is TelemetryServiceReplay) && !CanStopTimer; }
        }

        public bool CanStopTimer
        {
            get
            {
                if (_displayTimerType != DisplayTimerType.TimerCountDown)
                {
                    return false;
                }

                if (Team is TelemetryMonitoringUnassignedViewModel)
                {
                    return false;
                }

                ITeam team = AffectedTeam();

                // AffectedTeam may be null here; what ByOwner returns for a null owner decides
                // whether stop is offered.
                return _telemetryService.TimerHandler.ByOwner(team).Any();
            }
        }

        public bool CanShowGasValues
        {
            get
            {
                if (Team is TelemetryMonitoringUnassignedViewModel)
                {
                    TelemetryMonitoringUnassignedViewModel unassigned = (TelemetryMonitoringUnassignedViewModel)Team;
                    TelemetryMonitoringItemAltairSubViewModel vm = unassigned.Items.FirstOfTypeOrNull<TelemetryMonitoringItemAltairSubViewModel>();
                    // Gas values are offered only when an Altair sub view exists and is not
                    // already the active item.
                    return vm != null && (unassigned.ActiveItem != vm);
                }
                if (Team is TelemetryMonitoringTeamViewModel)
                {
                    TelemetryMonitoringTeamViewModel teamViewModel = (TelemetryMonitoringTeamViewModel)Team;
                    TelemetryMonitoringItemAltairSubViewModel vm = teamViewModel.Items.FirstOfTypeOrNull< TelemetryMonitoringItemAltairSubViewModel>();
                    return vm != null && (teamViewModel.ActiveItem != vm);
                }
                return false;
            }
        }


        public bool CanStartManualPressureCalculation
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }

                ITeam team = AffectedTeam();
                // With no matching team (for example the unassigned node, whose Id matches no
                // team), the ICMs without a team are used instead, so manual pressure calculation
                // also works for unassigned devices.
                IEnumerable<IIcm> icmsOfTeam = team == null ? _telemetryService.IcmsWithoutTeam : AffectedIcms(team);

                return icmsOfTeam.OfType<IVirtualIcm>().Any(icm => !icm.StartedAt.HasValue) ||
                       icmsOfTeam.OfType<IAlphaScout>().Any(icm => icm.IsCompanionWithManuallyAttachedCylinder && !icm.StartBreathingRecognizedAt.HasValue);
            }
        }

        public bool CanStopManualPressureCalculation
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }
                // Start and stop are mutually exclusive: as long as any ICM could still be
                // started, only start is offered, even if others are already running.
                if (CanStartManualPressureCalculation)
                {
                    return false;
                }

                ITeam team = AffectedTeam();
                IEnumerable<IIcm> icmsOfTeam = team == null ? _telemetryService.IcmsWithoutTeam : AffectedIcms(team);

                return icmsOfTeam.OfType<IVirtualIcm>().Any(icm => icm.StartedAt.HasValue) ||
                       icmsOfTeam.OfType<IAlphaScout>().Any(icm => icm.IsCompanionWithManuallyAttachedCylinder && icm.StartBreathingRecognizedAt.HasValue);

            }
        }

        public bool CanMoveSelectedItemToSector
        {
            get
            {
                if (_telemetryService is ITelemetryReplay)
                {
                    return false;
                }
                return AffectedTeam() != null && !IsEditing && _telemetryService.SectorCount > 0;
            }
        }

        public IEnumerable<ISector> MoveToTargetSectors
        {
            get
            {
                ITeam team = AffectedTeam();
                List<ISector> sectors = _telemetryService.Sectors.ToList();

                ISector sector = _telemetryService.GetSectorOfTeam(team);

                // The unassigned pseudo-sector (empty Guid) is offered only when the team
                // currently belongs to a sector, and the current sector is removed from the
                // targets; the rest follow sorted by name.
                if (sector != null)
                {
                    sectors.Remove(sector);

                    yield return new AlphaService.Telemetry.Sector()
                    {
                        Id = Guid.Empty,
                        Name = Resources.TelemetrySectorNameUnassigned
                    };
                }

                foreach (ISector t in sectors.OrderBy(t => t.Name))
                {
                    yield return t;
                }
            }
        }

        #endregion

        #region CommandActions

        /// <summary>
        /// Called when [start manual pressure calculation].
        /// </summary>
        public void StartManualPressureCalculation()
        {
            if (CanStartManualPressureCalculation)
            {
                ITeam team = AffectedTeam();
                IEnumerable<IIcm> icmsOfTeam = team == null ? _telemetryService.IcmsWithoutTeam : AffectedIcms(team);

                List<IIcm> icms = new List<IIcm>();

                icms.AddRange(icmsOfTeam.OfType<IVirtualIcm>().Where(icm => !icm.StartedAt.HasValue));
                icms.AddRange(icmsOfTeam.OfType<IAlphaScout>().Where(icm => icm.IsCompanionWithManuallyAttachedCylinder && !icm.StartBreathingRecognizedAt.HasValue));

                icms.ForEach(icm => icm.StartBreathing(_telemetryService.SystemTime));
            }
            Close();
        }

        /// <summary>
        /// Called when [stop manual pressure calculation].
        /// </summary>
        public void StopManualPressureCalculation()
        {
            if (CanStopManualPressureCalculation)
            {

                ITeam team = AffectedTeam();
                IEnumerable<IIcm> icmsOfTeam = team == null ? _telemetryService.IcmsWithoutTeam : AffectedIcms(team);

                // This filter must select the same ICMs that CanStopManualPressureCalculation
                // counts; for scouts it checks StartBreathingRecognizedAt, and for virtual ICMs
                // it checks StartedAt, as CanStop does.
                icmsOfTeam.Where(icm => (icm is IVirtualIcm && ((IVirtualIcm)icm).StartedAt.HasValue) || (icm is IAlphaScout && ((IAlphaScout)icm).IsCompanionWithManuallyAttachedCylinder && icm.StartBreathingRecognizedAt.HasValue)).ForEach(icm => icm.StopBreathing());
            }
            Close();
        }

        /// <summary>
        /// Called when [view team details].
        /// </summary>
        public void ViewTeamDetails()
        {
            // The unassigned node has an empty Id; it publishes a details message with a null team
            // and returns without calling Close, unlike every other path.
            if (Team.Id == Guid.Empty)
            {
                Messenger.Publish(new TelemetryShowTeamDetailsMessage(null));
                return;
            }

            ITeam team = AffectedTeam();

            if (team != null)
            {
                Messenger.Publish(new TelemetryShowTeamDetailsMessage(team));
            }

            Close();
        }

        /// <summary>
        /// Moves the selected item to sector.
        /// </summary>
        /// <param name="targetSector">The target sector.</param>
        public void MoveSelectedItemToSector(ISector targetSector)
        {
            if (CanMoveSelectedItemToSector)
            {
                ITeam team = AffectedTeam();
                _telemetryService.MoveTeamToSector(team, targetSector);
            }
            Close();
        }

        /// <summary>
        /// Starts the evacuation process for the affected team.
        /// </summary>
        public void EvacuateSelectedTeam()
        {
            if (CanEvacuateSelectedTeam)
            {
                ITeam team = AffectedTeam();

                if (team != null)
                {
                    // Only ICMs that report CanEvacuate are switched to Started, so ICMs already
                    // evacuating keep their state.
                    AffectedIcms(team).Where(icm => icm.CanEvacuate).ForEach(icm => icm.Evacuation = TelemetryStateIcmEvacuation.REQUESTED);
                }
            }
            Close();
        }

        /// <summary>
        /// Confirms the evacuation process for the affected team.
        /// </summary>
        public void EvacuateConfirmSelectedTeam()
        {
            if (CanEvacuateConfirmSelectedTeam)
            {
                ITeam team = AffectedTeam();

                if (team != null)
                {
                    AffectedIcms(team).Where(icm => icm.CanConfirmEvacuation).ForEach(icm => icm.Evacuation = TelemetryStateIcmEvacuation.CONFIRMED);
                }
            }
            Close();
        }

        /// <summary>
        /// Resets the evacuation process for the affected team.
        /// </summary>
        public void EvacuateResetSelectedTeam()
        {
            if (CanEvacuateResetSelectedTeam)
            {
                ITeam team = AffectedTeam();

                if (team != null)
                {
                    AffectedIcms(team).Where(icm => icm.Evacuation == TelemetryStateIcmEvacuation.CONFIRMED).ForEach(icm => icm.Evacuation = TelemetryStateIcmEvacuation.NONE);
                }
            }
            Close();
        }

        /// <summary>
        /// Deletes the affected team.
        /// </summary>
        public void DeleteSelectedTeam()
        {
            if (CanDeleteSelectedTeam)
            {
                ITeam team = AffectedTeam();

                if (team != null)
                {
                    // Deleting removes the whole team only when the monitoring filter hides none
                    // of its ICMs; otherwise just the visible ICMs are moved to no team, so hidden
                    // members keep their team.
                    if (AffectedIcms(team).Count() == _telemetryService.GetIcmsOfTeam(team).Count())
                    {
                        _telemetryService.RemoveTeam(team);
                    }
                    else
                    {
                        // ToList is taken first because moving an ICM out of the team changes the
                        // sequence that AffectedIcms enumerates.
                        AffectedIcms(team).ToList().ForEach(icm => _telemetryService.MoveIcmToTeam(icm, null));
                    }
                }
            }
            Close();
        }

        /// <summary>
        /// Changes the incident status for the affected team.
        /// </summary>
        /// <param name="incidentState">State of the incident.</param>
        public void ChangeIncidentStatus(string incidentState)
        {
            IcmIncidentState parsedIncidentState;
            // The state arrives as text from the view; an unparsable value returns without closing
            // the menu.
            if (!Enum.TryParse(incidentState, out parsedIncidentState))
            {
                return;
            }

            ITeam team = AffectedTeam();

            // The status buttons do not check for replay, so a replay is refused here.
            if (team != null && !(_telemetryService is ITelemetryReplay))
            {
                IEnumerable<IIcm> icms = AffectedIcms(team);
                icms.OfType<IVirtualIcm>().ForEach(icm => icm.IncidentState = parsedIncidentState);

                // Virtual ICMs always take the new state; physical ICMs that deny the change are
                // skipped silently instead of cancelling the whole action.
                icms.OfType<IPhysicalIcm>().Where(icm => !icm.DenyChangeTelemetricIncidentStatus()).ToList().ForEach(icm => icm.IncidentState = parsedIncidentState);
            }

            Close();
        }

        public void EditSelectedTeam()
        {
            if (CanEditSelectedTeam)
            {
                ITeam team = AffectedTeam();
                if (team != null)
                {
                    Messenger.Publish(new TelemetryTeamEditMessage() { Team = team });
                }
            }
            Close();
        }

        /// <summary>
        /// Request OnlyEdit for members.
        /// </summary>
        public void EditSelectedTeamOnly()
        {
            if (CanEditSelectedTeam)
            {
                ITeam team = AffectedTeam();
                if (team != null)
                {
                    Messenger.Publish(new TelemetryTeamOnlyEditMessage() { Team = team });
                }
            }
            Close();
        }

        public void EditSelectedTeamMembers()
        {
            if (CanEditSelectedTeam)
            {
                ITeam team = AffectedTeam();
                if (team != null)
                {
                    Messenger.Publish(new TelemetryTeamEditMembersMessage() { Team = team });
                }
            }
            Close();
        }

        /// <summary>
        /// Edits the selected team pressure.
        /// </summary>
        public void EditSelectedTeamPressure()
        {
            if (CanEditSelectedTeamPressure)
            {
                ITeam team = AffectedTeam();
                if (team != null)
                {
                    Messenger.Publish(new TelemetryTeamEditPressureMessage() { Team = team });
                }
            }
            Close();
        }

        /// <summary>
        /// Starts the team timer.
        /// </summary>
        /// <param name="minutes">The minutes.</param>
        public void StartTeamTimer(Int32 minutes)
        {
            ITeam team = AffectedTeam();

            if (team != null)
            {
                Messenger.Publish(new TelemetryTeamTimerStart() { Team = team, Minutes = minutes });
            }
            Close();
        }

        /// <summary>
        /// Stops the team timer.
        /// </summary>
        public void StopTeamTimer()
        {
            ITeam team = AffectedTeam();

            if (team != null)
            {
                Messenger.Publish(new TelemetryTeamTimerStop() { Team = team });
            }
            Close();
        }
        /// <summary>
        /// Shows the gas values.
        /// </summary>
        public void ShowGasValues()
        {
            if (Team is TelemetryMonitoringUnassignedViewModel)
            {
                TelemetryMonitoringUnassignedViewModel unassigned = (TelemetryMonitoringUnassignedViewModel)Team;
                // The sub view types searched here differ from those CanShowGasValues searches
                // for, so the menu entry and this action look up different items.
                TelemetryMonitoringUnassignedAltairSubViewModel vm = unassigned.Items.FirstOfTypeOrNull<TelemetryMonitoringUnassignedAltairSubViewModel>();
                if (vm != null && unassigned.ActiveItem != vm)
                {
                    unassigned.ActivateItem(vm);
                }
            }
            else if (Team is TelemetryMonitoringTeamViewModel)
            {
                TelemetryMonitoringTeamViewModel teamViewModel = (TelemetryMonitoringTeamViewModel)Team;
                TelemetryMonitoringTeamAltairSubViewModel vm = teamViewModel.Items.FirstOfTypeOrNull<TelemetryMonitoringTeamAltairSubViewModel>();
                if (vm != null && teamViewModel.ActiveItem != vm)
                {
                    teamViewModel.ActivateItem(vm);
                }
            }

            Close();
        }

        /// <summary>
        /// Pauses the team timer.
        /// </summary>
        public void PauseTeamTimer()
        {
            ITeam team = AffectedTeam();

            if (team != null)
            {
                Messenger.Publish(new TelemetryTeamTimerPause { Team = team });
            }
            Close();
        }

        /// <summary>
        /// Resumes the team timer.
        /// </summary>
        public void ResumeTeamTimer()
        {
            ITeam team = AffectedTeam();

            if (team != null)
            {
                Messenger.Publish(new TelemetryTeamTimerResume { Team = team });
            }
            Close();
        }

        #endregion

        #region IHandle implementations
        public virtual void Handle(SettingsChangedMessage message)
        {
            IGlobalSettingMapper globalSettingMapper = _serviceLocator.Resolve<IGlobalSettingMapper>();
            // Re-read so timer menu entries follow a changed display mode without reopening the
            // view model.
            _displayTimerType = globalSettingMapper.DisplayTimerType;
        }
        #endregion
        #region Helpers

        private ITeam AffectedTeam()
        {
            // Team is a view model; the domain team is looked up by Id on every call, so an ICM or
            // team removed in the meantime yields null rather than a stale object.
            return Team != null ? _telemetryService.Teams.FirstOrDefault(team => team.Id == Team.Id) : null;
        }

        private IEnumerable<IIcm> AffectedIcms(ITeam team)
        {
            if (team == null)
            {
                team = AffectedTeam();
            }

            if (team != null)
            {
                // Only the ICMs passing the current monitoring filter count as affected, so
                // actions apply to what the user sees, not the whole team.
                return _telemetryService.MonitoringFilter.Apply(_telemetryService.GetIcmsOfTeam(team), true);
            }

            return Enumerable.Empty<IIcm>();
        }

        private Boolean IsEditing
        {
            // Editing is in progress whenever the edit shell holds an edit view model; delete,
            // edit and move are disabled meanwhile.
            get { return _editShell != null && _editShell.EditViewModel != null; }
        }

        #endregion
    }
}

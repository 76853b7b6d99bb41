/*
 * Edits a team together with its member list by coordinating the child view models in Items.
 * Constructors wire each person editor to the shared NewIcms list and make this conductor the
 * navigator of every navigation child; the team variant also pushes the team name and data into
 * the children before activating the first item. EditIcm loads an ICM into the person editor, and
 * Accept routes that editor's result back into the members list. ApplyData collects the team from
 * the children and writes the team, its selected ICMs and the unchecked ICMs to the telemetry
 * service under its write lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{

    /// <summary>
    /// Event payload that carries the single ICM it was built with; the property is read-only from
    /// outside.
    /// </summary>
    public class EventArgsEditIcm : EventArgs
    {
        public EventArgsEditIcm(IIcm icm)
        {
            Icm = icm;
        }

        public IIcm Icm { get; private set; }
    }

    public class TelemetryTeamEditMembersConductor : TelemetryTeamEditBaseConductor, ITelemetryTeamEditConductorWithTeamAndIcms
    {
        public ITeam CurrentTeam { get; private set; }

        /// <summary>
        /// ICMs created here but not yet written to the service. The person editors read this same
        /// list through GetAdditionalIcms, and AcceptNewPerson appends to it.
        /// </summary>
        public IList<IIcm> NewIcms { get; } = new List<IIcm>();

        [ImportingConstructor]
        public TelemetryTeamEditMembersConductor(ITelemetryConductorFactory conductorFactory, IServiceLocator serviceLocator, ITelemetryService telemetryService) : base(conductorFactory, serviceLocator, telemetryService)
        {
            // Wiring must happen before the first activation, so the children already have their
            // navigator and the NewIcms lookup when they are shown.
            Initialize();
            ActivateItem(Items[0]);
        }

        public TelemetryTeamEditMembersConductor(ITelemetryConductorFactory conductorFactory, IServiceLocator serviceLocator, ITelemetryService telemetryService, ITeam team)
            : base(conductorFactory, serviceLocator, telemetryService)
        {
            Initialize();
            // The name is pushed into the members list and the person editor before SetData, so
            // they show it even if an editor's SetData ignores it.
            Items.OfType<ITelemetryTeamEditMembersViewModel>().ForEach(x => x.TeamName = team.Name);
            Items.OfType<ITelemetryPersonEditViewModel>().ForEach(x => x.TeamName = team.Name);
            SetData(team);
            ActivateItem(Items[0]);
        }

        private void Initialize()
        {
            // The lambda returns the live list, so ICMs added later are visible on each call, not
            // a snapshot.
            Items.OfType<ITelemetryPersonEditViewModel>().ForEach(x => x.GetAdditionalIcms = () => NewIcms);
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
        }

        public bool IsEditingExistingData { get { return CurrentTeam != null; } }
        public bool CanNavigateTo { get { return true; } }
        public INavigationConductor Navigator { get; set; }

        public void EditIcm(IIcm icm)
        {
            var viewModel = Items.OfType<ITelemetryPersonEditViewModel>().FirstOrDefault();
            if (viewModel == null)
                return;

            // Team and sector names are passed only for an existing team; for a new team both are
            // null.
            var sector = CurrentTeam != null ? _telemetryService.GetSectorOfTeam(CurrentTeam) : null;
            viewModel.SetData(icm, CurrentTeam != null ? CurrentTeam.Name : null, sector != null ? sector.Name : null);
            // Navigation proceeds as if the members view model had asked for the next step.
            Next(Items.OfType<ITelemetryTeamEditMembersViewModel>().FirstOrDefault());
        }

        public void SetData(ITeam team)
        {
            CurrentTeam = team;
            Items.OfType<ITeamEditViewModel>().ForEach(item => item.SetData(team));
        }

        public ITeam GetData()
        {
            var team = CurrentTeam;
            // A fresh Team is filled for a team that is not yet stored; CurrentTeam stays null
            // until ApplyData assigns it.
            if (team == null) team = new Team();
            return GetData(team);
        }

        public ITeam GetData(ITeam team)
        {
            Items.OfType<ITeamEditViewModel>().ForEach(item => item.GetData(team));
            return team;
        }

        public override void ApplyData()
        {
            var team = GetData();
            var teamMembers = Items.FirstOfTypeOrNull<ITelemetryTeamEditMembersViewModel>();
            var selectedIcms = teamMembers == null ? null : teamMembers.GetSelectedIcms();
            // Unchecked ICMs split by owner: one without a team is handed over as teamless, one
            // whose team Id equals this team's is detached, and one in another team is left alone.
            // These are lazy LINQ queries, so their team lookups run when they are enumerated.
            var unselectedIcmsUnassigned = teamMembers == null ? null : teamMembers.GetUnselectedIcms().Where(icm => _telemetryService.GetTeamOfIcm(icm) == null);
            var unselectedIcmsFromCurrentTeam = teamMembers == null ? null : teamMembers.GetUnselectedIcms().Where(icm => _telemetryService.GetTeamOfIcm(icm) != null && _telemetryService.GetTeamOfIcm(icm).Id == team.Id);
            // The team update, the teamless ICMs, the detaching and the CurrentTeam assignment all
            // happen under one write lock.
            using (_telemetryService.WriteLock.Acquire())
            {
                _telemetryService.AddOrUpdateTeam(team, selectedIcms);
                _telemetryService.AddTeamlessIcms(unselectedIcmsUnassigned);
                unselectedIcmsFromCurrentTeam.ForEach(icm => _telemetryService.MoveIcmToTeam(icm, null));
                // After the first apply, later GetData calls update this same team object, and
                // IsEditingExistingData becomes true.
                CurrentTeam = team;
            }
            base.ApplyData();
        }

        public override void Accept(INavigationChild sender)
        {
            // Only person editor results are handled here; every other sender goes to the base
            // navigation.
            var newPersonViewModel = sender as ITelemetryPersonEditViewModel;
            if (newPersonViewModel != null)
                AcceptNewPerson(newPersonViewModel);
            else
                base.Accept(sender);
        }

        private void AcceptNewPerson(ITelemetryPersonEditViewModel viewModel)
        {
            // An edited ICM is only refreshed in the members list; a newly created one is also
            // kept in NewIcms until applied.
            if (viewModel.IsEditingExistingData)
            {
                var icm = viewModel.GetData();
                Items.FirstOfTypeOrNull<ITelemetryTeamEditMembersViewModel>().InvalidateIcm(icm);
            }
            else
            {
                var icm = viewModel.GetData();
                NewIcms.Add(icm);
                // A new team is not created yet, so its new persons are listed without a team name.
                Items.FirstOfTypeOrNull<ITelemetryTeamEditMembersViewModel>().AddAdditionalIcm(icm, CurrentTeam?.Name);
            }
            // Returns from the person editor after its result has been taken over.
            Back(null);
        }

        public override void ActivateItem(object item)
        {
            var personViewModel = item as ITelemetryPersonEditViewModel;
            if (personViewModel != null)
            {
                // A current team's name is added to the person editor's choices if it is not
                // already there, so the selection stays valid; a new team is not created yet.
                var teamName = CurrentTeam?.Name;
                if (teamName != null && !personViewModel.TeamNames.Contains(teamName)) personViewModel.TeamNames.Add(teamName);
                personViewModel.TeamName = teamName;
                personViewModel.NotifyOfPropertyChange(() => personViewModel.TeamName);
            }
            else
            {
                // Activating any other item resets the person editor, so stale ICM data is not
                // shown on its next use.
                personViewModel = Items.FirstOfTypeOrNull<ITelemetryPersonEditViewModel>();
                if (personViewModel != null) personViewModel.SetData(null, null, null);
            }
            base.ActivateItem(item);
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the base notification.
        /// </summary>
        void IViewModelBase.NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }
    }
}

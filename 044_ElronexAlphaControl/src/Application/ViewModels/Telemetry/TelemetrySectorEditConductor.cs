/*
 * Drives a sector edit wizard over five child view models: sector name, sector team selection,
 * team edit, team members and person edit. SetData and GetData fan out to every child implementing
 * ISectorEditViewModel, so one sector object passes through each page in Items order. Accept
 * intercepts the person and team subpages and merges their results into the member lists instead
 * of finishing. ApplyData writes the sector and its ticked teams to the telemetry service, then
 * asks IDatabaseData children to persist.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Services.MessageSubscribers;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetrySectorEditConductor : TelemetryEditChildViewModel, ISectorEditViewModel, INavigationChild
    {
        private IList<IIcm> _newIcms = new List<IIcm>();

        /// <summary>
        /// Becomes true once SetData receives a non-null sector, or after ApplyData stores the
        /// sector it wrote.
        /// </summary>
        public bool IsEditingExistingData => _currentSector != null;

        private ISector _currentSector;

        #region Constructor

        [ImportingConstructor]
        public TelemetrySectorEditConductor(IServiceLocator serviceLocator, ITelemetryService telemetryService) : base(serviceLocator, telemetryService)
        {
            Items.Add(new TelemetrySectorEditViewModel(_serviceLocator, telemetryService));
            Items.Add(new TelemetrySectorEditMembersViewModel(_serviceLocator, telemetryService));
            Items.Add(new TelemetryTeamEditViewModel(_serviceLocator, telemetryService));
            Items.Add(new TelemetryTeamEditMembersViewModel(_serviceLocator, telemetryService));
            Items.Add(new TelemetryPersonEditViewModel(serviceLocator, telemetryService));
            // Every INavigationChild child reports its Back, Next and Accept calls to this
            // conductor, so this must run before any page is activated.
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            ActivateItem(Items[0]);
        }

        /// <summary>
        /// Used when editing an existing sector; the sector reaches every child before the first
        /// page is shown.
        /// </summary>
        public TelemetrySectorEditConductor(IServiceLocator serviceLocator, ITelemetryService telemetryService, ISector sector) : base(serviceLocator, telemetryService)
        {
            Items.Add(new TelemetrySectorEditViewModel(_serviceLocator, telemetryService));
            Items.Add(new TelemetrySectorEditMembersViewModel(_serviceLocator, telemetryService));
            Items.Add(new TelemetryTeamEditViewModel(_serviceLocator, telemetryService));
            Items.Add(new TelemetryTeamEditMembersViewModel(_serviceLocator, telemetryService));
            Items.Add(new TelemetryPersonEditViewModel(serviceLocator, telemetryService));
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);

            // Runs after all children are added so that each of them receives the sector.
            SetData(sector);
            ActivateItem(Items[0]);
        }

        #endregion

        public bool CanNavigateTo => true;

        public INavigationConductor Navigator { get; set; }

        public void SetData(ISector sector)
        {
            _currentSector = sector;
            Items.OfType<ISectorEditViewModel>().ForEach(item => item.SetData(sector));
        }

        public ISector GetData()
        {
            // With no loaded sector, a new Sector is filled, so each call in that state returns a
            // different instance.
            return GetData(_currentSector ?? new Sector());
        }

        public ISector GetData(ISector sector)
        {
            // Each child writes its own fields into the same object; where two children set the
            // same field, the later one in Items wins.
            Items.OfType<ISectorEditViewModel>().ForEach(item => item.GetData(sector));
            return sector;
        }

        public void ApplyData()
        {
            ISector sector = GetData();
            // The teams come from the ticked rows of the members page; the constructors always add
            // that page, so the lookup is not null here.
            IEnumerable<ITeam> teams = Items.FirstOfTypeOrNull<TelemetrySectorEditMembersViewModel>().GetSelectedTeams();
            _telemetryService.AddOrUpdateSector(sector, teams);
            // Storing the written sector makes later GetData calls update this same object instead
            // of creating another.
            _currentSector = sector;
            Items.OfType<IDatabaseData>().ForEach(item => item.SaveData());
        }

        public override void Accept(INavigationChild sender)
        {
            // Only the person and team subpages are handled here; any other sender falls through
            // to base.Accept.
            if (sender is TelemetryPersonEditViewModel)
            {
                AcceptNewPerson(sender as TelemetryPersonEditViewModel);
                return;
            }

            if (sender is TelemetryTeamEditMembersViewModel)
            {
                AcceptNewTeam(sender as TelemetryTeamEditMembersViewModel);
                return;
            }

            base.Accept(sender);
        }

        private void AcceptNewPerson(TelemetryPersonEditViewModel viewModel)
        {
            IIcm newIcm = viewModel.GetData();

            // The new ICM joins the team member list under the team name currently entered on the
            // team edit page.
            Items.FirstOfTypeOrNull<TelemetryTeamEditMembersViewModel>().AddAdditionalIcm(newIcm, Items.FirstOfTypeOrNull<TelemetryTeamEditViewModel>().TeamName);

            Back(null);
        }

        private void AcceptNewTeam(TelemetryTeamEditMembersViewModel viewModel)
        {
            ITeam team = Items.FirstOfTypeOrNull<TelemetryTeamEditViewModel>().GetData();
            IEnumerable<IIcm> icms = Items.FirstOfTypeOrNull<TelemetryTeamEditMembersViewModel>().GetSelectedIcms();

            // Fills the current (or a new) sector with the children's values; only its Name is
            // used below, to group the new team.
            ISector sector = GetData();

            // The team is written while holding the telemetry service write lock.
            using (_telemetryService.WriteLock.Acquire())
            {
                _telemetryService.AddOrUpdateTeam(team, icms);
            }

            // The new team appears on the sector members page already ticked, and the
            // IDatabaseData children persist before the base accept runs.
            Items.FirstOfTypeOrNull<TelemetrySectorEditMembersViewModel>().AddAdditionalTeam(team, sector.Name);
            Items.OfType<IDatabaseData>().ForEach(item => item.SaveData());
            base.Accept(viewModel);
        }

        public override void ActivateItem(object item)
        {
            base.ActivateItem(item);
        }
    }
}

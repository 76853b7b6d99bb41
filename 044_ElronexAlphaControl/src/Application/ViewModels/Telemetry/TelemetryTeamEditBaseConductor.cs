using System.Linq;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    /// <summary>
    /// Wizard conductor whose pages come from a conductor factory; ApplyData writes the pages' data
    /// into the telemetry service, the base stores the entered names for the combo-box history.
    /// </summary>
    public abstract class TelemetryTeamEditBaseConductor : TelemetryEditChildViewModel, ITelemetryTeamEditBaseConductor
    {
        /// <summary>
        /// Pages are added in the order the factory returns them; derived conductors activate
        /// Items[0], so the first child view is the opening page.
        /// </summary>
        protected TelemetryTeamEditBaseConductor(ITelemetryConductorFactory conductorFactory, IServiceLocator serviceLocator, ITelemetryService telemetryService)
            : base(serviceLocator, telemetryService)
        {
            conductorFactory.GetChildViews().ForEach(item => Items.Add(item));
        }

        public virtual void ApplyData()
        {
            // Only pages that implement IDatabaseData are saved; other pages are skipped.
            Items.OfType<IDatabaseData>().ForEach(item => item.SaveData());
        }
    }

    /// <summary>
    /// Creates or edits a team with its members; a person created on the way joins the team.
    /// </summary>
    public class TelemetryTeamEditConductor : TelemetryTeamEditMembersConductor
    {
        public TelemetryTeamEditConductor(ITelemetryConductorFactory conductorFactory, IServiceLocator serviceLocator, ITelemetryService telemetryService)
            : base(conductorFactory, serviceLocator, telemetryService)
        {
        }

        public TelemetryTeamEditConductor(ITelemetryConductorFactory conductorFactory, IServiceLocator serviceLocator, ITelemetryService telemetryService, ITeam team)
            : base(conductorFactory, serviceLocator, telemetryService, team)
        {
        }

        public override void ApplyData()
        {
            // Pages are saved first, and only then is the sector applied to CurrentTeam.
            base.ApplyData();
            var teamViewModel = Items.FirstOfTypeOrNull<TelemetryTeamEditViewModel>();
            if (teamViewModel != null) teamViewModel.ApplySector(CurrentTeam);
        }
    }

    /// <summary>
    /// Edits the name and sector of a team, its members stay.
    /// </summary>
    public class TelemetryTeamOnlyEditConductor : TelemetryTeamEditBaseConductor, ITelemetryTeamEditBaseConductorWithTeam, INavigationChild
    {
        public TelemetryTeamOnlyEditConductor(ITelemetryConductorFactory conductorFactory, IServiceLocator serviceLocator, ITelemetryService telemetryService, ITeam team)
            : base(conductorFactory, serviceLocator, telemetryService)
        {
            // Navigator is set before SetData and activation, so pages can reach this conductor
            // from their first activation on.
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            // A null team leaves IsEditingExistingData false, and GetData then builds a new Team.
            SetData(team);
            ActivateItem(Items[0]);
        }

        public ITeam CurrentTeam { get; private set; }

        public bool IsEditingExistingData { get { return CurrentTeam != null; } }
        public bool CanNavigateTo { get { return true; } }
        public INavigationConductor Navigator { get; set; }

        public void SetData(ITeam team)
        {
            CurrentTeam = team;
            Items.OfType<ITeamEditViewModel>().ForEach(item => item.SetData(team));
        }

        public ITeam GetData()
        {
            // With no CurrentTeam, each call fills a fresh Team, so two calls give two different
            // objects.
            return GetData(CurrentTeam ?? new Team());
        }

        public ITeam GetData(ITeam team)
        {
            // Every ITeamEditViewModel page writes its fields into the given team in place, and
            // the same instance is returned.
            Items.OfType<ITeamEditViewModel>().ForEach(item => item.GetData(team));
            return team;
        }

        public override void ApplyData()
        {
            var team = GetData();
            using (_telemetryService.WriteLock.Acquire())
            {
                // The team's current ICMs are passed back unchanged, so only the name and sector
                // edits reach the service and the members stay.
                _telemetryService.AddOrUpdateTeam(team, _telemetryService.GetIcmsOfTeam(team).ToList());
            }
            // The sector and the page saves run after the write lock is released.
            Items.OfType<TelemetryTeamEditViewModel>().ForEach(item => item.ApplySector(team));
            base.ApplyData();
        }

        void IViewModelBase.NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<System.Func<TProperty>> property)
        {
            // This explicit implementation routes the interface call to the base's property change
            // notification.
            base.NotifyOfPropertyChange(property);
        }
    }

    /// <summary>
    /// Creates or edits a person; the person joins the team named on the page (a new team where none
    /// has that name) or stays without a team, and moves to the sector named on the page.
    /// </summary>
    public class TelemetryPersonEditConductor : TelemetryEditChildViewModel, INavigationChild
    {
        public TelemetryPersonEditConductor(IServiceLocator serviceLocator, ITelemetryService telemetryService)
            : this(serviceLocator, telemetryService, null, null)
        {
        }

        public TelemetryPersonEditConductor(IServiceLocator serviceLocator, ITelemetryService telemetryService, IIcm icm, ITeam team)
            : base(serviceLocator, telemetryService)
        {
            Items.Add(new TelemetryPersonEditViewModel(serviceLocator, telemetryService));
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            // The ICM's own sector comes first, then the team's sector; with neither given, the
            // page starts with no sector.
            var sector = icm != null ? telemetryService.GetSectorOfIcm(icm) : team != null ? telemetryService.GetSectorOfTeam(team) : null;
            Items.OfType<ITelemetryPersonEditViewModel>().ForEach(item => item.SetData(icm, team != null ? team.Name : null, sector != null ? sector.Name : null));
            ActivateItem(Items[0]);
        }

        public bool CanNavigateTo { get { return true; } }
        public INavigationConductor Navigator { get; set; }

        public void ApplyData()
        {
            var viewModel = Items.FirstOfTypeOrNull<TelemetryPersonEditViewModel>();
            if (viewModel == null) return;
            var icm = viewModel.GetData();
            using (_telemetryService.WriteLock.Acquire())
            {
                // The team name match ignores case, so "alpha" finds "Alpha"; an empty or
                // whitespace-only name means no team.
                var team = string.IsNullOrWhiteSpace(icm.TeamName) ? null
                    : _telemetryService.Teams.FirstOrDefault(t => string.Equals(t.Name, icm.TeamName, System.StringComparison.OrdinalIgnoreCase))
                      ?? new Team { Name = icm.TeamName };
                if (team == null)
                {
                    // A person already in a team is moved out of it; otherwise the person is added
                    // as teamless.
                    if (_telemetryService.GetTeamOfIcm(icm) != null) _telemetryService.MoveIcmToTeam(icm, null);
                    else _telemetryService.AddTeamlessIcms(new[] { icm });
                }
                else
                {
                    // Any member with the same Id is dropped before the ICM is appended, so the
                    // person is listed once, at the end.
                    _telemetryService.AddOrUpdateTeam(team, _telemetryService.GetIcmsOfTeam(team).Where(i => i.Id != icm.Id).Concat(new[] { icm }).ToList());
                }
            }
            // The sector and the page's own save happen outside the write lock.
            viewModel.ApplySector(icm);
            viewModel.SaveData();
        }
    }
}

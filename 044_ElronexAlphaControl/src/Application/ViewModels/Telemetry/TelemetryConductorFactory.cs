/*
 * Builds, for each telemetry editing flow, the fixed list of child view models that a conductor
 * shows. The abstract base stores the service locator and telemetry service, then calls the
 * virtual SetChildViews from its constructor. Because of that call, each subclass override runs
 * before the subclass constructor body and fills the list once per factory instance. GetChildViews
 * then hands out that same list on every call. The subclasses differ only in which editors they
 * add and in what order.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry {
    using System.Collections.Generic;
    using global::Elronex.Library;
    using global::Elronex.AlphaService.Telemetry;

    public abstract class TelemetryConductorBaseFactory : ITelemetryConductorFactory
    {
        protected readonly IServiceLocator serviceLocator;
        protected readonly Elronex.A2.Core.Telemetry.ITelemetryService telemetryService;
        protected List<IViewModelBase> childViewModels;

        protected TelemetryConductorBaseFactory(IServiceLocator serviceLocator, Elronex.A2.Core.Telemetry.ITelemetryService telemetryService)
        {
            // Both fields are assigned before SetChildViews is called because the overrides pass
            // them into the child view models; calling it earlier would hand the children nulls.
            this.serviceLocator = serviceLocator;
            this.telemetryService = telemetryService;
            SetChildViews();
        }

        protected virtual void SetChildViews()
        {
            // Creates a fresh list, so every override calls this first; without it childViewModels
            // is null and the overrides' Add calls throw.
            childViewModels = new List<IViewModelBase>();
        }

        #region ITelemetryConductorFactory

        public IEnumerable<IViewModelBase> GetChildViews()
        {
            // Returns the live list, not a copy, so callers get the same view model instances on
            // each call.
            return childViewModels;
        }

        #endregion

    }

    public class TelemetryTeamEditConductorFactory : TelemetryConductorBaseFactory, ITelemetryConductorFactory
    {
        public TelemetryTeamEditConductorFactory(IServiceLocator serviceLocator, Elronex.A2.Core.Telemetry.ITelemetryService telemetryService) : base(serviceLocator, telemetryService)
        {
        }

        #region overrides

        protected override void SetChildViews()
        {
            base.SetChildViews();

            // The order of the Add calls is the order GetChildViews yields: team details, member
            // selection, then the person editor.
            childViewModels.Add(new TelemetryTeamEditViewModel(serviceLocator, telemetryService));
            childViewModels.Add(new TelemetryTeamEditMembersViewModel(serviceLocator, telemetryService));
            // The person editor is created with its team name field disabled, as in the
            // members-only factory below.
            childViewModels.Add(new TelemetryPersonEditViewModel(serviceLocator, telemetryService)
            {
                IsTeamNameEnabled = false
            });
        }

        #endregion

    }

    public class TelemetryTeamEditMembersConductorFactory : TelemetryConductorBaseFactory, ITelemetryConductorFactory
    {
        public TelemetryTeamEditMembersConductorFactory(IServiceLocator serviceLocator, Elronex.A2.Core.Telemetry.ITelemetryService telemetryService) : base(serviceLocator, telemetryService)
        {
        }

        #region overrides

        protected override void SetChildViews()
        {
            base.SetChildViews();

            childViewModels.Add(new TelemetryTeamEditMembersViewModel(serviceLocator, telemetryService));
            childViewModels.Add(new TelemetryPersonEditViewModel(serviceLocator, telemetryService)
            {
                IsTeamNameEnabled = false
            });
        }

        #endregion

    }

    public class TelemetryTeamOnlyEditConductorFactory : TelemetryConductorBaseFactory, ITelemetryConductorFactory
    {
        public TelemetryTeamOnlyEditConductorFactory(IServiceLocator serviceLocator, Elronex.A2.Core.Telemetry.ITelemetryService telemetryService) : base(serviceLocator, telemetryService)
        {
        }

        #region overrides

        protected override void SetChildViews()
        {
            base.SetChildViews();

            // Yields a single child, so this flow has no member-selection or person step.
            childViewModels.Add(new TelemetryTeamEditViewModel(serviceLocator, telemetryService, false));
        }

        #endregion

    }

    public class TelemetryTeamTaskForAllEditConductorFactory : TelemetryConductorBaseFactory, ITelemetryConductorFactory
    {
        public TelemetryTeamTaskForAllEditConductorFactory(IServiceLocator serviceLocator, Elronex.A2.Core.Telemetry.ITelemetryService telemetryService) : base(serviceLocator, telemetryService)
        {
        }

        #region overrides

        protected override void SetChildViews()
        {
            base.SetChildViews();

            // Also a single child: the subclass that clears its team name after filling its combo
            // boxes.
            childViewModels.Add(new TelemetryTeamTaskForAllEditViewModel(serviceLocator, telemetryService));
        }

        #endregion

    }
}

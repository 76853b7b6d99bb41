/*
 * Conductor whose ApplyData passes every telemetry team through its
 * TelemetryTeamTaskForAllEditViewModel child before running the base apply. On construction it
 * points each navigation-aware child at itself and activates the first child.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    using global::Elronex.Library;
    using global::Elronex.Library.Extensions;
    using System.ComponentModel.Composition;
    using System.Linq;

    public class TelemetryTeamTaskForAllEditConductor : TelemetryTeamEditBaseConductor, INavigationChild,
        ITelemetryTeamEditBaseConductor
    {
        [ImportingConstructor]
        public TelemetryTeamTaskForAllEditConductor(ITelemetryConductorFactory conductorFactory, IServiceLocator serviceLocator, Elronex.A2.Core.Telemetry.ITelemetryService telemetryService) 
            : base(conductorFactory, serviceLocator, telemetryService)
        {
            // Children must reference this conductor before activation so that their Navigate
            // calls reach it. Items[0] requires at least one child.
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            ActivateItem(Items[0]);
        }

        #region overrides

        public bool CanNavigateTo
        {
            get { return true; }
        }

        public INavigationConductor Navigator { get; set; }

        public override void ApplyData()
        {
            // ToList takes a snapshot of Teams before iterating. GetData's return value is
            // discarded, so only changes it makes to the team passed in take effect.
            _telemetryService.Teams.ToList().ForEach(team =>
            {
                Items.FirstOfTypeOrNull<TelemetryTeamTaskForAllEditViewModel>().GetData(team);
            });

            base.ApplyData();
        }

        #endregion
    }
}

/*
 * Variant of the team editor whose accept state follows CanNavigateNext, whose team name is
 * cleared after the base fills its combo boxes, and whose validation helper is created without
 * adding any rules of its own.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    using global::Elronex.AlphaControl.Services.Validation;
    using global::Elronex.Library;

    public class TelemetryTeamTaskForAllEditViewModel : TelemetryTeamEditViewModel
    {
        public TelemetryTeamTaskForAllEditViewModel(IServiceLocator serviceLocator, Elronex.A2.Core.Telemetry.ITelemetryService telemetryService) 
            : base(serviceLocator, telemetryService)
        {
        }

        public override bool CanNavigateAccept
        {
            get { return CanNavigateNext; }
        }

        protected override void SetComboBoxes()
        {
            base.SetComboBoxes();
            TeamName = null;
        }

        protected override IValidationHelper InitializeValidation()
        {
            return this.WithValidations();
        }
    }
}

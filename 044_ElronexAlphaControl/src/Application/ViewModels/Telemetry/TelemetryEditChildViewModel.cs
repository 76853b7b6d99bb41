using Elronex.A2.Core.Telemetry;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    /// <summary>
    /// Edit child of the telemetry screens: the wizard conductor with the telemetry service its pages
    /// write into.
    /// </summary>
    public abstract class TelemetryEditChildViewModel : EditChildViewModelBase
    {
        protected readonly ITelemetryService _telemetryService;

        protected TelemetryEditChildViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
            : base(serviceLocator)
        {
            _telemetryService = telemetryService;
        }
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    using Elronex.A2.Core.Telemetry;
    using Elronex.AlphaControl.Application.ViewModels.Telemetry.Helper;
    using Elronex.AlphaService.Database;
    using Elronex.Library;

    /// <summary>
    /// Provides the init values for the <see cref="TelemetryMonitoringItemConductorViewModelBase{T}"/>.
    /// </summary>
    public class TelemetryMonitoringItemInitValues : ITelemetryMonitoringItemInitValues
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TelemetryMonitoringItemInitValues"/> class.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        /// <param name="telemetryService">The telemetry service.</param>
        /// <param name="displayTimerType">Type of the display timer.</param>
        public TelemetryMonitoringItemInitValues(IServiceLocator serviceLocator, ITelemetryService telemetryService, DisplayTimerType displayTimerType)
        {
            // Values are stored as given; none is checked for null here.
            ServiceLocator = serviceLocator;
            TelemetryService = telemetryService;
            // DisplayTimerType is a value and is left as is on Dispose, unlike the references
            // below.
            DisplayTimerType = displayTimerType;
        }

        /// <summary>
        /// Gets the service locator.
        /// </summary>
        public IServiceLocator ServiceLocator { get; private set; }

        /// <summary>
        /// Gets the telemetry service.
        /// </summary>
        public ITelemetryService TelemetryService { get; private set; }

        /// <summary>
        /// Gets the type of the display timer.
        /// </summary>
        /// <value>
        /// The type of the display timer.
        /// </value>
        public DisplayTimerType DisplayTimerType { get; private set; }

        /// <summary>
        /// Gets or initializes the optional filtering view model.
        /// </summary>
        public IFilteringViewModel FilteringViewModel { get; set; }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose only drops references and disposes nothing it holds, since the locator and
            // service outlive this object.
            FilteringViewModel = null;
            ServiceLocator = null;
            TelemetryService = null;
        }
    }
}

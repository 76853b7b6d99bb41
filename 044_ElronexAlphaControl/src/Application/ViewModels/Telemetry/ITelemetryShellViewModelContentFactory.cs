/*
 * Factory for telemetry shell content. It builds a service bus for a named endpoint and queue,
 * networking and monitoring view models from a service locator, and a confirm routine with
 * alternate choices.
 */
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.A2.Core.Telemetry;
using Elronex.Library;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryShellViewModelContentFactory
    {
        IServiceBus CreateServiceBus(string nameOfEndpoint, string nameOfMessageQueue);
        INetworkingInfoViewModel CreateNetworkingInfoViewModel(IServiceLocator serviceLocator);
        /// <summary>
        /// The only factory method here that also takes the telemetry service.
        /// </summary>
        ITelemetryMonitoringViewModel CreateTelemetryMonitoringViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService);
        /// <summary>
        /// secondAlternateButtonText defaults to null, so callers may leave it out.
        /// </summary>
        IMessengerConfirmAlternateRoutine CreateMessengerConfirmAlternateRoutine(IIoC ioC, string header, string message, string alternateMessage, string alternateButtonText, string secondAlternateButtonText = null);
    }
}

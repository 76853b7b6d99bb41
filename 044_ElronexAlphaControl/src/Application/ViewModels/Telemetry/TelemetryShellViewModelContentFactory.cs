/*
 * Builds the concrete service bus, networking view model, telemetry monitoring view model and
 * confirmation routine that the telemetry shell works with, so callers depend only on the
 * interface. Each method constructs a new instance on every call and passes its arguments straight
 * through. Nothing is cached or shared between calls.
 */
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.Library;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryShellViewModelContentFactory : ITelemetryShellViewModelContentFactory
    {
        public IServiceBus CreateServiceBus(string nameOfEndpoint, string nameOfMessageQueue)
        {
            return new ServiceBus.ServiceBus(nameOfEndpoint, nameOfMessageQueue);
        }

        public INetworkingInfoViewModel CreateNetworkingInfoViewModel(IServiceLocator serviceLocator)
        {
            return new NetworkingInfoViewModel(serviceLocator);
        }

        public ITelemetryMonitoringViewModel CreateTelemetryMonitoringViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService)
        {
            return new TelemetryMonitoringViewModel(serviceLocator, telemetryService);
        }

        /// <summary>
        /// secondAlternateButtonText defaults to null and is handed on unchanged, so callers that
        /// need only one alternate button can leave it out.
        /// </summary>
        public IMessengerConfirmAlternateRoutine CreateMessengerConfirmAlternateRoutine(IIoC ioC, string header, string message, string alternateMessage, string alternateButtonText, string secondAlternateButtonText = null)
        {
            return new MessengerConfirmAlternateRoutine(ioC, header, message, alternateMessage, alternateButtonText, secondAlternateButtonText);
        }
    }
}

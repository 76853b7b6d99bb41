/*
 * Collects what the telemetry service takes from its host: settings, a service locator, the
 * personal network service, incident privacy, the local base station name, and a way to run
 * callbacks on the UI thread.
 */
namespace Elronex.A2.Core.Telemetry
{
    using System;
    using Elronex.A2.Core.AlphaPersonalNetwork;
    using Elronex.Library;
    using Elronex.Library.Settings;

    public interface ITelemetryServiceSettings : IDisposable
    {
        ISettings Settings { get; }

        IServiceLocator ServiceLocator { get; }

        IAlphaPersonalNetworkService AlphaPersonalNetworkService { get; }

        Boolean IsPrivateIncident { get; }

        String LocalBaseStationName { get; }

        void Initialize(Guid localNodeId, String messageQueueName);

        /// <summary>
        /// Hands the callback to the UI thread.
        /// </summary>
        void ExecuteOnUiThread(Action callback);
    }
}

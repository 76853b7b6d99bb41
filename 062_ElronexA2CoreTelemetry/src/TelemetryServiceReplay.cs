/*
 * A telemetry service for replay. It builds a replay client, turns every outgoing broadcast and
 * location message into a no-op, and skips service bus setup. Its SystemTime reports a time set
 * through SetNow. Because TelemetryTimerHandler reads SystemTime, timers advance only as fast as
 * the caller moves that time.
 */
namespace Elronex.A2.Core.Telemetry
{
    #region using directives

    using System;
    using Elronex.AlphaService.Telemetry;
    using Elronex.AlphaService.Telemetry.Helper;
    using Elronex.Library;
    using Elronex.Library.Settings;

    #endregion

    public class TelemetryServiceReplay : TelemetryService, ITelemetryReplay
    {
        /// <summary>
        /// Holds default(DateTime), which is DateTime.MinValue, until SetNow is first called.
        /// Timers registered before then start at that value.
        /// </summary>
        private DateTime virtualNow;

        #region Constructors

        /// <summary>
        /// Defaults to a service bus factory for the telemetry client endpoint.
        /// </summary>
        public TelemetryServiceReplay(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, ITelemetryNodeInfo telemetryNodeInfo)
            : this(settings, telemetryDatabaseShim, new ServiceBusFactory(ServiceBusEndPointNames.TelemetryClient), telemetryNodeInfo)
        {
        }

        public TelemetryServiceReplay(ITelemetryServiceSettings settings, ITelemetryDatabaseShim telemetryDatabaseShim, IServiceBusFactory serviceBusFactory, ITelemetryNodeInfo telemetryNodeInfo)
            : base(settings, telemetryDatabaseShim, serviceBusFactory, telemetryNodeInfo)
        {
        }

        #endregion #region Constructors

        #region Destructors

        ~TelemetryServiceReplay()
        {
            Dispose();
        }

        #endregion #region Destructors

        protected override ITelemetry CreateTelemetryClient(ITelemetryDatabaseShim telemetryDatabaseShim, IServiceBusFactory serviceBusFactory, ISettings settings, TelemetryClientObserver observer, ITelemetryNodeInfo telemetryNodeInfo)
        {
            // Passes this computer's unique id as a string, together with the same factory, shim,
            // settings, observer and node info the base hands in.
            return new TelemetryClientReplay(Computer.UniqueIdOfComputer().ToString(), serviceBusFactory, telemetryDatabaseShim, settings, observer, telemetryNodeInfo);
        }

        /// <summary>
        /// No-op, so replaying sends no local state to other nodes.
        /// </summary>
        public override void BroadcastLocalState()
        {
            // do nothing
        }

        public override void BroadcastStateRequest()
        {
            // do nothing
        }

        public override void SendLocation(string street, string city, string postalCode, string country, string description = null)
        {
            // do nothing
        }

        public override void SendLocation(double longitude, double latitude, int accuracy = 0)
        {
            // do nothing
        }

        /// <summary>
        /// No-op, so no service bus is set up for replay.
        /// </summary>
        protected override void SetupServiceBus()
        {
            // do nothing
        }

        public void SetNow(DateTime now)
        {
            // Each call simply overwrites the time. If the time moves backwards, running timers
            // compute more time left on their next Tick.
            virtualNow = now;
        }

        public override DateTime SystemTime
        {
            get
            {
                return virtualNow;
            }
        }
    }
}

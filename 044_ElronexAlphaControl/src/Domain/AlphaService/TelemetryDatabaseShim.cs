/*
 * Answers the telemetry database's request for the current incident id by reading it from the
 * ITelemetryIncident it is given. Disposal releases nothing: the finalizer and Dispose both lead
 * to an empty virtual Dispose(bool).
 */
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using System;

namespace Elronex.AlphaControl.Domain.AlphaService
{
    public class TelemetryDatabaseShim : ITelemetryDatabaseShim, IDisposable
    {
        private readonly ITelemetryIncident _telemetryIncident;

        public TelemetryDatabaseShim(ITelemetryIncident telemetryIncident)
        {
            this._telemetryIncident = telemetryIncident;
        }

        ~TelemetryDatabaseShim()
        {
            this.Dispose(false);
        }

        public Guid GetCurrentIncidentId()
        {
            // Returns the ID of whatever incident GetCurrentIncident returns at the moment of the
            // call.
            return this._telemetryIncident.GetCurrentIncident().ID;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

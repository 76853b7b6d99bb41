/*
 * Answers database code's requests for the current incident ID by asking the injected telemetry
 * incident source on every call, without caching.
 */
using System;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    public class TelemetryDatabaseShim : ITelemetryDatabaseShim
    {
        private readonly ITelemetryIncident _telemetryIncident;

        public TelemetryDatabaseShim(ITelemetryIncident telemetryIncident)
        {
            _telemetryIncident = telemetryIncident;
        }

        ~TelemetryDatabaseShim()
        {
            Dispose(false);
        }

        public Guid GetCurrentIncidentId()
        {
            return _telemetryIncident.GetCurrentIncident().ID;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// An empty hook shared by Dispose and the finalizer; the class holds nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

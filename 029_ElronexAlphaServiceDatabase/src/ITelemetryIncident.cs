/*
 * Contract for handling incidents from telemetry: a settable AliveIncident number, a check for and
 * fetch of the current incident, and a timestamp refresh. It can close an incident on timeout, by
 * id, as the current one, or all open ones at once.
 */
using System;

namespace Elronex.AlphaService.Database {

    public interface ITelemetryIncident {

        int AliveIncident { get; set; }

        bool HasCurrentIncident();
        Incident GetCurrentIncident();
        void RefreshIncidentTimestamp(Guid incidentId);
        void CloseCurrentIncidentOnTimeout();
        void CloseCurrentIncidentOnTimeout(bool forceClosing);
        void CloseCurrentIncident();
        void CloseCurrentIncident(DateTime? endedAt);
        void CloseIncident(Guid id);
        void CloseIncident(Guid id, DateTime? endedAt);
        void CloseAllOpenIncidents();
    }
}

/*
 * Database contract used from telemetry: it stores a node's state by id and lists connected node
 * ids. It also reads and writes incident data and fetches all incidents, with results returned as
 * response message types.
 */
using System;
using System.Collections.Generic;
using Elronex.AlphaService.Database.Messages;
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Database {

    public interface ITelemetryDB {

        void SaveState(Guid id, TelemetryState state);

        IEnumerable<Guid> GetConnectedTelemetryNodeIds();

        DatabaseReplayGetAllIncidentsResponse GetAllIncidents();

        DatabaseIncidentDataPutResponse PutIncidentData(DatabaseIncidentData data);
        DatabaseIncidentDataGetResponse GetIncidentData(Guid id);
    }
}

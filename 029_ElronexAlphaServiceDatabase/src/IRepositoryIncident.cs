/*
 * Disposable Incident repository that exposes its Entity Framework DbContext. It adds deletion by
 * id, a timestamp refresh and read, and a search for a running incident given a timeout limit.
 */
using System;
using System.Data.Entity;
using Elronex.AlphaService.Database.Models;

namespace Elronex.AlphaService.Database {
    public interface IRepositoryIncident : IDatabaseRepository<Incident>, IDisposable {

        // Db context
        DbContext DatabaseContext { get; }

        int Delete(Guid IncidentID);
        void RefreshIncidentTimeStamp(Guid incidentId);
        DateTime GetMostCurrentIncidentTimeStamp(Guid incidentId);
        Incident GetRunningIncident(DateTime incidentTimeoutLimit);
    }
}

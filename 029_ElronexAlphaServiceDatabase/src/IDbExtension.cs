/*
 * Declares helpers that run raw SQL with positional parameters, read the database server's current
 * time and read or refresh an incident's timestamp.
 */
using System;

namespace Elronex.AlphaService.Database
{
    public interface IDbExtension : IDisposable
    {
        int ExecuteNonQuery(string sql, params object[] parameter);

        ReturnType ExecuteScalar<ReturnType>(string sql, params object[] parameter);

        DateTime GetDateTimeFromDatabaseServer();

        void RefreshIncidentTimeStamp(Guid incidentId);

        DateTime GetMostCurrentIncidentTimeStamp(Guid incidentId);
        Incident GetRunningIncident(DateTime incidentTimeoutLimit);
    }
}

/*
 * Runs SQL Server statements for three jobs: reading the database server's current time, setting
 * an incident row's TimeStamp to the server clock, and reading the latest TimeStamp among an
 * incident's IncidentProtoBuf rows. Each override passes its constant statement to the base
 * class's ExecuteScalar or ExecuteNonQuery helper, with the incident id as the value for @p1 where
 * the statement needs one.
 */
using System;
using System.Data.Entity;

namespace Elronex.AlphaService.Database
{
    public class DbExtensionMsSql : DbExtensionDefault
    {
        private const string SelectServerDateTime = "SELECT SYSDATETIME()";
        private const string SetIncidentTimeStamp = "UPDATE [Incident] SET [TimeStamp] = GETDATE() WHERE [ID] = @p1";
        private const string SelectMostCurrentIncidentTimeStamp = "SELECT MAX([TimeStamp]) FROM [IncidentProtoBuf] WHERE [IncidentID] = @p1";

        public DbExtensionMsSql(DbContext dbContext) : base(dbContext)
        {

        }

        public override DateTime GetDateTimeFromDatabaseServer()
        {
            return ExecuteScalar<DateTime>(SelectServerDateTime);
        }

        public override void RefreshIncidentTimeStamp(Guid incidentId)
        {
            ExecuteNonQuery(SetIncidentTimeStamp, incidentId); // @p1 = incidentId
        }

        public override DateTime GetMostCurrentIncidentTimeStamp(Guid incidentId)
        {
            return ExecuteScalar<DateTime>(SelectMostCurrentIncidentTimeStamp, incidentId); // @p1 = incidentId
        }
    }
}

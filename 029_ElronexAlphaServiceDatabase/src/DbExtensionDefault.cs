/*
 * Runs hand-written SQL on the context's database connection for server time, incident timestamps
 * and the running incident, turning positional values into provider parameters first. The caller
 * supplies the context, and Dispose only drops it without disposing it.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// Raw SQL beside the entity sets, in the SQL of the default (Firebird) database. Values are passed as
    /// parameters named @p1..@pN in the order given.
    /// </summary>
    public class DbExtensionDefault : IDbExtension
    {
        private const string SelectServerDateTime = "SELECT CURRENT_TIMESTAMP FROM RDB$DATABASE";
        /// <summary>
        /// Quoted names are case-sensitive in Firebird, so they must match the table and column
        /// names exactly.
        /// </summary>
        private const string SetIncidentTimeStamp = "UPDATE \"Incident\" SET \"TimeStamp\" = CURRENT_TIMESTAMP WHERE \"ID\" = @p1";
        private const string SelectMostCurrentIncidentTimeStamp = "SELECT MAX(\"TimeStamp\") FROM \"IncidentProtoBuf\" WHERE \"IncidentID\" = @p1";

        private DbContext dbContext;

        public DbExtensionDefault(DbContext dbContext)
        {
            this.dbContext = dbContext;
        }

        public int ExecuteNonQuery(string sql, params object[] parameter)
        {
            return this.dbContext.Database.ExecuteSqlCommand(sql, this.CreateParameters(parameter));
        }

        public ReturnType ExecuteScalar<ReturnType>(string sql, params object[] parameter)
        {
            // Returns the first row of the result, or default(ReturnType), such as
            // DateTime.MinValue, when the query gives no rows.
            return this.dbContext.Database.SqlQuery<ReturnType>(sql, this.CreateParameters(parameter)).FirstOrDefault();
        }

        public virtual DateTime GetDateTimeFromDatabaseServer()
        {
            return this.ExecuteScalar<DateTime>(SelectServerDateTime);
        }

        public virtual void RefreshIncidentTimeStamp(Guid incidentId)
        {
            this.ExecuteNonQuery(SetIncidentTimeStamp, incidentId);
        }

        public virtual DateTime GetMostCurrentIncidentTimeStamp(Guid incidentId)
        {
            return this.ExecuteScalar<DateTime>(SelectMostCurrentIncidentTimeStamp, incidentId);
        }

        /// <summary>
        /// Returns the newest incident that has no end and whose TimeStamp is at or after the
        /// limit, or null when there is none.
        /// </summary>
        public virtual Incident GetRunningIncident(DateTime incidentTimeoutLimit)
        {
            return this.dbContext.Set<Incident>()
                .Where(item => !item.EndedAt.HasValue && item.TimeStamp >= incidentTimeoutLimit)
                .OrderByDescending(item => item.TimeStamp)
                .FirstOrDefault();
        }

        public void Dispose()
        {
            this.dbContext = null;
        }

        private object[] CreateParameters(object[] values)
        {
            values = values ?? new object[0];
            var result = new object[values.Length];
            // The command only serves as a parameter factory, and the parameters outlive its
            // disposal.
            using (DbCommand command = this.dbContext.Database.Connection.CreateCommand())
            {
                for (var i = 0; i < values.Length; i++)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + (i + 1);
                    parameter.Value = values[i] ?? DBNull.Value;
                    result[i] = parameter;
                }
            }

            return result;
        }
    }
}

/*
 * Deletes LicenseInfo rows with raw SQL through AlphaControlContext.DbExtension, and measures
 * their age against the database server's clock.
 */
using System;

namespace Elronex.AlphaService.Database
{
    public class RepositoryLicenseInfo : DatabaseRepository<LicenseInfo>, IRepositoryLicenseInfo
    {
        private const string SqlDeleteByTimeStamp = 
            "DELETE FROM \"LicenseInfo\" WHERE \"TimeStamp\" < @p1";
        private const string SqlDeleteBySystemId =
            "DELETE FROM \"LicenseInfo\" WHERE \"SystemID\" = @p1";

        public RepositoryLicenseInfo() : base(false, false, true) {}

        /// <summary>
        /// Fetch datetime(UTC) from database server.
        /// </summary>
        public DateTime GetDateTimeFromDatabaseServer()
        {
            return AlphaControlContext.DbExtension.GetDateTimeFromDatabaseServer();
        }

        // Methods
        public int DeleteIfOlderThan(TimeSpan offset)
        {
            // The cutoff is server time minus offset. With server time 12:00 and an offset of 2h,
            // rows stamped before 10:00 are deleted.
            return AlphaControlContext.DbExtension.ExecuteNonQuery(
                SqlDeleteByTimeStamp,
                GetDateTimeFromDatabaseServer() - offset);
        }
        public int Delete(Guid systemId)
        {
            return AlphaControlContext.DbExtension.ExecuteNonQuery(
                SqlDeleteBySystemId,
                systemId);
        }
    }
}

using System;
using System.Linq;

namespace Elronex.AlphaService.Database {
    public interface IRepositoryLicenseInfo : IDatabaseRepository<LicenseInfo>, IDisposable {

        /// <summary>
        /// Delete license info from the database if it's timestamp is older than given TimeSpan and return count of deleted licenses.
        /// Typically only one license info are deleted or none.
        /// This method is usefull to delete old license info when new available.
        /// The offset is transient which means that if the clock is adjusted and newer licenses are added then the old license info wiil not removed by the delete.
        /// </summary>
        int DeleteIfOlderThan(TimeSpan offset);
        /// <summary>
        /// Removes the license info stored for one system id and returns the count deleted.
        /// </summary>
        int Delete(Guid systemId);
        /// <summary>
        /// Reads the time from the database server, the clock that license timestamps are compared
        /// against.
        /// </summary>
        DateTime GetDateTimeFromDatabaseServer();
    }
}

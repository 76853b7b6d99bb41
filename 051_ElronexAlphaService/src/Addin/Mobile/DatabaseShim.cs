/*
 * Reads, adds and removes cloud registration rows whose LocalID matches a client id. It also maps
 * a row to the RegistrationInfo that the mobile code consumes. Each public method opens its own
 * repository through CreateRepository and disposes it before returning. No repository or row is
 * cached between calls, so each call sees the current database contents. Writes are committed with
 * SaveChanges inside the same using block, before the repository is disposed.
 */
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Mobile;
using System;

namespace Elronex.AlphaService.Addin.Mobile
{
    public class DatabaseShim : IDatabaseShim
    {
        /// <summary>
        /// Kept so that each call can create a new repository.
        /// </summary>
        private readonly IDatabaseRepositoryFactory _repositoryFactory;

        /// <summary>
        /// ctor
        /// </summary>
        public DatabaseShim(IDatabaseRepositoryFactory repositoryFactory)
        {
            _repositoryFactory = repositoryFactory;
        }

        public RegistrationInfo GetCloudRegistrationInfo(string clientId)
        {
            CloudRegistration registration;

            // Get info
            using (IDatabaseRepository<CloudRegistration> repository = CreateRepository())
            {
                // Only the first row whose LocalID equals the client id is used. The comparison is
                // an exact, case-sensitive string match.
                registration = repository.FirstOrDefault(r => r.LocalID.Equals(clientId));
            }

            // Return it
            if (registration != null)
            {
                return new RegistrationInfo() {
                    Id = registration.ID,
                    LocalId = registration?.LocalID,
                    CloudId = registration.CloudID,
                    CustomerId = registration.CustomerID,
                    CustomerName = registration.CustomerName,
                    NodeName = registration.NodeName,
                    IotThingName = registration.IotThingName,
                    IotConnectionString = registration.IotConnectionString,
                    RestApiConnectionString = registration.RestApiConnectionString
                };
            }

            // A client id with no stored registration gives null rather than an exception, so
            // callers must check for it.
            return null;
        }

        /// <summary>
        /// Adds cloudregistration to the repository
        /// </summary>
        public void StoreCloudRegistration(string clientId, string cloudId, string customerId,
                                           string nodeName, string customerName, string iotThingName,
                                           string iotEndpoint, string restApiEndpoint)
        {
            // Create the DAO
            CloudRegistration registration = new CloudRegistration() {
                LocalID = clientId,
                CloudID = cloudId,
                CustomerID = customerId,
                NodeName = nodeName,
                CustomerName = customerName,
                IotThingName = iotThingName,
                IotConnectionString = iotEndpoint,
                RestApiConnectionString = restApiEndpoint
            };

            // A new row is inserted without looking for an existing one with the same client id.
            // Storing the same client twice leaves two rows, and reads then see only the first
            // match.
            using (IDatabaseRepository<CloudRegistration> repository = CreateRepository())
            {
                repository.Insert(registration);
                // Without SaveChanges the insert would not be persisted when the repository is
                // disposed.
                repository.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes a registration
        /// </summary>
        public void DeleteCloudRegistration(string clientId)
        {
            using (IDatabaseRepository<CloudRegistration> repository = CreateRepository())
            {
                // An unknown client id leaves the table untouched and does not call SaveChanges.
                // When several rows match, only the first one is deleted.
                if (repository.FirstOrDefault(r => r.LocalID.Equals(clientId)) != null)
                {
                    repository.Delete(repository.FirstOrDefault(r => r.LocalID.Equals(clientId)));
                    repository.SaveChanges();
                }
            }
        }

        private IDatabaseRepository<CloudRegistration> CreateRepository()
        {
            // All three repository creation flags are passed as true for every operation in this
            // class.
            return _repositoryFactory.CreateDatabaseRepository<CloudRegistration>(true, true, true);
        }
    }
}

/*
 * Stores, reads back as a RegistrationInfo, and deletes the cloud registration kept per client id,
 * including its IoT and REST endpoints.
 */
namespace Elronex.AlphaService.Mobile
{
    public interface IDatabaseShim
    {
        RegistrationInfo GetCloudRegistrationInfo(string clientId);

        void StoreCloudRegistration(string clientId, string cloudId, string customerId, string nodeName, string customerName,
            string iotThingName, string iotEndpoint, string restApiEndpoint);

        void DeleteCloudRegistration(string clientId);
    }
}

namespace Elronex.AlphaService.Mobile.RestApi
{
    using RestSharp;

    /// <summary>
    /// <see cref="IRestClientFactory"/>
    /// </summary>
    public class RestClientFactory : IRestClientFactory
    {
        /// <summary>
        /// <see cref="IRestClientFactory"/>
        /// </summary>
        /// <param name="connectionData"></param>
        /// <returns></returns>
        public IRestClient Create(IMobileConnectionData connectionData)
        {
            // The connection string is read at creation time; a client already made does not
            // follow a later Invalidate.
            return new RestClient(connectionData.ConnectionString);
        }
    }
}

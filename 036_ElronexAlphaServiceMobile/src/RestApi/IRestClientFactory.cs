/*
 * Builds a RestSharp client from mobile connection data.
 */
using RestSharp;

namespace Elronex.AlphaService.Mobile.RestApi
{
    public interface IRestClientFactory 
    {
        IRestClient Create(IMobileConnectionData connectionData);
    }
}

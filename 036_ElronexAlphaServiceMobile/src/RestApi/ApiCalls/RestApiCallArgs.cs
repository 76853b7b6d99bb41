namespace Elronex.AlphaService.Mobile.RestApi.ApiCalls
{
    using RestSharp;

    /// <summary>
    /// provides the arguments for a call to the Rest Api.
    /// </summary>
    public class RestApiCallArgs
    {
        /// <summary>
        /// gets the rest client to use for the call
        /// </summary>
        public IRestClient RestClient { get; set; }
    }
}

namespace Elronex.AlphaService.Mobile.RestApi.ApiCalls
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// api call handler for Rest Api: handles the message of type T and answers with R
    /// </summary>
    public interface IRestApiCallHandler<T, R>
    {
        R Execute(RestApiCallArgs args, T message);

        IEnumerable<Object> GetAdditionalMessages();
    }
}

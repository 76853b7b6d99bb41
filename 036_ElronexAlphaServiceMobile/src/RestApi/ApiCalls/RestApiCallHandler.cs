namespace Elronex.AlphaService.Mobile.RestApi.ApiCalls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Elronex.Library;

    using NLog;

    /// <summary>
    /// api call handler for Rest Api
    /// </summary>
    /// <typeparam name="T">input type</typeparam>
    /// <typeparam name="R">output type</typeparam>
    public abstract class RestApiCallHandler<T, R> : IRestApiCallHandler<T, R>
    {
        /// <summary>
        /// gets the service locator instance
        /// </summary>
        protected readonly IServiceLocator _serviceLocator;

        /// <summary>
        /// gets the logger instance
        /// </summary>
        protected readonly Logger Logger = LogManager.GetLogger("Elronex.AlphaService.Mobile.RestApi.ApiCalls.RestApiCallHandler");

        /// <summary>
        /// constructs a new instance of <see cref="RestApiCallHandler{T,R}"/>
        /// </summary>
        /// <param name="serviceLocator"></param>
        protected RestApiCallHandler(IServiceLocator serviceLocator)
        {
            // Subclasses need a constructor taking only IServiceLocator, because handlers are
            // built by reflection with that single argument.
            this._serviceLocator = serviceLocator;
        }

        /// <summary>
        /// executes the call
        /// </summary>
        /// <param name="args">the call args</param>
        /// <param name="message">the message</param>
        /// <returns>the reponse</returns>
        public abstract R Execute(RestApiCallArgs args, T message);

        /// <summary>
        /// <see cref="IRestApiCallHandler"/>
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<Object> GetAdditionalMessages()
        {
            // By default nothing follows a call; overrides yield messages that are sent after the
            // reply.
            return Enumerable.Empty<Object>();
        }
    }
}

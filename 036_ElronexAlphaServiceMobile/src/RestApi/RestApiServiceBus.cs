namespace Elronex.AlphaService.Mobile.RestApi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Elronex.AlphaService.Mobile.RestApi.ApiCalls;
    using Elronex.Library;
    using Elronex.Library.Extensions;
    using Elronex.ServiceBus;

    /// <summary>
    /// provides a service bus which uses REST Api
    /// </summary>
    public class RestApiServiceBus : Elronex.ServiceBus.ServiceBus, IRestApiServiceBus
    {
        #region Inner Class

        /// <summary>
        /// provides a wrapper for an <see cref="IRestApiCallHandler"/>
        /// </summary>
        public class CallHandlerShim
        {
            private readonly Type[] _genericArguments;
            private readonly MethodInfo _execute;
            private readonly MethodInfo _getAdditionalMessages;
            private readonly object _handler;

            /// <summary>
            /// constructs a new instance of <see cref="CallHandlerShim"/>
            /// </summary>
            /// <param name="handler"></param>
            public CallHandlerShim(object handler)
            {
                this._handler = handler;
                var type = handler.GetType();
                // The generic arguments come from the direct base type, so a handler must derive
                // straight from RestApiCallHandler<T, R>; here index 0 is the request type T.
                this._genericArguments = type.BaseType.GetGenericArguments();
                // A handler with overloads of Execute makes GetMethod throw
                // AmbiguousMatchException.
                this._execute = type.GetMethod("Execute");
                this._getAdditionalMessages = type.GetMethod("GetAdditionalMessages");
            }

            /// <summary>
            /// gets additional messages after successful execution
            /// </summary>
            public IEnumerable<Object> AdditionalMessages { get; private set; }

            /// <summary>
            /// yields the callhandler can execute the given message
            /// </summary>
            /// <param name="message"></param>
            /// <returns></returns>
            public bool CanExecute(object message)
            {
                // Exact type match only: a message of a type derived from T is not handled.
                return this._genericArguments.IndexOf(message.GetType()).Equals(0);
            }

            /// <summary>
            /// executes the handler
            /// </summary>
            /// <param name="args"></param>
            /// <param name="message"></param>
            /// <returns></returns>
            public object Execute(RestApiCallArgs args, object message)
            {
                var result = this._execute.Invoke(this._handler, new[] { args, message });

                // Read right after Execute so it reflects that call; shared state, so calls must
                // not overlap.
                this.AdditionalMessages = this._getAdditionalMessages.Invoke(this._handler, null) as IEnumerable<object>;

                return result;
            }
        }

        #endregion

        /// <summary>
        /// gets the logger instance
        /// </summary>
        private static readonly NLog.Logger Logger = NLog.LogManager.GetLogger(typeof(RestApiServiceBus).FullName);

        /// <summary>
        /// gets the connection data for this service bus
        /// </summary>
        private readonly IRestApiConnectionData _connectionData;

        /// <summary>
        /// gets the client factory
        /// </summary>
        private readonly IRestClientFactory _clientFactory;

        /// <summary>
        /// gets the service locator instance
        /// </summary>
        private readonly IServiceLocator _serviceLocator;

        /// <summary>
        /// defines the list of api call handlers
        /// </summary>
        private readonly List<CallHandlerShim> _listApiCallHandler = new List<CallHandlerShim>();

        /// <summary>
        /// constructs a new instance of <see cref="RestApiServiceBus"/>
        /// </summary>
        /// <param name="clientFactory"></param>
        /// <param name="messageQueueFactory"></param>
        /// <param name="connectionData"></param>
        /// <param name="nameOfEndpoint"></param>
        /// <param name="serviceLocator"></param>
        /// <param name="messageQueueName"></param>
        public RestApiServiceBus(IServiceLocator serviceLocator, IRestClientFactory clientFactory, String nameOfEndpoint, String messageQueueName, IMessageQueueFactory messageQueueFactory, IRestApiConnectionData connectionData)
            : base(nameOfEndpoint, messageQueueName, messageQueueFactory)
        {
            this._serviceLocator = serviceLocator;
            this._connectionData = connectionData;
            this._clientFactory = clientFactory;

            // The handlers are created once, so one instance serves all messages and keeps state
            // between Execute and GetAdditionalMessages.
            this._listApiCallHandler.AddRange(this.GetApiCallHandler());

            this.Subscribe<Object>(this.ProcessMessage);
        }

        /// <summary>
        /// revalidates the connection data
        /// </summary>
        public void Invalidate()
        {
            this._connectionData.Invalidate();
        }

        /// <summary>
        /// yields the list of <see cref="IRestApiCallHandler"/>
        /// </summary>
        /// <returns>list of available <see cref="IRestApiCallHandler"/> instances</returns>
        protected virtual IEnumerable<CallHandlerShim> GetApiCallHandler()
        {
            var callInterface = typeof(IRestApiCallHandler<,>);

            // Only the assembly holding the interface is searched, so handlers defined in other
            // assemblies are not found.
            var types = callInterface.Assembly.FindClassesWithInterface(callInterface);

            foreach (var type in types)
            {
                var constructors = type.GetConstructors();

                if (constructors.Any())
                {
                    // The first public constructor is used and must take exactly one
                    // IServiceLocator parameter; any other signature fails in Invoke.
                    var constructor = constructors.First();

                    object handler;

                    var parameters = new[] { this._serviceLocator };

                    handler = constructor.Invoke(parameters);

                    Logger.Debug("Registering rest api call shim: {0}", type);

                    yield return new CallHandlerShim(handler);
                }
            }
        }

        /// <summary>
        /// processes the incoming messages
        /// </summary>
        /// <param name="args"></param>
        /// <param name="message"></param>
        private void ProcessMessage(IMessageArgs args, Object message)
        {
            foreach (var handler in this._listApiCallHandler)
            {
                if (handler.CanExecute(message))
                {
                    // A fresh REST client per call picks up a connection string changed by
                    // Invalidate.
                    var response = handler.Execute(this.CreateCallArgs(), message);

                    // send response
                    this.Reply(response);

                    // send additional messages
                    foreach (var msg in handler.AdditionalMessages)
                    {
                        this.Send(msg);
                    }

                    // Only the first handler matching the message type runs.
                    break;
                }
            }
        }

        /// <summary>
        /// creates nuew instance of arguments used for calls
        /// </summary>
        /// <returns></returns>
        private RestApiCallArgs CreateCallArgs()
        {
            return new RestApiCallArgs
            {
                RestClient = this._clientFactory.Create(this._connectionData)
            };
        }
    }
}

/*
 * Bridges the mobile REST side onto the service bus: it builds an outward bus under the endpoint's
 * name, an incoming bus and a REST service bus, wires messages between them and reports a
 * connection state. The incoming bus and the REST service bus are both created with one queue
 * name, the endpoint name joined with "msg". A registration-complete message seen on the incoming
 * bus is sent on outward and makes the REST service bus reload its connection data. Dispose
 * releases the three buses.
 */
namespace Elronex.AlphaService.Mobile.RestApi
{
    using System;

    using Elronex.AlphaService.Contracts;
    using Elronex.AlphaService.Messages;
    using Elronex.AlphaService.Mobile.Messages;
    using Elronex.Library;
    using Elronex.Library.Extensions;
    using Elronex.ServiceBus;

    using NLog;

    /// <summary>
    /// connection info for an Rest Api connection
    /// </summary>
    public class RestApiEndPoint : IMobileEndPoint
    {
        #region Fields

        /// <summary>
        /// logger
        /// </summary>
        private static readonly Logger Logger = LogManager.GetLogger(typeof(RestApiEndPoint).FullName);

        /// <summary>
        /// contains the service bus instance to use
        /// </summary>
        private IServiceBus _serviceBus;

        /// <summary>
        /// inward communication using message queue
        /// </summary>
        private IServiceBus _inServiceBus;

        /// <summary>
        /// gets the service locator instance
        /// </summary>
        private readonly IServiceLocator _serviceLocator;
        /// <summary>
        /// Runs the REST call handlers; its Invalidate reloads the connection data its REST clients
        /// are built from.
        /// </summary>
        private IRestApiServiceBus _restApiServiceBus;

        #endregion

        /// <summary>
        /// constructs a new instance of <see cref="RestApiEndPoint"/>
        /// </summary>
        /// <param name="name"></param>
        /// <param name="serviceLocator"></param>
        /// <param name="restApiServiceBusFactory"></param>
        public RestApiEndPoint(string name, IServiceLocator serviceLocator, IRestApiServiceBusFactory restApiServiceBusFactory)
        {
            Logger.Debug("Start");

            this._serviceLocator = serviceLocator;

            // State has a private setter and is assigned only here, so GetConnectionInfo reports
            // CONNECTED for every instance in the shown code.
            this.State = MobileEndPointState.Connected;

            // The factory prefixes the given name with the mobile REST API endpoint name;
            // MobileManager passes its client id as that name.
            var endpointName = this._serviceLocator.Resolve<IRestApiEndPointFactory>().GetEndpointName(name);
            var messageQueueName = ServiceBusEndPointNameHelper.Concat(endpointName, "msg");

            this._serviceBus = this._serviceLocator.Resolve<IServiceBusFactory>().Create(endpointName);
            this._inServiceBus = this._serviceLocator.Resolve<IServiceBusFactory>().Create(
                ServiceBusEndPointNameHelper.Concat(endpointName, ServiceBusEndPointNames.Incoming),
                messageQueueName);

            // Its outgoing endpoint name is built from the raw name, not the prefixed endpoint
            // name, while its queue name is the same one the incoming bus uses.
            this._restApiServiceBus = restApiServiceBusFactory.Create(
                this._serviceLocator.Resolve<IRestClientFactory>(),
                ServiceBusEndPointNameHelper.Concat(name, ServiceBusEndPointNames.Outgoing),
                messageQueueName);

            // MobileManager addresses forwarded register and unregister requests to this name.
            this.Name = this._serviceBus.Endpoint;

            this.SubscribeServiceBus();
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~RestApiEndPoint()
        {
            this.Dispose(false);

            Logger.Debug("Finishing");
        }

        #region IMobileEndPoint Implementation

        /// <summary>
        /// gets the name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// gets the state
        /// </summary>
        public MobileEndPointState State { get; private set; }

        /// <summary>
        /// gets a formatted string
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            return String.Format("{0} [{1}]", this.Name, this.State);
        }

        /// <summary>
        /// safely works the dispose-pattern
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // From the finalizer, disposing is false and nothing is released; the buses are
            // disposed only through Dispose(), which then suppresses finalization.
            if (!disposing)
            {
                return;
            }

            // Disposal runs in reverse of creation: REST service bus, then incoming bus, then
            // outward bus.
            TypeExtensions.SafeDispose(ref this._restApiServiceBus);
            TypeExtensions.SafeDispose(ref this._inServiceBus);
            TypeExtensions.SafeDispose(ref this._serviceBus);
        }

        /// <summary>
        /// <see cref="IDisposable"/>
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("Disposing");

            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public AvailableCloudConnectionResponse.Connection GetConnectionInfo()
        {
            var connection = new AvailableCloudConnectionResponse.Connection();
            // Any state other than Connected maps to NOT_CONNECTED.
            switch (this.State)
            {
                case MobileEndPointState.Connected:
                    connection.state = AvailableCloudConnectionResponse.Connection.State.CONNECTED;
                    break;
                default:
                    connection.state = AvailableCloudConnectionResponse.Connection.State.NOT_CONNECTED;
                    break;
            }
            return connection;
        }

        #endregion

        #region Callbacks

        private void SubscribeServiceBus()
        {
            // proxy messages between the inner queue and the endpoint
            this._serviceBus.Subscribe<object>(this._inServiceBus);
            this._inServiceBus.Subscribe<object>(this._serviceBus);

            // Besides the blanket relay above, registration-complete messages also reach their own
            // handler.
            this._inServiceBus.Subscribe<MobileMessageRegistrationComplete>(this.ProcessMobileMessageRegistrationComplete);
        }

        private void ProcessMobileMessageRegistrationComplete(IMessageArgs args, MobileMessageRegistrationComplete message)
        {
            this._serviceBus.Send(message);
            // After a stored registration, RestApiConnectionData takes the registration's
            // RestApiConnectionString instead of the settings' URL, so REST clients created for
            // later calls use the registered address.
            this._restApiServiceBus.Invalidate();
        }

        #endregion
    }
}

namespace Elronex.AlphaService.Mobile
{
    using System;
    using System.Diagnostics;
    using System.Reflection;

    using Elronex.AlphaService.Contracts;
    using Elronex.AlphaService.Messages;
    using Elronex.AlphaService.Messages.Cloud;
    using Elronex.AlphaService.Mobile.Mqtt;
    using Elronex.AlphaService.Mobile.RestApi;
    using Elronex.Library;
    using Elronex.Library.Extensions;
    using Elronex.Library.Settings;
    using Elronex.ServiceBus;

    using NLog;

    /// <summary>
    /// provides the account management service
    /// </summary>
    public sealed class MobileManager : IDisposable
    {
        /// <summary>
        /// gets the logger instance
        /// </summary>
        private static readonly Logger Logger = LogManager.GetLogger(typeof (MobileManager).FullName);

        /// <summary>
        /// gets or sets the service bus
        /// </summary>
        private IServiceBus _serviceBus;

        /// <summary>
        /// gets the mobile settings
        /// </summary>
        private readonly MobileSettings _settings;

        /// <summary>
        /// gets the Mqtt endpoint
        /// </summary>
        private IMobileEndPoint _mqttEndPoint;

        /// <summary>
        /// gets the RestApi endpoint
        /// </summary>
        private IMobileEndPoint _restApiEndPoint;

        /// <summary>
        /// current version
        /// </summary>
        private Version _currentVersion;

        /// <summary>
        /// gets the service locator
        /// </summary>
        private readonly IServiceLocator _serviceLocator;

        /// <summary>
        /// flag to be disposed
        /// </summary>
        private Boolean _disposed;

        /// <summary>
        /// constructs a new instance of <see cref="MobileManager"/>
        /// </summary>
        public MobileManager(IServiceLocator serviceLocator)
        {
            // Construction order matters: settings must be read before the endpoints are created,
            // because both factories receive these settings and the ClientId derived from them.
            Logger.Debug("Starting");

            this._serviceLocator = serviceLocator;
            this._settings = new MobileSettings();
            this._serviceBus = this._serviceLocator.Resolve<IServiceBusFactory>().Create(ServiceBusEndPointNames.Mobile);

            this.LoadSettings(this._settings);

            this.SetupMqtt(this._settings);
            this.SetupRestApi(this._settings);

            this.SubscribeServiceBus();
        }

        /// <summary>
        /// sets up the MQTT
        /// </summary>
        /// <param name="settings"></param>
        private void SetupMqtt(MobileSettings settings)
        {
            // ClientId is read once here, so a later change in settings does not rename an
            // existing endpoint.
            this._mqttEndPoint = this._serviceLocator.Resolve<IMqttEndPointFactory>().Create(this._serviceLocator, settings, ClientId);
        }

        /// <summary>
        /// sets up the rest api
        /// </summary>
        /// <param name="settings"></param>
        private void SetupRestApi(MobileSettings settings)
        {
            this._restApiEndPoint = this._serviceLocator.Resolve<IRestApiEndPointFactory>().Create(this._serviceLocator, settings, ClientId);
        }

        /// <summary>
        /// <see cref="IDisposable"/>
        /// </summary>
        private void DisposeEndpoints()
        {
            TypeExtensions.SafeDispose(ref this._mqttEndPoint);

            TypeExtensions.SafeDispose(ref this._restApiEndPoint);
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~MobileManager()
        {
            // The finalizer runs this same public Dispose, so it also disposes the endpoints and
            // the bus; the _disposed flag keeps a second call from doing it twice.
            this.Dispose();
        }

        /// <summary>
        /// <see cref="IDisposable"/>
        /// </summary>
        public void Dispose()
        {
            if (this._disposed)
            {
                return;
            }

            this._disposed = true;

            Logger.Debug("Disposing");

            this.DisposeEndpoints();

            TypeExtensions.SafeDispose(ref this._serviceBus);
        }

        /// <summary>
        /// loads the account service settings
        /// </summary>
        /// <param name="settings"></param>
        private void LoadSettings(MobileSettings settings)
        {
            var settingsProvider = this._serviceLocator.Resolve<ISettings>();

            settingsProvider.Read(settings);
        }

        /// <summary>
        /// subscribes to the service bus
        /// </summary>
        private void SubscribeServiceBus()
        {
            this._serviceBus.Subscribe<AvailableCloudConnectionRequest>(
                this.ProcessAvailableCloudConnectionRequest);

            // alphaCONTROL asks this endpoint to register or unregister the node; the REST endpoint's call handlers answer.
            this._serviceBus.Subscribe<RegisterNodeInCloudRequest>(this.ForwardToRestApi<RegisterNodeInCloudResponse>);
            this._serviceBus.Subscribe<UnregisterNodeFromCloudRequest>(this.ForwardToRestApi<UnregisterNodeFromCloudResponse>);
        }

        /// <summary>
        /// Passes a cloud call on to the REST endpoint and its answer back to the asking endpoint.
        /// </summary>
        private void ForwardToRestApi<TResponse>(IMessageArgs messageArgs, object request) where TResponse : class
        {
            // A broadcast reaches the REST endpoint itself.
            if (messageArgs.IsFor == Receiver.All)
            {
                return;
            }

            this._serviceBus.Message
                .To(this._restApiEndPoint.Name)
                .Await<TResponse>(TimeSpan.FromSeconds(60))
                .ExecuteAsync((responseArgs, response) =>
                {
                    if (response != null)
                    {
                        this._serviceBus.Message.To(messageArgs.Sender).Send(response);
                    }
                })
                .Send(request);
        }

        /// <summary>
        /// processes the <see cref="AvailableCloudConnectionRequest"/>
        /// </summary>
        /// <param name="messageArgs"></param>
        /// <param name="availableCloudConnectionRequest"></param>
        void ProcessAvailableCloudConnectionRequest(IMessageArgs messageArgs, AvailableCloudConnectionRequest availableCloudConnectionRequest)
        {
            // The version is read from the assembly file once and then cached for every later
            // request.
            if (this._currentVersion == null)
            {
                this._currentVersion = this.CurrentVersion;
            }

            // Registration is read fresh on every request so a just-completed registration is
            // reported without restarting the manager.
            var registration = this._serviceLocator.Resolve<IDatabaseShim>().GetCloudRegistrationInfo(this.ClientId);

            this._serviceBus.Reply(new AvailableCloudConnectionResponse
            {
                version_major = this._currentVersion.Major,
                version_minor = this._currentVersion.Minor,
                version_build = this._currentVersion.Build,
                version_revision = this._currentVersion.Revision,

                is_registered = registration != null,

                node_name = registration?.NodeName,
                customer_name = registration?.CustomerName,

                iot = this.GetConnectionInfo(this._mqttEndPoint, registration),
                rest = this.GetConnectionInfo(this._restApiEndPoint, registration)
            });
        }

        /// <summary>
        /// Must resolve the same way as MobileConnectionData.ClientId so that both look up the same
        /// registration record.
        /// </summary>
        private String ClientId
        {
            get
            {
                return this._settings.ClientId ?? this._serviceLocator.Resolve<ICommonSettings>().UniqueSystemId;
            }
        }

        private AvailableCloudConnectionResponse.Connection GetConnectionInfo(IMobileEndPoint connectionEndPoint, RegistrationInfo cloudRegistration)
        {
            // Without a registration both connections report NOT_REGISTERED, whatever state
            // the endpoint is in.
            if (cloudRegistration == null)
            {
                return new AvailableCloudConnectionResponse.Connection
                {
                    state = AvailableCloudConnectionResponse.Connection.State.NOT_REGISTERED
                };
            }

            return connectionEndPoint.GetConnectionInfo();
        }

        /// <summary>
        /// returns the current version
        /// </summary>
        public Version CurrentVersion
        {
            get
            {
                var info = this.CurrentVersionInfo;
                return new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
            }
        }

        /// <summary>
        /// returns the current version string
        /// </summary>
        public String CurrentVersionString
        {
            get
            {
                return this.CurrentVersionInfo.FileVersion;
            }
        }

        /// <summary>
        /// returns the current version information
        /// </summary>
        private FileVersionInfo CurrentVersionInfo
        {
            get
            {
                String location = Assembly.GetAssembly(this.GetType()).Location;
                return FileVersionInfo.GetVersionInfo(location);
            }
        }
    }
}

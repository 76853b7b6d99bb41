namespace Elronex.AlphaService.Mobile
{
    using System;

    using Elronex.AlphaService.Contracts;
    using Elronex.Library;

    /// <summary>
    /// MobileConnectionData
    /// </summary>
    public class MobileConnectionData : IMobileConnectionData
    {
        /// <summary>
        /// gets the mobile settings
        /// </summary>
        protected MobileSettings _settings;

        /// <summary>
        /// gets the service locator instance
        /// </summary>
        protected IServiceLocator _serviceLocator;

        /// <summary>
        /// registration info
        /// </summary>
        protected RegistrationInfo _registrationInfo;

        /// <summary>
        /// Guards ClientId and _registrationInfo so they are reassigned together;
        /// RestApiConnectionData takes the same lock around its override, which is allowed because
        /// Monitor locks are re-entrant on one thread.
        /// </summary>
        protected object _syncObj = new object();

        /// <summary>
        /// constructs a new instance of <see cref="MobileConnectionData"/>
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="serviceLocator"></param>
        protected MobileConnectionData(MobileSettings settings, IServiceLocator serviceLocator)
        {
            this._settings = settings;
            this._serviceLocator = serviceLocator;

            // Calling a virtual method from the base constructor runs the derived override before
            // the derived constructor body, so overrides must rely only on the fields set just
            // above.
            this.Invalidate();
        }

        #region IMobileConnectionData Implementation

        /// <summary>
        /// gets the client id
        /// </summary>
        public String ClientId
        {
            get;
            private set;
        }

        /// <summary>
        /// gets the connection string
        /// </summary>
        public String ConnectionString { get; protected set; }

        /// <summary>
        /// registered flag
        /// </summary>
        public Boolean IsRegistered
        {
            get
            {
                return this._registrationInfo != null;
            }
        }

        /// <summary>
        /// sets the connection data to revalidate
        /// </summary>
        public virtual void Invalidate()
        {
            lock (this._syncObj)
            {
                // A configured ClientId wins; only when it is null is the system's unique id used.
                // An empty string is kept as configured.
                this.ClientId = this._settings.ClientId ?? this._serviceLocator.Resolve<ICommonSettings>().UniqueSystemId;
                // A null result means the node is not registered, which IsRegistered reports.
                this._registrationInfo = this._serviceLocator.Resolve<IDatabaseShim>().GetCloudRegistrationInfo(this.ClientId);
            }
        }

        #endregion
    }
}

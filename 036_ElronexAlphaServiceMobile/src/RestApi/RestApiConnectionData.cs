namespace Elronex.AlphaService.Mobile.RestApi
{
    using Elronex.Library;

    /// <summary>
    /// gets the connection data for the Rest Api functionality
    /// </summary>
    public class RestApiConnectionData : MobileConnectionData, IRestApiConnectionData
    {
        /// <summary>
        /// constructs a new instance of <see cref="RestApiConnectionData"/>
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="serviceLocator"></param>
        public RestApiConnectionData(MobileSettings settings, IServiceLocator serviceLocator)
            : base(settings, serviceLocator)
        {
        }

        /// <summary>
        /// validates the Rest Api connection data
        /// </summary>
        public override void Invalidate()
        {
            lock (this._syncObj)
            {
                base.Invalidate();

                // The stored cloud endpoint is preferred over the configured default, so a
                // completed registration moves REST calls to the address the cloud sent back.
                this.ConnectionString = this.IsRegistered ? this._registrationInfo.RestApiConnectionString : this._settings.RestApiConnectionString;
            }
        }
    }
}

namespace Elronex.AlphaService.Mobile.RestApi.ApiCalls
{
    using System;
    using System.Collections.Generic;

    using Elronex.AlphaService.Contracts;
    using Elronex.AlphaService.Messages.Cloud;
    using Elronex.AlphaService.Mobile.Messages;
    using Elronex.Library;
    using Elronex.Library.Settings;

    /// <summary>
    /// api call handler for <see cref="UnregisterNodeFromCloudRequest"/>: the node forgets its cloud registration
    /// and its IoT certificate
    /// </summary>
    public class UnregisterNodeFromCloudHandler : RestApiCallHandler<UnregisterNodeFromCloudRequest, UnregisterNodeFromCloudResponse>
    {
        /// <summary>
        /// the configured client id, else the system's unique id: the key the registration was stored under
        /// </summary>
        private readonly String _clientId;

        private Boolean _success = false;

        /// <summary>
        /// constructs a new instance of <see cref="UnregisterNodeFromCloudHandler"/>
        /// </summary>
        /// <param name="serviceLocator"></param>
        public UnregisterNodeFromCloudHandler(IServiceLocator serviceLocator)
            : base(serviceLocator)
        {
            this._clientId = this._serviceLocator.Resolve<ISettings>().Read(new MobileSettings()).ClientId ?? this._serviceLocator.Resolve<ICommonSettings>().UniqueSystemId;
        }

        /// <summary>
        /// executes the call
        /// </summary>
        public override UnregisterNodeFromCloudResponse Execute(RestApiCallArgs args, UnregisterNodeFromCloudRequest message)
        {
            this._success = false;
            var response = new UnregisterNodeFromCloudResponse();

            try
            {
                var databaseShim = this._serviceLocator.Resolve<IDatabaseShim>();
                if (databaseShim.GetCloudRegistrationInfo(this._clientId) == null)
                {
                    Logger.Warn("Skipping unregistration -> Node '{0}' not registered", this._clientId);

                    response.state = UnregisterNodeFromCloudResponse.State.NOT_REGISTERED;

                    return response;
                }

                databaseShim.DeleteCloudRegistration(this._clientId);
                this._serviceLocator.Resolve<IIotCertificate>().Delete();

                Logger.Info("Unregistering node from cloud succeeded");

                response.state = UnregisterNodeFromCloudResponse.State.SUCCESS;
                this._success = true;
            }
            catch (Exception ex)
            {
                Logger.Error("Unregistering node from cloud failed: {0}", ex.Message);

                response.state = UnregisterNodeFromCloudResponse.State.FAILED;
            }

            return response;
        }

        /// <summary>
        /// As after a registration, the endpoints reload their connection data (now without a registration).
        /// </summary>
        public override IEnumerable<object> GetAdditionalMessages()
        {
            if (this._success)
            {
                yield return new MobileMessageRegistrationComplete(this._success);
            }
        }
    }
}

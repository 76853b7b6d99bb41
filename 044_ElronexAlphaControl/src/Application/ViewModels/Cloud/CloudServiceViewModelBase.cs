/*
 * Base view model that wraps one CloudService and exchanges firmware update messages with the hub
 * behind it over a service bus. The bus is created lazily on first use from the personal network
 * service resolved through the locator. SendFirmwareUpdateRequest builds a wait for the reply,
 * attaches the derived class's ProcessFirmwareUpdateResponse as the handler, and then sends the
 * request. HubFirmwareVersionFromResponse is the helper that derived handlers call to publish the
 * version to bindings.
 */
using Caliburn.Micro;

using Elronex.AlphaControl.Domain.AlphaService.Cloud;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;
using Elronex.Library.Extensions;
using System;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaService.Contracts;
using Elronex.ServiceBus;
using Elronex.Device.Hub.Messages;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Telemetry;
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Application.ViewModels.Hub;
using Elronex.Device.Hub;
using Elronex.AlphaControl.Application.ViewModels.Versioning;
using Elronex.AlphaControl.Application.ViewModels.AlphaPersonalDevice;
using Elronex.Library.ProductData;
using Elronex.AlphaService.Networking;

namespace Elronex.AlphaControl.Application.ViewModels.Cloud
{
    public abstract class CloudServiceViewModelBase : ViewModelBase, ICloudServiceViewModel, Caliburn.Micro.INotifyPropertyChangedEx
    {
        protected bool _closing;
        protected readonly IServiceLocator _serviceLocator;
        /// <summary>
        /// Backing field for HubFirmwareVersion; it stays null until a reply carries both the
        /// release and the build parts.
        /// </summary>
        private string _hubFirmwareVersion;
        protected IServiceBus _serviceBus;

        protected CloudServiceViewModelBase(CloudService cloudService, IServiceLocator serviceLocator)
        {
            CloudService = cloudService;
            _serviceLocator = serviceLocator;
        }

        /// <summary>
        /// Properties
        /// </summary>
        public virtual CloudService CloudService { get; protected set; }

        /// <summary>
        /// Holds the release part alone, without the build number; it is set together with
        /// HubFirmwareVersion.
        /// </summary>
        protected string FirmwareVersionRelease { get; private set; }

        public string HubFirmwareVersion
        {
            get { return _hubFirmwareVersion; }
            set
            {
                _hubFirmwareVersion = value;
                NotifyOfPropertyChange(() => HubFirmwareVersion);
            }
        }

        public string ComputerName
        {
            get { return CloudService?.ComputerName; }
        }

        private IAlphaPersonalNetworkService AlphaPersonalNetwork
        {
            get { return _serviceLocator.Resolve<IAlphaPersonalNetworkService>(); }
        }

        protected IServiceBus ServiceBus
        {
            // The bus is created once per view model, named after the runtime type's full name,
            // and cached in _serviceBus; later calls reuse it.
            get { return _serviceBus ?? (_serviceBus = AlphaPersonalNetwork.Create(GetType().ToString())); }
        }

        public void Invalidate()
        {
            // An empty property name tells bindings that every property may have changed, so all
            // of them are read again.
            this.NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// Helpers
        /// </summary>
        protected string GetTargetNodeName()
        {
            // The cloud service's node name is rewritten by swapping the mobile endpoint name for
            // the hub endpoint name, which yields the address the firmware request is sent to.
            return CloudService.NetworkNode.Replace(ServiceBusEndPointNames.Mobile, ServiceBusEndPointNames.Hub);
        }

        protected void HubFirmwareVersionFromResponse(FirmwareUpdateResponse response)
        {
            // Both parts must be flagged as present; otherwise nothing changes. For example,
            // release "2.1" with build 45 gives "2.1.45".
            if (response.CurrentFirmwareVersionBuildSpecified && response.CurrentFirmwareVersionReleaseSpecified)
            {
                FirmwareVersionRelease = response.CurrentFirmwareVersionRelease;
                HubFirmwareVersion = FirmwareVersionRelease + "." + response.CurrentFirmwareVersionBuild;
            }
        }

        protected abstract void ProcessFirmwareUpdateResponse(IMessageArgs args, FirmwareUpdateResponse response);

        protected virtual void SendFirmwareUpdateRequest(FirmwareUpdateRequest.RequestInstruction? instruction)
        {
            // The reply wait is configured and given its handler before Send is called on that
            // same chain.
            AwaitFirmwareUpdateResponseMessage(instruction)
                .ExecuteAsync(ProcessFirmwareUpdateResponse)
                .Send(CreateFirmwareUpdateRequest(instruction));
        }

        private FirmwareUpdateRequest CreateFirmwareUpdateRequest(FirmwareUpdateRequest.RequestInstruction? instruction)
        {
            var firmwareUpdateRequest = new FirmwareUpdateRequest();

            // A null instruction leaves the request's Instruction at its default value.
            if (instruction != null && instruction.HasValue)
            {
                firmwareUpdateRequest.Instruction = instruction.Value;
            }

            return firmwareUpdateRequest;
        }

        /// <summary>
        /// Waits up to 30 seconds. For CHECK the reply must also pass the sender
        /// check in IsFor; other instructions accept any reply.
        /// </summary>
        private IServiceBusMessageAwaitAction<FirmwareUpdateResponse> AwaitFirmwareUpdateResponseMessage(FirmwareUpdateRequest.RequestInstruction? instruction)
        {
            var messageTimeout = TimeSpan.FromSeconds(30);
            var targetNodeName = GetTargetNodeName();
            var message = ServiceBus.Message.To(targetNodeName);

            // A null instruction also differs from CHECK, so it takes the plain Await path with no
            // sender filter.
            if (instruction != FirmwareUpdateRequest.RequestInstruction.CHECK)
            {
                return message.Await<FirmwareUpdateResponse>(messageTimeout);
            }
            return message.AwaitFrom<FirmwareUpdateResponse>(messageTimeout, targetNodeName, IsFor);
        }

        public void CheckForNewHubFirmwareUpdate()
        {
            SendFirmwareUpdateRequest(FirmwareUpdateRequest.RequestInstruction.CHECK);
        }

        /// <summary>
        /// Accepts any sender when no sender is expected, and rejects a reply with no sender.
        /// Otherwise it removes the internal endpoint name from the sender and requires an exact
        /// match, so "X" plus the internal suffix matches "X".
        /// </summary>
        protected bool IsFor(string expectedFrom, string sentBy)
        {
            if (string.IsNullOrEmpty(expectedFrom))
            {
                return true;
            }

            if (string.IsNullOrEmpty(sentBy))
            {
                return false;
            }

            return sentBy.Replace(ServiceBusEndPointNames.Internal, "") == expectedFrom;
        }
    }
}

/*
 * Shows one discovered cloud service in the UI. For a hub, it asks that hub for its firmware
 * version as soon as it is built. A reply counts only if it reports success, and then it fills
 * HubFirmwareVersion through the base class.
 */
using Elronex.AlphaService.Telemetry;
using Elronex.Library;
using Elronex.AlphaService.Networking.Peer;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;
using Elronex.AlphaControl.Domain.AlphaService.Cloud;
using Elronex.Device.Hub.Messages;
using Elronex.AlphaService.Contracts;
using Elronex.ServiceBus;
using Elronex.AlphaControl.Application.ViewModels.Versioning;
using Elronex.AlphaService.Telemetry.Device;

namespace Elronex.AlphaControl.Application.ViewModels.Cloud
{
    public class CloudServiceViewModel : CloudServiceViewModelBase
    {
        public CloudServiceViewModel(CloudService cloudService, IServiceLocator serviceLocator)
            : base(cloudService, serviceLocator)
        {
            // Only hubs are asked, and the request carries the CHECK instruction, so the base
            // class waits for a reply from the target hub node only.
            if (cloudService.DeviceType == CloudService.TypeOfDevice.Hub)
            {
                CheckForNewHubFirmwareUpdate();
            }
        }

        public bool IsDebug
        {
            get
            {
                return false;
            }
        }

        public string DebugInfo
        {
            get
            {
                return string.Empty;
            }
        }

        protected override void ProcessFirmwareUpdateResponse(IMessageArgs args, FirmwareUpdateResponse response)
        {
            // A null response or one with result false is ignored, so HubFirmwareVersion keeps its
            // previous value, which is null until a good reply arrives.
            if (response != null && response.result)
            {
                HubFirmwareVersionFromResponse(response);
            }
        }
    }
}

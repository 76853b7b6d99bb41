using System;
using System.Threading;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Application.ViewModels.Cloud;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Device.Hub.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// A hub in the cloud service list: its row asks the hub (a bus endpoint under the hub's name stands in for it) to
    /// check for a firmware update and shows the firmware the hub runs. (The hub configuration screen's read and write
    /// handlers also raise message dialogs, whose WPF types Mono cannot load, so they do not run here.)
    /// </summary>
    [TestClass]
    public class HubConfigurationTests
    {
        [TestMethod]
        public void HubRow_AsksTheHubToCheckForAnUpdate_AndShowsItsFirmware()
        {
            var queue = "test.hub." + Guid.NewGuid();
            var network = new Mock<IAlphaPersonalNetworkService>();
            network.Setup(m => m.Create(It.IsAny<string>())).Returns<string>(name => new ServiceBus.ServiceBus(name, queue));
            var locator = new Mock<IServiceLocator>();
            locator.Setup(m => m.Resolve<IAlphaPersonalNetworkService>()).Returns(network.Object);
            var hubService = new CloudService(ServiceBusEndPointNameHelper.Concat("hub-1", ServiceBusEndPointNames.Mobile), "hub-1",
                new AvailableCloudConnectionResponse { device_type = AvailableCloudConnectionResponse.DeviceType.HUB });

            using (var hub = new ServiceBus.ServiceBus(ServiceBusEndPointNameHelper.Concat("hub-1", ServiceBusEndPointNames.Hub), queue))
            {
                // The hub only checks when told to; an unset instruction would read as a download.
                hub.Subscribe<FirmwareUpdateRequest>((args, request) => hub.Reply(new FirmwareUpdateResponse
                {
                    result = request.InstructionSpecified && request.Instruction == FirmwareUpdateRequest.RequestInstruction.CHECK,
                    Status = FirmwareUpdateResponse.ResponseStatus.NOTAVAILABLE,
                    CurrentFirmwareVersionRelease = "1.22",
                    CurrentFirmwareVersionBuild = "7"
                }));

                var row = new CloudServiceViewModel(hubService, locator.Object);

                Assert.IsTrue(SpinWait.SpinUntil(() => row.HubFirmwareVersion != null, TimeSpan.FromSeconds(10)), "the hub's firmware was not shown");
                Assert.AreEqual("1.22.7", row.HubFirmwareVersion);
            }
        }
    }
}

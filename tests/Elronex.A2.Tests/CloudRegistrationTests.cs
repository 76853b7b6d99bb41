/*
 * Registers a node through a MobileManager built from Moq objects, all resolved through one
 * locator; only the REST factories are real. Every bus is created on one shared queue, so the
 * register routine's endpoint and the manager's endpoints reach each other. The routine shows its
 * register dialog by publishing through the messenger. The test captures that dialog, waits until
 * it leaves Registering, confirms it, and copies the result into the CloudService. It then checks
 * that the shim stored the registration exactly once.
 */
using System;
using System.Threading;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Mobile;
using Elronex.AlphaService.Mobile.Mqtt;
using Elronex.AlphaService.Mobile.RestApi;
using Elronex.Library;
using Elronex.Library.Settings;
using Elronex.ServiceBus;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// Registering the node with the cloud: alphaCONTROL's register routine asks the service's mobile endpoint
    /// (036, as the add-in starts it), whose REST endpoint calls the local cloud endpoint .ci/setup.d/mosquitto.sh starts.
    /// </summary>
    [TestClass]
    public class CloudRegistrationTests
    {
        [TestMethod]
        public void Register_WithAValidCode_RegistersTheNodeAndShowsTheCustomer()
        {
            // A new GUID makes the queue name unique to this run; every bus created below uses it.
            var queue = "test.cloud." + Guid.NewGuid();
            var busFactory = new Mock<IServiceBusFactory>();
            // A bus created with only a name joins the shared queue. A bus created with a name and
            // a queue uses the queue it is given.
            busFactory.Setup(m => m.Create(It.IsAny<string>())).Returns<string>(name => new ServiceBus.ServiceBus(name, queue));
            busFactory.Setup(m => m.Create(It.IsAny<string>(), It.IsAny<string>()))
                      .Returns<string, string>((name, messageQueue) => new ServiceBus.ServiceBus(name, messageQueue));
            var settings = new Mock<ISettings>();
            settings.Setup(m => m.Read(It.IsAny<MobileSettings>()))
                    .Callback<MobileSettings>(s => s.RestApiConnectionString = "http://127.0.0.1:4201").Returns<MobileSettings>(s => s);
            var commonSettings = new Mock<ICommonSettings>();
            // "node-1" is used again as the CloudService's node and in the final verification of
            // the stored registration.
            commonSettings.SetupGet(m => m.UniqueSystemId).Returns("node-1");
            var shim = new Mock<IDatabaseShim>();
            var mqtt = new Mock<IMqttEndPointFactory>();
            // The MQTT endpoint is an empty Moq object, so the registration can only travel over
            // REST.
            mqtt.Setup(m => m.Create(It.IsAny<IServiceLocator>(), It.IsAny<MobileSettings>(), It.IsAny<string>())).Returns(new Mock<IMobileEndPoint>().Object);
            var locator = new Mock<IServiceLocator>();
            locator.Setup(m => m.Resolve<IServiceBusFactory>()).Returns(busFactory.Object);
            locator.Setup(m => m.Resolve<ISettings>()).Returns(settings.Object);
            locator.Setup(m => m.Resolve<ICommonSettings>()).Returns(commonSettings.Object);
            locator.Setup(m => m.Resolve<IDatabaseShim>()).Returns(shim.Object);
            locator.Setup(m => m.Resolve<IIotCertificate>()).Returns(new Mock<IIotCertificate>().Object);
            locator.Setup(m => m.Resolve<IMqttEndPointFactory>()).Returns(mqtt.Object);
            locator.Setup(m => m.Resolve<IRestApiEndPointFactory>()).Returns(new RestApiEndPointFactory());
            locator.Setup(m => m.Resolve<IRestClientFactory>()).Returns(new RestClientFactory());
            var network = new Mock<IAlphaPersonalNetworkService>();
            // The routine's network also creates its buses on the shared queue.
            network.Setup(m => m.Create(It.IsAny<string>())).Returns<string>(name => new ServiceBus.ServiceBus(name, queue));
            CloudConnectionRegisterDialogViewModel dialog = null;
            var messenger = new Mock<IEventAggregator>();
            // Only a register dialog carried in a ShellModalDialogShowMessage replaces the
            // captured one; any other message leaves it unchanged through "?? dialog".
            messenger.Setup(m => m.Publish(It.IsAny<object>()))
                     .Callback<object>(m => dialog = (m as ShellModalDialogShowMessage)?.ViewModel as CloudConnectionRegisterDialogViewModel ?? dialog);
            // The routine gets its messenger from the object initializer below, so build-up does
            // nothing.
            IoC.BuildUp = instance => { };
            var service = new CloudService(ServiceBusEndPointNames.Mobile, "node-1", new AvailableCloudConnectionResponse());
            var completed = false;

            // The manager is created first and disposed last, so its endpoints stay open for the
            // routine's whole lifetime.
            using (new MobileManager(locator.Object))
            using (var routine = new CloudConnectionRegisterRoutine(network.Object, service.NetworkNode, "A2-TEST-CODE") { Messenger = messenger.Object })
            {
                routine.Completed += (sender, args) => completed = true;
                routine.Execute(null);
                // Waits up to 30 seconds for the round trip to end in any status other than
                // Registering.
                Assert.IsTrue(SpinWait.SpinUntil(() => dialog.Status != CloudConnectionRegisterDialogStatus.Registering, TimeSpan.FromSeconds(30)));
                // Completion and success are checked only after the dialog has been confirmed with
                // Ok.
                dialog.Ok();

                Assert.AreEqual(CloudConnectionRegisterDialogStatus.Succeeded, dialog.Status);
                Assert.IsTrue(completed && routine.Succeeded);
                // Copies the routine's result into the service object. The assertions below read
                // that copy after both objects are disposed.
                routine.UpdateCloudService(service);
            }
            Assert.IsTrue(service.IsRegistered);
            Assert.AreEqual("Test Company", service.CustomerName);
            // Exactly one StoreCloudRegistration call is expected, with "node-1" as its first
            // argument and "Test Company" as its fifth; every other argument may be anything.
            shim.Verify(m => m.StoreCloudRegistration("node-1", It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), "Test Company",
                It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>()), Times.Once());
        }
    }
}

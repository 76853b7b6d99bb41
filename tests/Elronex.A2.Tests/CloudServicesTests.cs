/*
 * Registers a listed service with the cloud through the real mobile add-in on a LocalService.
 * Before the add-in starts, its settings section gets the local REST address, the node id as
 * client id and a certificate file name. A PeerPing from the base endpoint gives the node its
 * display name, which the cloud screen is expected to list. Typing a six-character code on the
 * service's page runs the register routine, whose dialog arrives through Handle. After confirming
 * the dialog, the test checks the registration both on the listed view model and in the
 * CloudRegistration table.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Cloud;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;
using Elronex.AlphaService;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Mobile;
using Elronex.AlphaService.Networking;
using Elronex.Library;
using Elronex.Library.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The cloud screen, built as the main menu builds it, against the service's mobile add-in (051 over 036) and database
    /// add-in on Firebird: the service is listed under the name its node announces, and a registration code typed into
    /// its page registers it at the local cloud endpoint (.ci/setup.d/mosquitto.sh).
    /// </summary>
    [TestClass]
    public class CloudServicesTests : IHandle<ShellModalDialogShowMessage>
    {
        /// <summary>
        /// Holds the last register dialog seen by Handle; it stays null until one is shown.
        /// </summary>
        private CloudConnectionRegisterDialogViewModel dialog;

        public void Handle(ShellModalDialogShowMessage message)
        {
            // Other dialogs shown through the shell leave the captured register dialog in place.
            dialog = message.ViewModel as CloudConnectionRegisterDialogViewModel ?? dialog;
        }

        [TestMethod]
        public void TheServiceIsListed_AndACodeTypedIntoItsPage_RegistersItWithTheCloud()
        {
            using (var service = new LocalService("cloud"))
            {
                var settings = ServiceLocator.Instance.Resolve<ISettings>();
                // The certificate path sits next to the settings file with a .pfx extension, and
                // the finally block deletes it.
                var certificate = Path.ChangeExtension(settings.FileName, ".pfx");
                // The service's own sections (a null value is not written, so the client id is the node id it stands for).
                var common = settings.Read(new CommonSettings());
                // These settings are written before the add-in is created, initialized and
                // started.
                var mobileSettings = settings.Read(new MobileSettings());
                mobileSettings.RestApiConnectionString = "http://127.0.0.1:4201";
                mobileSettings.ClientId = common.UniqueSystemId;
                mobileSettings.ClientCertificate = Path.GetFileName(certificate);
                settings.Write(mobileSettings);
                // The service resolves the same CommonSettings instance that was just read, so its
                // UniqueSystemId matches the ClientId written above.
                LocalService.Replace<ICommonSettings>(common);
                var messenger = new EventAggregator();
                messenger.Subscribe(this);
                var locator = new CloudServiceLocator(service.Network);
                // The screen resolves this locator, which is the same one the test starts below.
                LocalService.Replace<ICloudServiceLocator>(locator);
                // Every instance built up here is expected to be the register routine. It receives
                // the test's messenger, so its dialog reaches Handle.
                IoC.BuildUp = instance => ((CloudConnectionRegisterRoutine)instance).Messenger = messenger;
                var mobile = new Elronex.AlphaService.Addin.Mobile.Addin();
                mobile.Initialize();
                mobile.Start();
                try
                {
                    // The service's node announces itself on the network, as its peer node does.
                    using (var node = service.Buses.Create(ServiceBusEndPointNames.Base))
                    {
                        // The endpoint is disposed right after sending. Its display_name is the
                        // name the screen is expected to show as the computer name.
                        node.Send(new PeerPing { node_id = ServiceBusEndPointNames.Base, machine_name = "SRV1", display_name = "Station 3" });
                    }

                    using (var services = new CloudServicesSelectViewModel(messenger, ServiceLocator.Instance))
                    {
                        locator.Start(); // as the screen does once its view has loaded
                        Assert.IsTrue(SpinWait.SpinUntil(() => services.FilteredServices.Any(), TimeSpan.FromSeconds(20)));
                        var listed = (CloudServiceViewModel)services.FilteredServices.Single();
                        Assert.AreEqual("Station 3", listed.ComputerName);
                        Assert.IsFalse(listed.CloudService.IsRegistered);

                        services.Select(listed);
                        var editor = (CloudServiceEditViewModel)((CloudServiceEditConductor)services.EditViewModel).ActiveItem;
                        editor.NavigateToCloudRegistration();
                        var page = editor.CloudServiceRegisterViewModel;
                        page.Code = "A2-TEST-CODE";
                        // "A2-TEST-CODE" has twelve characters and is expected to be rejected,
                        // while "A2CODE" has six.
                        Assert.IsFalse(page.CanNavigateRegister, "a registration code has six characters");
                        page.Code = "A2CODE";
                        // Starts the coroutine without waiting for it to finish, so the dialog's
                        // status is polled below.
                        Coroutine.BeginExecute(page.NavigateRegister().GetEnumerator());
                        // The dialog check guards the wait until Handle has captured the register
                        // dialog.
                        Assert.IsTrue(SpinWait.SpinUntil(() => dialog != null && dialog.Status != CloudConnectionRegisterDialogStatus.Registering, TimeSpan.FromSeconds(30)));
                        Assert.AreEqual(CloudConnectionRegisterDialogStatus.Succeeded, dialog.Status);
                        dialog.Ok();

                        // Registration and customer name are read from the listed row after the
                        // dialog has been confirmed.
                        Assert.IsTrue(listed.CloudService.IsRegistered);
                        Assert.AreEqual("Test Company", listed.CloudService.CustomerName);
                        using (var registrations = new DatabaseRepository<CloudRegistration>(true, true, true))
                        {
                            // The stored registration found by its customer name is expected to
                            // carry the display name announced in the PeerPing as its node name.
                            Assert.AreEqual("Station 3", registrations.FirstOrDefault(r => r.CustomerName == "Test Company")?.NodeName);
                        }
                    }
                }
                finally
                {
                    // The add-in is disposed and the certificate file removed before the
                    // LocalService itself ends.
                    mobile.Dispose();
                    File.Delete(certificate);
                }
            }
        }
    }
}

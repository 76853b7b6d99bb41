/*
 * Drives a full M1 firmware update the way the screen does. It builds a package store in the temp
 * folder holding one package, 1.2.3, plus a settings file that points at it. It registers the
 * services the screens resolve and answers module discovery and connect requests on a test
 * endpoint. The updater must pick that package, find the one mocked unit, upload to it and reset
 * it. The unit never comes back, so the upload passes while the unit is reported failed. The
 * progress dialog is captured from the shell's modal-dialog message and polled, because the update
 * runs asynchronously.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaService.M1.Bt;
using Elronex.AlphaService.M1.Bt.Tests;
using Elronex.AlphaService.Messages;
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;
using Elronex.Library.Settings;
using ELRONEX.Scba.M1;
using IO.Bluetooth;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using DeviceInfo = ELRONEX.Messaging.DeviceInfo;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The M1 firmware update screen as the main menu opens it: its shell picks the newest package of the local store,
    /// its updater connects to the M1 module of 061 on the internal M1 queue, finds a unit, and applies the package;
    /// the module resets the unit (a double for its link) and its boot stack (057) finds no unit in reach here.
    /// </summary>
    [TestClass]
    public class M1FirmwareUpdateTests : IHandle<ShellModalDialogShowMessage>
    {
        /// <summary>
        /// Set by Handle when the update opens its progress dialog; it stays null until then, which
        /// the final wait checks.
        /// </summary>
        private M1FirmwareProgressDialogViewModel _progress;

        public void Handle(ShellModalDialogShowMessage message)
        {
            // Other modal dialogs arrive as well; the ?? keeps the progress dialog already
            // captured instead of overwriting it with null.
            _progress = message.ViewModel as M1FirmwareProgressDialogViewModel ?? _progress;
        }

        [TestMethod]
        public void ApplyFirmware_UploadsTheNewestPackageAndReportsTheUnitThatDoesNotComeBack()
        {
            var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "m1firmware." + Guid.NewGuid())).FullName;
            // The parent of the Firmware folder is M1Firmwares\1.2.3, the package folder that
            // holds Info.xml beside its Firmware subfolder.
            var package = Directory.CreateDirectory(Path.Combine(store, "M1Firmwares", "1.2.3", "Firmware")).Parent.FullName;
            // The updater must read back this version as 1.2.3, and main.srec names the image
            // written next.
            File.WriteAllText(Path.Combine(package, "Info.xml"), "<Package><Version>1.2.3</Version><Firmware><File>main.srec</File>" +
                "<Type>ELRONEX.M1.CmMain.Application</Type></Firmware></Package>");
            File.WriteAllText(Path.Combine(package, "Firmware", "main.srec"), M1FirmwareImage.Srec());
            // The store path goes into the settings, so the shell looks for packages in the temp
            // store.
            File.WriteAllText(Path.Combine(store, "settings.xml"),
                "<config><root><M1FirmwareUpdate><StoragePath>" + store + "</StoragePath></M1FirmwareUpdate></root></config>");
            var messenger = new EventAggregator();
            messenger.Subscribe(this);
            var busFactory = new M1ServiceBusFactory();
            Register<IEventAggregator>(messenger);
            Register<ISettings>(new Settings(Path.Combine(store, "settings.xml")));
            Register<IM1ServiceBusFactory>(busFactory);
            Register<Library.Threading.IBackgroundFactory>(new Library.Threading.BackgroundFactory());
            var container = new CompositionContainer();
            container.ComposeExportedValue<IEventAggregator>(messenger);
            // Caliburn's BuildUp satisfies imports from this container, so screens receive the
            // same aggregator that the test listens on.
            IoC.BuildUp = instance => container.SatisfyImportsOnce(instance);

            var found = new M1BluetoothModule.DeviceInfoWrapper(new M1BluetoothDevice { name = "M1 4711", address = "00:11:22:33:44:55", addressAsLong = 0x001122334455 });
            var unit = new Mock<IBluetoothModule>();
            unit.SetupGet(m => m.IsAvailable).Returns(true);
            // Discovery reports only through the completion callback, with exactly one unit and no
            // error; the per-device callback is never called.
            unit.Setup(m => m.RefreshDevicesAsync(It.IsAny<Action<IBluetoothDeviceInfo>>(), It.IsAny<Action<IEnumerable<IBluetoothDeviceInfo>, Exception>>(), It.IsAny<string>()))
                .Callback<Action<IBluetoothDeviceInfo>, Action<IEnumerable<IBluetoothDeviceInfo>, Exception>, string>((each, done, filter) => done(new[] { found }, null));
            unit.Setup(m => m.DownloadDeviceInfoFromDeviceAsync(It.IsAny<IBluetoothDeviceInfo>(), It.IsAny<M1BluetoothDeviceInfoExtendedRequest.RequestedDeviceInfo>(),
                    It.IsAny<Action<bool, DeviceInfo, ExtendedDeviceInfo, Exception>>()))
                .Callback<IBluetoothDeviceInfo, M1BluetoothDeviceInfoExtendedRequest.RequestedDeviceInfo, Action<bool, DeviceInfo, ExtendedDeviceInfo, Exception>>(
                    (info, requested, done) => done(true, null, new ExtendedDeviceInfo { regionCode = ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER }, null));
            unit.Setup(m => m.ResetDeviceAsync(It.IsAny<IBluetoothDeviceInfo>(), It.IsAny<Action<bool>>()))
                .Callback<IBluetoothDeviceInfo, Action<bool>>((info, done) => done(true));
            var units = new Mock<IBluetoothModuleFactory>();
            units.Setup(f => f.GetModule()).Returns(unit.Object);

            using (var module = new M1BluetoothModule(busFactory, units.Object))
            using (var radio = busFactory.Create("test.M1.radio"))
            {
                // What the manager answers where it reaches a Bluetooth module (the real one finds no radio here).
                radio.Subscribe<AvailableM1BluetoothModuleRequest>((args, request) =>
                        radio.Reply(new AvailableM1BluetoothModuleResponse { devices = { new BluetoothDiscoveredDevice { guid = module.Id.ToByteArray() } } }))
                    .Subscribe<ConnectToM1BluetoothModuleRequest>((args, request) => module.ConnectToEndpoint(args.Sender));
                var shell = new FirmwareUpdateShellViewModel(ServiceLocator.Instance);
                var updater = (FirmwareUpdaterViewModel)shell.ActiveItem;
                ((IActivate)shell).Activate();
                // Thirty seconds for activation to connect the module and select a package, which
                // happens off the test thread.
                Assert.IsTrue(SpinWait.SpinUntil(() => updater.ConnectedModule != null && shell.SelectedUpdate != null, TimeSpan.FromSeconds(30)));
                Assert.AreEqual(new Version(1, 2, 3), updater.SelectedUpdate.FirmwarePackage.Version);

                updater.FindBluetoothDevices();
                // The mock reports one device, so the list must reach exactly one entry.
                Assert.IsTrue(SpinWait.SpinUntil(() => updater.BluetoothDevices.Count == 1, TimeSpan.FromSeconds(10)));
                updater.Select(updater.Devices.Single());
                // BeginExecute starts the coroutine without waiting; the outcome is read from the
                // progress dialog.
                Coroutine.BeginExecute(updater.ApplyFirmware().GetEnumerator());

                // OkVisible is polled as the sign that the dialog has finished; sixty seconds
                // covers the upload and the reset.
                Assert.IsTrue(SpinWait.SpinUntil(() => _progress != null && _progress.OkVisible, TimeSpan.FromSeconds(60)), "the update never completed");
                Assert.AreEqual(OperationStatus.Passed, _progress.UploadStatus);
                Assert.AreEqual(OperationStatus.Failed, _progress.Devices.Single().Status);
                Assert.AreEqual(M1BluetoothResetStatus.Reset_Failed, _progress.Devices.Single().ResetStatus);
                // The reset must go exactly once to the unit found in discovery, matched by its
                // address.
                unit.Verify(m => m.ResetDeviceAsync(It.Is<IBluetoothDeviceInfo>(i => i.AddressAsLong == 0x001122334455), It.IsAny<Action<bool>>()), Times.Once());
                _progress.Dismiss();
                ((IDeactivate)shell).Deactivate(true);
            }
            Directory.Delete(store, true);
        }

        /// <summary>
        /// Replaces any earlier registration of T, because ServiceLocator is shared by every test
        /// in the process.
        /// </summary>
        private static void Register<T>(T instance) where T : class
        {
            ServiceLocator.Instance.Remove<T>();
            ServiceLocator.Instance.Add(instance);
        }
    }
}

/*
 * Tests drive the G1 firmware updaters over a bus made by G1ServiceBusFactory. One test lets a
 * G1BluetoothModule receive a package whose file is plain text and checks that the completion
 * event reports failure with Could_Not_Read_Manifest. The other two subscribe handlers on the
 * device's network node that answer the program request and each transfer part. One of them
 * refuses the first part to show the updater sends it again. The other reports programming in
 * progress before success, to show the CAN-bus updater waits for the final pass. Each test builds
 * its package with ControlModulePackage, waits up to 30 seconds on a ManualResetEventSlim and
 * asserts only after the using block has disposed both ends.
 */
using System;
using System.IO;
using System.Threading;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.G1.Bt;
using Elronex.Device.G1.Bt.Messages;
using Elronex.ServiceBus;
using Lib.FirmwareDownloads;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using G1Status = Elronex.Device.G1.Bt.Messages.OperationStatus;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// G1 module firmware update: alphaCONTROL's updater streams the package to the G1 add-in (042) on its internal
    /// G1 queue; the add-in checks the file before it reaches a unit (the Bluetooth stand-in, no unit in reach).
    /// </summary>
    [TestClass]
    public class G1FirmwareUpdateTests
    {
        [TestMethod]
        public void BluetoothUpdate_WithAFileThatIsNoFirmwareImage_IsRefusedAsAnUnreadableImage()
        {
            // GetTempFileName creates the file on disk, so the part's FullPath names a real file
            // that the add-in can open.
            var file = Path.GetTempFileName();
            // The file holds one line of plain text, which the add-in is expected to reject before
            // any unit is reached.
            File.WriteAllText(file, "not an S-record\n");
            var package = ControlModulePackage(file);
            // Both address forms hold the same value: 0x001122334455 is the hex string
            // 001122334455 read as a number.
            var device = new BluetoothDeviceModel
            {
                Name = "G1", Address = "001122334455", AddressAsLong = 0x001122334455,
                NetworkNode = ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.G1Bluetooth, "BluetoothDevice_G1")
            };
            // The module and the updater are both created from this one factory, so their messages
            // meet on the same bus.
            var busFactory = new G1ServiceBusFactory();
            // The handler sets completed on whatever thread raises the event; it is read only
            // after done has been set and the using block has ended.
            ProgrammingCompleteEventArgs completed = null;
            var done = new ManualResetEventSlim();
            using (var g1 = new G1BluetoothModule(busFactory))
            using (var updater = new G1FirmwareServiceFactory(busFactory).CreateBluetoothFirmwareUpdater(new[] { device }, package))
            {
                // The firmware screen's Bluetooth helper has connected to the module before an update starts.
                g1.ConnectToEndpoint("alphaControl.device.bluetoothModule.test");
                // The handler is attached before ProgramDevices, so a completion raised during
                // that call is not missed.
                updater.ProgrammingCompleted += (sender, args) => { completed = args; done.Set(); };

                updater.ProgramDevices();

                // If this wait times out the test stops here, so the reads of completed below
                // never see null.
                Assert.IsTrue(done.Wait(TimeSpan.FromSeconds(30)), "the update never completed");
            }
            File.Delete(file);
            // Passed false together with the reason shows the update stopped at the file check.
            Assert.IsFalse(completed.Passed);
            Assert.AreEqual(G1BluetoothFirmwareFailureReason.Could_Not_Read_Manifest, completed.Reason);
        }

        [TestMethod]
        public void BluetoothUpdate_ResendsAPartTheModuleRefused()
        {
            var file = Path.GetTempFileName();
            // The same one-line file serves here and in the CAN-bus test; its bytes are compared
            // whole at the end.
            File.WriteAllText(file, "S00600004844521B\n");
            var package = ControlModulePackage(file);
            var device = new BluetoothDeviceModel { Name = "G1", Address = "001122334455", AddressAsLong = 0x001122334455, NetworkNode = "test.G1.module" };
            var busFactory = new G1ServiceBusFactory();
            // Accepted parts are appended in the order they arrive, so the stream ends up holding
            // exactly the bytes the module took.
            var stored = new MemoryStream();
            var refused = false;
            var resent = new ManualResetEventSlim();
            // The endpoint is created on the device's NetworkNode, so the updater's requests for
            // this device reach the handlers below.
            using (var module = busFactory.Create(device.NetworkNode))
            using (var updater = new G1FirmwareServiceFactory(busFactory).CreateBluetoothFirmwareUpdater(new[] { device }, package))
            {
                // The module takes the request, refuses the first part (writing none of it, as 042 does) and stores the next.
                module.Subscribe<G1BluetoothFirmwareProgramRequest>((args, request) =>
                        module.Reply(new G1BluetoothFirmwareProgramResponse { requestId = request.requestId, status = G1Status.OperationStatus_Success }))
                    .Subscribe<G1FirmwareTransferPart>((args, transfer) =>
                    {
                        // Only the first part ever sent is refused; the flag makes every later
                        // part, including the resend, be accepted.
                        if (!refused)
                        {
                            refused = true;
                            module.Reply(new G1FirmwareTransferPartResponse { requestId = transfer.requestId, status = G1Status.OperationStatus_Failed });
                            // Returning here keeps the refused part out of stored, so the file's
                            // bytes can only get there through a resend.
                            return;
                        }
                        // Only partLength bytes are taken from the part, so stored can be compared
                        // byte for byte with the file.
                        stored.Write(transfer.firmwarePart, 0, transfer.partLength);
                        module.Reply(new G1FirmwareTransferPartResponse { requestId = transfer.requestId, status = G1Status.OperationStatus_Success });
                        // The wait ends on the first accepted part, which can only come after the
                        // refusal.
                        resent.Set();
                    });

                updater.ProgramDevices();

                // Passing this wait shows a part was accepted after the refusal.
                Assert.IsTrue(resent.Wait(TimeSpan.FromSeconds(30)), "the refused part was not sent again");
            }
            // Equal arrays show the refused part was neither lost nor written twice.
            CollectionAssert.AreEqual(File.ReadAllBytes(file), stored.ToArray());
            File.Delete(file);
        }

        [TestMethod]
        public void CanBusUpdate_WaitsThroughAnInProgressReportUntilTheDevicePasses()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "S00600004844521B\n");
            var package = ControlModulePackage(file);
            // Only NetworkNode is set; the endpoint below is created on it.
            var device = new CanBusDeviceModel { NetworkNode = "test.G1.can" };
            var busFactory = new G1ServiceBusFactory();
            ProgrammingCompleteEventArgs completed = null;
            var done = new ManualResetEventSlim();
            // This updater is built for one device directly, not through G1FirmwareServiceFactory.
            using (var module = busFactory.Create(device.NetworkNode))
            using (var updater = new G1CanBusFirmwareUpdateService(busFactory, device, package))
            {
                // The device takes the file, reports programming under way once, then done.
                module.Subscribe<G1CanFirmwareProgramRequest>((args, request) =>
                        module.Reply(new G1CanFirmwareProgramResponse { requestId = request.requestId, status = G1Status.OperationStatus_Success }))
                    .Subscribe<G1FirmwareTransferPart>((args, transfer) =>
                    {
                        // Each part gets three replies in a row: accepted, then 50 % in progress,
                        // then success at 100 %.
                        module.Reply(new G1FirmwareTransferPartResponse { requestId = transfer.requestId, status = G1Status.OperationStatus_Success });
                        module.Reply(new G1CanFirmwareProgressResponse { requestId = transfer.requestId, status = G1Status.OperationStatus_Inprogress, percent = 50 });
                        module.Reply(new G1CanFirmwareProgressResponse { requestId = transfer.requestId, status = G1Status.OperationStatus_Success, percent = 100 });
                    });
                // If the event is raised more than once, only the first outcome is kept and
                // asserted.
                updater.ProgrammingCompleted += (sender, args) => { if (!done.IsSet) { completed = args; done.Set(); } };

                updater.ProgramDevices();

                Assert.IsTrue(done.Wait(TimeSpan.FromSeconds(30)), "the update never completed");
            }
            File.Delete(file);
            // Passed true shows the in-progress report did not end the update as a failure.
            Assert.IsTrue(completed.Passed);
        }

        /// <summary>
        /// A firmware package whose one part, for the control module, is the given file.
        /// </summary>
        private static IFirmwarePackage ControlModulePackage(string file)
        {
            // Only Part and FullPath are set up on the Moq mock; the updaters are given a package
            // whose single part is the control module.
            var part = new Mock<IFirmwarePart>();
            part.SetupGet(p => p.Part).Returns(UpdatablePart.ControlModule);
            part.SetupGet(p => p.FullPath).Returns(file);
            var package = new Mock<IFirmwarePackage>();
            package.SetupGet(p => p.Parts).Returns(new[] { part.Object });
            return package.Object;
        }
    }
}

/*
 * Runs an M1 data-log download end to end over the in-process M1 bus. The module service connects
 * to the M1 module through a manager endpoint subscribed in the test. It then asks the module for
 * a unit's log, and the bytes that come back must equal M1LogUnit.Log. Both steps report through
 * callbacks, which the test turns into tasks it can wait on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.M1.Bt;
using Elronex.AlphaService.M1.Bt.Tests;
using Elronex.AlphaService.Messages;
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using ELRONEX.Scba.M1;
using M1.Domain;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The M1 data-log download as alphaCONTROL's M1 screens run it: the screen's Bluetooth module service on the internal
    /// M1 queue, answered by the M1 module of the in-process Bluetooth manager (061), with a double for the unit's link.
    /// </summary>
    [TestClass]
    public class M1BluetoothModuleServiceTests
    {
        /// <summary>
        /// Upper bound for each callback, so a step that never answers fails its assertion after
        /// ten seconds instead of hanging.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [TestMethod]
        public void DownloadLog_ReturnsTheUnitsLogThroughTheM1Module()
        {
            var unit = new Mock<IBluetoothModule>();
            M1LogUnit.Setup(unit);
            var units = new Mock<IBluetoothModuleFactory>();
            // Every module request gets the same mocked unit.
            units.Setup(f => f.GetModule()).Returns(unit.Object);

            var busFactory = new M1ServiceBusFactory();
            using (var module = new M1BluetoothModule(busFactory, units.Object))
            using (var manager = busFactory.Create(ServiceBusEndPointNames.M1Bluetooth))
            using (var service = new M1BluetoothModuleService(busFactory))
            {
                // The manager's claim of its module for the connecting screen (the real manager finds no radio here).
                manager.Subscribe<ConnectToM1BluetoothModuleRequest>((args, request) => module.ConnectToEndpoint(args.Sender));
                // TrySetResult ignores any later call, so a repeated callback cannot throw.
                var connected = new TaskCompletionSource<TagWriterConnectResult>();
                // The discovered device carries the module's own ID, so the connect request names
                // the module created above.
                var found = new BluetoothDiscoveredDevice { guid = module.Id.ToByteArray() };
                service.Connect(new BluetoothModuleModel(new ScbaBluetoothModule(ServiceBusEndPointNames.M1Bluetooth, "local", found)),
                    (result, e) => connected.TrySetResult(result));
                Assert.IsTrue(connected.Task.Wait(Wait));
                Assert.AreEqual(TagWriterConnectResult.Success, connected.Task.Result);

                var downloaded = new TaskCompletionSource<Tuple<OperationStatus, byte[]>>();
                // addressAsLong holds the same six bytes as the colon-separated address: 00 11 22
                // 33 44 55.
                var unitOnScreen = new M1BluetoothDevice { name = "M1 4711", address = "00:11:22:33:44:55", addressAsLong = 0x001122334455 };
                // Progress reports are ignored; only the final status and data are checked.
                service.DownloadLog(unitOnScreen.AsBtDeviceData(), (status, data) => downloaded.TrySetResult(Tuple.Create(status, data)), progress => { });

                Assert.IsTrue(downloaded.Task.Wait(Wait));
                Assert.AreEqual(OperationStatus.Passed, downloaded.Task.Result.Item1);
                CollectionAssert.AreEqual(M1LogUnit.Log, downloaded.Task.Result.Item2);
            }
        }
    }
}

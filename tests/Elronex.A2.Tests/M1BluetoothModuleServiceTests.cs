using System;
using System.Linq;
using System.Threading.Tasks;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.M1.Bt;
using Elronex.AlphaService.Messages;
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using ELRONEX.Scba.M1;
using M1.Domain;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;
using UnitInfo = IO.Bluetooth.IBluetoothDeviceInfo;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The M1 data-log download as alphaCONTROL's M1 screens run it: the screen's Bluetooth module service on the internal
    /// M1 queue, answered by the M1 module of the in-process Bluetooth manager (061), with a double for the unit's link.
    /// </summary>
    [TestClass]
    public class M1BluetoothModuleServiceTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [TestMethod]
        public void DownloadLog_ReturnsTheUnitsLogThroughTheM1Module()
        {
            var log = Enumerable.Range(0, 450).Select(i => (byte)i).ToArray();
            var api = new Mock<IM1Api>();
            api.Setup(a => a.TryConnect()).Returns(true);
            api.Setup(a => a.GetLogInfo()).Returns(Tuple.Create(new ResponseCode(), (LinkMessage)null, (QueryResult)null, new EventLogInfo { size = 450 }));
            api.Setup(a => a.GetLogData(It.IsAny<EventLogData>())).Returns<EventLogData>(r => Tuple.Create(true, new ResponseCode(), (QueryResult)null,
                new EventLogData { offset = r.offset, count = r.count, data = log.Skip((int)r.offset).Take((int)r.count).ToArray() }));
            var apiFactory = new Mock<IM1ApiFactory>();
            apiFactory.Setup(f => f.Create(0x001122334455, "SPP_Service", "1234", It.IsAny<log4net.ILog>())).Returns(api.Object);
            var unit = new Mock<IBluetoothModule>();
            unit.Setup(m => m.SetTimeAsync(It.IsAny<UnitInfo>(), It.IsAny<Action<bool, Exception>>()))
                .Callback<UnitInfo, Action<bool, Exception>>((info, done) => done(true, null));
            unit.Setup(m => m.DownloadLogTask(It.IsAny<UnitInfo>(), It.IsAny<Guid>(), It.IsAny<Action<ITask, IDataLogInfo>>(),
                    It.IsAny<Action<ITask, IDataLogData>>(), It.IsAny<Action<ITask, Exception>>(), It.IsAny<Action<ITask>>()))
                .Returns<UnitInfo, Guid, Action<ITask, IDataLogInfo>, Action<ITask, IDataLogData>, Action<ITask, Exception>, Action<ITask>>(
                    (info, id, logInfo, data, error, completed) => new LogDownloaderTask(apiFactory.Object, info, id, logInfo, data, error, completed));
            var units = new Mock<IBluetoothModuleFactory>();
            units.Setup(f => f.GetModule()).Returns(unit.Object);

            var busFactory = new M1ServiceBusFactory();
            using (var module = new M1BluetoothModule(busFactory, units.Object))
            using (var manager = busFactory.Create(ServiceBusEndPointNames.M1Bluetooth))
            using (var service = new M1BluetoothModuleService(busFactory))
            {
                // The manager's claim of its module for the connecting screen (the real manager finds no radio here).
                manager.Subscribe<ConnectToM1BluetoothModuleRequest>((args, request) => module.ConnectToEndpoint(args.Sender));
                var connected = new TaskCompletionSource<TagWriterConnectResult>();
                var found = new BluetoothDiscoveredDevice { guid = module.Id.ToByteArray() };
                service.Connect(new BluetoothModuleModel(new ScbaBluetoothModule(ServiceBusEndPointNames.M1Bluetooth, "local", found)),
                    (result, e) => connected.TrySetResult(result));
                Assert.IsTrue(connected.Task.Wait(Wait));
                Assert.AreEqual(TagWriterConnectResult.Success, connected.Task.Result);

                var downloaded = new TaskCompletionSource<Tuple<OperationStatus, byte[]>>();
                var unitOnScreen = new M1BluetoothDevice { name = "M1 4711", address = "00:11:22:33:44:55", addressAsLong = 0x001122334455 };
                service.DownloadLog(unitOnScreen.AsBtDeviceData(), (status, data) => downloaded.TrySetResult(Tuple.Create(status, data)), progress => { });

                Assert.IsTrue(downloaded.Task.Wait(Wait));
                Assert.AreEqual(OperationStatus.Passed, downloaded.Task.Result.Item1);
                CollectionAssert.AreEqual(log, downloaded.Task.Result.Item2);
            }
        }
    }
}

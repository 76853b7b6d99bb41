/*
 * Each test builds a client bus and an M1BluetoothModule whose factory hands out a Moq double of
 * IBluetoothModule. It waits for the Connected reply, and afterwards disposes both. Send addresses
 * requests to the module's device endpoint. Next<T> takes the collected replies in arrival order
 * and discards other types until one of type T arrives. Mocked async calls invoke their completion
 * callback at once, so the module's reply follows directly. The firmware tests register a
 * background factory in the process-wide ServiceLocator and leave it there.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Elronex.AlphaControl.TechnicalServices;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using Elronex.ServiceBus;
using ELRONEX.Scba.M1;
using IO.Bluetooth;
using M1.Domain;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using SystemConfiguration = ELRONEX.Scba.M1.SystemConfiguration;
using UtcTimeUnix = ELRONEX.UtcTimeUnix;

namespace Elronex.AlphaService.M1.Bt.Tests
{
    /// <summary>
    /// The M1 module with the project's default bus factory: its device endpoint on the default queue, a client endpoint
    /// on the same queue sending requests, and a double in place of the Bluetooth module.
    /// </summary>
    [TestClass]
    public class M1BluetoothModuleTests
    {
        /// <summary>
        /// Used for each take; a reply not seen within 10 seconds fails the test.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        /// <summary>
        /// MSTest makes a new instance per test, so each test starts with a fresh mock with no
        /// setups.
        /// </summary>
        private readonly Mock<IBluetoothModule> _module = new Mock<IBluetoothModule>();
        /// <summary>
        /// Every message the client receives, in arrival order.
        /// </summary>
        private readonly BlockingCollection<object> _received = new BlockingCollection<object>();
        private ServiceBus.ServiceBus _client;
        private M1BluetoothModule _m1;

        /// <summary>
        /// The mock setups match on this addressAsLong to confirm that the module passes on the
        /// requested unit.
        /// </summary>
        private static readonly M1BluetoothDevice Unit = new M1BluetoothDevice { name = "M1 4711", address = "00:11:22:33:44:55", addressAsLong = 0x001122334455 };

        [TestInitialize]
        public void Connect()
        {
            _client = new ServiceBus.ServiceBus("client");
            _client.Subscribe<object>((args, message) => _received.Add(message));
            var factory = new Mock<IBluetoothModuleFactory>();
            factory.Setup(f => f.GetModule()).Returns(_module.Object);
            _m1 = new M1BluetoothModule(new ServiceBusFactory(), factory.Object);
            _m1.ConnectToEndpoint("client");
            // Consumes the connect reply so that Next in a test starts with the answer to that
            // test's own request.
            Assert.AreEqual(ConnectToDeviceState.Connected, Next<ConnectToM1BluetoothModuleResponse>().state);
        }

        [TestCleanup]
        public void Disconnect()
        {
            _m1.Dispose();
            _client.Dispose();
        }

        [TestMethod]
        public void ConfigRequest_IsAnsweredWithTheUnitsConfigurationAndTime()
        {
            var config = new SystemConfiguration { pressureLedAlarm = 55, displayTimeout = 30 };
            // Completes at once with success, the configuration, a time, 12, 60.5 and no
            // exception; the test checks the configuration, the time and 60.5 in the reply.
            _module.Setup(m => m.DownloadConfigFromDeviceAsync(It.Is<IBluetoothDeviceInfo>(i => i.AddressAsLong == 0x001122334455),
                    It.IsAny<Action<bool, SystemConfiguration, UtcTimeUnix, int, double, Exception>>()))
                .Callback<IBluetoothDeviceInfo, Action<bool, SystemConfiguration, UtcTimeUnix, int, double, Exception>>(
                    (info, done) => done(true, config, new UtcTimeUnix { time = 1700000000 }, 12, 60.5, null));

            Send(new M1BluetoothConfigRequest { device = Unit });

            var response = Next<M1BluetoothConfigResponse>();
            Assert.AreEqual(OperationStatus.Passed, response.status);
            // The configuration comes back serialized, so it is parsed to compare a field.
            Assert.AreEqual(55, SystemConfiguration.ParseSystemConfiguration(response.serializedConfigProto).pressureLedAlarm);
            Assert.AreEqual(1700000000u, UtcTimeUnix.ParseUtcTimeUnix(response.serializedTimeProto).time);
            Assert.AreEqual(60.5, response.systemPressureAlarm);
        }

        [TestMethod]
        public void LogRequest_SetsTheClockThenSendsTheLogIn200ByteBlocks()
        {
            // Sets up the double to deliver M1LogUnit.Log, which is 450 bytes long.
            M1LogUnit.Setup(_module);
            var requestId = Guid.NewGuid();

            Send(new M1BluetoothLogRequest { device = Unit, requestId = requestId.ToByteArray() });

            Assert.AreEqual(450u, Next<M1BluetoothLogInfoResponse>().size);
            // 450 bytes in 200-byte blocks gives 200, 200 and 50 bytes, so exactly three blocks
            // are numbered 0 to 2.
            var blocks = Enumerable.Range(0, 3).Select(i => Next<M1BluetoothLogDataResponse>()).ToList();
            CollectionAssert.AreEqual(new uint[] { 0, 1, 2 }, blocks.Select(b => b.dataBlock).ToArray());
            // Joining the blocks in order must reproduce the whole log, with no gap or overlap.
            CollectionAssert.AreEqual(M1LogUnit.Log, blocks.SelectMany(b => b.data).ToArray());
            var completed = Next<M1BluetoothLogCompleted>();
            Assert.AreEqual(OperationStatus.Passed, completed.status);
            Assert.AreEqual(requestId, new Guid(completed.requestId));
            // The clock is set exactly once during the job.
            _module.Verify(m => m.SetTimeAsync(It.IsAny<IBluetoothDeviceInfo>(), It.IsAny<Action<bool, Exception>>()), Times.Once());
        }

        [TestMethod]
        public void FirmwareProgram_ResetsTheUnitAndReportsTheFailedQueryWhenNoUnitAnswers()
        {
            // The whole firmware job: announce, transfer, manifest check, reset through the module, then the boot stack
            // over the Bluetooth stand-in, which reaches no unit on this machine.
            _module.Setup(m => m.ResetDeviceAsync(It.IsAny<IBluetoothDeviceInfo>(), It.IsAny<Action<bool>>()))
                .Callback<IBluetoothDeviceInfo, Action<bool>>((info, done) => done(true));
            // The firmware image is sent as ASCII text bytes.
            ProgramOnePart(System.Text.Encoding.ASCII.GetBytes(M1FirmwareImage.Srec()));

            M1BluetoothFirmwareProgress progress;
            do
            {
                // Each progress reply must carry exactly one entry, and reading continues while
                // that entry is still in progress.
                progress = Next<M1BluetoothFirmwareProgressResponse>().progress.Single();
            } while (progress.status == OperationStatus.InProgress);
            Assert.AreEqual(OperationStatus.Failed, progress.status);
            Assert.AreEqual(M1BluetoothResetStatus.kFailed, progress.resetStatus);
            Assert.AreEqual(M1BluetoothFirmwareFailureReason.kModuleRestartFailed, progress.statuses.Single().reason);
            // The reset went to the requested unit, exactly once.
            _module.Verify(m => m.ResetDeviceAsync(It.Is<IBluetoothDeviceInfo>(i => i.AddressAsLong == 0x001122334455), It.IsAny<Action<bool>>()), Times.Once());
        }

        [TestMethod]
        public void FirmwareProgram_FileWithoutManifest_ReportsTheErrorAndNoSuccess()
        {
            // A two-line S-record file with no manifest.
            ProgramOnePart(System.Text.Encoding.ASCII.GetBytes("S107100001020304DE" + Environment.NewLine + "S9030000FC" + Environment.NewLine));

            Assert.AreEqual(OperationStatus.Error, Next<M1BluetoothFirmwareProgressResponse>().status);
            // After two seconds, any progress reply still untaken in the buffer means the job went
            // on after reporting the error.
            Thread.Sleep(2000);
            Assert.IsFalse(_received.OfType<M1BluetoothFirmwareProgressResponse>().Any(), "Progress reported after the error");
        }

        /// <summary>Asks the module to program the unit with one file of one part, and sends it.</summary>
        private void ProgramOnePart(byte[] image)
        {
            // Added only when absent, so that later tests reuse the first registration.
            if (!Library.ServiceLocator.Instance.Contains<Library.Threading.IBackgroundFactory>())
                Library.ServiceLocator.Instance.Add<Library.Threading.IBackgroundFactory>(new Library.Threading.BackgroundFactory());
            var requestId = Guid.NewGuid().ToByteArray();
            var device = new M1BluetoothFirmwareUpdateDevice { device = Unit };
            // Binds the device to file number 1, the number the transfer request and the part also
            // use.
            device.AddFileNumbersItem(1);
            var request = new M1BluetoothFirmwareProgramRequest { requestId = requestId, resetTimeout = 1000 };
            request.AddDevicesItem(device);
            // firmwareSize equals the image length and there is one part, so sending the whole
            // image as a single part completes the transfer.
            request.AddFileTransfersItem(new M1FirmwareTransferRequest { fileNumber = 1, firmwareSize = image.Length, numberOfParts = 1,
                type = M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Main_Application });

            Send(request);
            // Each step must be answered Passed before the next is sent.
            Assert.AreEqual(OperationStatus.Passed, Next<M1BluetoothFirmwareProgramResponse>().status);
            Send(new M1FirmwareTransferPart { requestId = requestId, fileNumber = 1, firmwarePart = image, partLength = image.Length });
            Assert.AreEqual(OperationStatus.Passed, Next<M1FirmwareTransferPartResponse>().status);
        }

        private void Send(object message)
        {
            _client.Send(new MessageQueueItem { Message = message, ReceiverEndpoint = _m1ServiceEndpoint() });
        }

        private string _m1ServiceEndpoint()
        {
            return ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.M1Bluetooth, "BluetoothDevice_M1");
        }

        private T Next<T>()
        {
            object message;
            while (_received.TryTake(out message, Wait))
            {
                // Replies of other types are dropped.
                if (message is T)
                    return (T)message;
            }
            // Assert.Fail throws, so the return that follows only satisfies the compiler.
            Assert.Fail("No " + typeof(T).Name + " arrived");
            return default(T);
        }
    }
}

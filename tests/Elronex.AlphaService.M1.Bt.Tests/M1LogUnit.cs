/*
 * Sets up a mocked Bluetooth module so that setting the clock succeeds at once. A log download
 * runs the device layer's real LogDownloaderTask against a mocked M1 API. The API factory hands
 * out the API double only for the exact address, service name and key passed to it, and the API
 * serves slices of the Log array, so downloaded bytes can be compared with Log.
 */
using System;
using System.Linq;
using Elronex.Device.M1.Bt;
using ELRONEX.Scba.M1;
using IO.Bluetooth;
using M1.Domain;
using Moq;

namespace Elronex.AlphaService.M1.Bt.Tests
{
    /// <summary>
    /// An M1 unit whose clock is set and whose 450-byte log downloads through the real download task of the M1 device
    /// layer, over an M1 API double.
    /// </summary>
    internal static class M1LogUnit
    {
        /// <summary>
        /// Byte i holds i modulo 256, so every slice has known content; a slice at offset 300
        /// starts with 44.
        /// </summary>
        public static readonly byte[] Log = Enumerable.Range(0, 450).Select(i => (byte)i).ToArray();

        public static void Setup(Mock<IBluetoothModule> module)
        {
            var api = new Mock<IM1Api>();
            api.Setup(a => a.TryConnect()).Returns(true);
            api.Setup(a => a.GetLogInfo()).Returns(Tuple.Create(new ResponseCode(), (LinkMessage)null, (QueryResult)null, new EventLogInfo { size = 450 }));
            // Each request gets exactly the window it asked for, with offset and count echoed
            // back. A window reaching past 450 bytes just yields fewer or no bytes through Skip
            // and Take.
            api.Setup(a => a.GetLogData(It.IsAny<EventLogData>())).Returns<EventLogData>(r => Tuple.Create(true, new ResponseCode(), (QueryResult)null,
                new EventLogData { offset = r.offset, count = r.count, data = Log.Skip((int)r.offset).Take((int)r.count).ToArray() }));
            var apiFactory = new Mock<IM1ApiFactory>();
            apiFactory.Setup(f => f.Create(0x001122334455, "SPP_Service", "1234", It.IsAny<log4net.ILog>())).Returns(api.Object);
            // The completion callback runs synchronously with success and no exception, so the
            // clock step finishes without a device.
            module.Setup(m => m.SetTimeAsync(It.IsAny<IBluetoothDeviceInfo>(), It.IsAny<Action<bool, Exception>>()))
                .Callback<IBluetoothDeviceInfo, Action<bool, Exception>>((info, done) => done(true, null));
            module.Setup(m => m.DownloadLogTask(It.IsAny<IBluetoothDeviceInfo>(), It.IsAny<Guid>(), It.IsAny<Action<ITask, IDataLogInfo>>(),
                    It.IsAny<Action<ITask, IDataLogData>>(), It.IsAny<Action<ITask, Exception>>(), It.IsAny<Action<ITask>>()))
                .Returns<IBluetoothDeviceInfo, Guid, Action<ITask, IDataLogInfo>, Action<ITask, IDataLogData>, Action<ITask, Exception>, Action<ITask>>(
                    (info, id, logInfo, data, error, completed) => new LogDownloaderTask(apiFactory.Object, info, id, logInfo, data, error, completed));
        }
    }
}

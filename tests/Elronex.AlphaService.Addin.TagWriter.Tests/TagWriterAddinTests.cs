/*
 * Tests the tag writer add-in over the service bus. A client bus asks for available writers, a
 * writer double is injected through the debug discovery message, and the client then connects and
 * sends a firefighter name that the double records as frames. The second test runs Discovery on an
 * FTDI double whose one device node has a handle above 32 bits and checks that the handle comes
 * through unchanged. Bus subscription callbacks fill _received, and Next pulls the expected
 * message type out of it in order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Device.Contracts;
using Elronex.Device.TagWriter;
using Elronex.Device.TagWriter.Messages;
using Elronex.Ftdi;
using Elronex.Library;
using Elronex.ServiceBus;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.AlphaService.Addin.TagWriter.Tests
{
    /// <summary>
    /// The alphaTag/ICM tag writer add-in as the host starts it, with a tag writer stand-in handed in
    /// through the debug discovery message.
    /// </summary>
    [TestClass]
    public class TagWriterAddinTests
    {
        /// <summary>
        /// Filled by bus callbacks on their own threads and drained by Next on the test thread; the
        /// collection does its own locking.
        /// </summary>
        private readonly BlockingCollection<object> _received = new BlockingCollection<object>();

        /// <summary>
        /// Waits up to 10 seconds for each item and throws away items of any other type; for
        /// example, an early TagWriterDeviceResponse is lost while the test waits for an
        /// AvailableTagWriterResponse. The test fails only when one wait times out.
        /// </summary>
        private T Next<T>() where T : class
        {
            object message;
            while (_received.TryTake(out message, TimeSpan.FromSeconds(10)))
            {
                if (message is T found) return found;
            }
            Assert.Fail("no " + typeof(T).Name);
            // Never reached, because Assert.Fail throws; the compiler still needs a return value.
            return null;
        }

        [TestMethod]
        public void TagWriterIsListedConnectedAndWritesANameItReadsBack()
        {
            // The bus factory must be replaced before the add-in is created.
            ServiceLocator.Instance.Remove<IServiceBusFactory>();
            ServiceLocator.Instance.Add<IServiceBusFactory>(new Elronex.AlphaControl.TechnicalServices.ServiceBusFactory());
            var addin = new Addin();
            // Initialize runs before Start, in the order the host uses.
            addin.Initialize();
            addin.Start();
            var client = new ServiceBus.ServiceBus("tests.client");
            var discovery = new ServiceBus.ServiceBus(ServiceBusEndPointNames.TagWriterDiscovery);
            try
            {
                client.Subscribe<AvailableTagWriterResponse>((args, message) => _received.Add(message))
                      .Subscribe<ConnectToTagWriterResponse>((args, message) => _received.Add(Tuple.Create(args.Sender, message)))
                      .Subscribe<TagWriterDeviceResponse>((args, message) => _received.Add(message));

                client.Send(new AvailableTagWriterRequest());
                // Before discovery has reported any writer, the list is empty.
                Assert.AreEqual(0, Next<AvailableTagWriterResponse>().devices.Count);

                var writer = new FakeAlphaTagWriter();
                // The device object travels inside the message, so the add-in talks to this double
                // instead of hardware.
                discovery.Send(new DebugTagWriterDiscoveryStateChanged { DeviceState = DiscoveryState.New, SerialId = "TW1", Description = "alphaScout(R) Tag Writer / Reader", Device = writer });
                client.Send(new AvailableTagWriterRequest());
                Assert.AreEqual("TW1", Next<AvailableTagWriterResponse>().devices.Single().serial_id);

                client.Send(new ConnectToTagWriterRequest { serial_id = "TW1" });
                var connected = Next<Tuple<string, ConnectToTagWriterResponse>>();
                Assert.AreEqual(ConnectToDeviceState.Connected, connected.Item2.state);

                // Addressed to the endpoint that answered the connect request.
                client.Send(new MessageQueueItem { ReceiverEndpoint = connected.Item1, Message = new AlphaTagFirefighterName { name = "MAX" } });
                Assert.AreEqual(TagWriterDeviceResponse.ErrorCode.Ok, Next<TagWriterDeviceResponse>().error_code);
                // The name went out as a write ('W'), then the tag was read back ('R').
                CollectionAssert.AreEqual(new byte[] { 0x57, 0x52 }, writer.Sent.Select(frame => frame[4]).ToArray());
            }
            finally
            {
                // The discovery and client buses are disposed before the add-in.
                discovery.Dispose();
                client.Dispose();
                addin.Dispose();
            }
        }

        [TestMethod]
        public void DiscoveryPassesOnAWriterHandleAbove32Bits()
        {
            // 0x100000000 is 2^32, one above the 32-bit range, so any 32-bit cast on the way would
            // change it.
            var handle = new IntPtr(0x100000000L);
            var client = new ServiceBus.ServiceBus("tests.client");
            // Only GetDeviceList matters here; the double cannot open any device by serial number.
            var discovery = new Subsystems.TagWriter.Discovery(new FakeFtdi(new FTDI.FT_DEVICE_INFO_NODE { SerialNumber = "TW2", Description = TagWriterDevice.DescriptionAlphaTag, ftHandle = handle }));
            try
            {
                client.Subscribe<TagWriterDiscoveryStateChanged>((args, message) => _received.Add(message));
                discovery.Refresh();
                // Compared as 64-bit values, so a handle cut to 32 bits would not match.
                Assert.AreEqual(handle.ToInt64(), (long)Next<TagWriterDiscoveryStateChanged>().Handle);
            }
            finally
            {
                discovery.Dispose();
                client.Dispose();
            }
        }

        /// <summary>
        /// Test double of an alphaTag writer holding one tag: a write frame is stored and echoed, a
        /// read frame is answered with the stored tag.
        /// </summary>
        private class FakeAlphaTagWriter : IDevice
        {
            /// <summary>
            /// Shared between Send on one thread and Receive or IsDataAvailable on another, so
            /// every access locks it.
            /// </summary>
            private readonly Queue<byte[]> _replies = new Queue<byte[]>();
            private byte[] _tag;
            /// <summary>
            /// Every frame the add-in sent, in order; the test reads byte 4 of each.
            /// </summary>
            public readonly List<byte[]> Sent = new List<byte[]>();

            public bool IsOpen => true;
            public bool IsDataAvailable { get { lock (_replies) return _replies.Count > 0; } }
            public void Open() { }
            public void Close() { }
            public void Dispose() { }

            public void Send(byte[] bytes)
            {
                lock (_replies)
                {
                    Sent.Add(bytes);
                    // Byte 4 selects the command; only a write frame replaces the stored tag.
                    if (bytes[4] == 0x57)
                    {
                        // 10 02 | 01 len | 'W' attribute payload (space padded) | 00 00 | 10 03
                        _tag = bytes.Skip(4).Take(bytes.Length - 8).ToArray();
                    }
                    // Once a tag is stored, every frame is answered with it, reads included; a
                    // frame sent before any write gets no reply.
                    if (_tag != null)
                    {
                        // 10 02 | 11 len | 01, error 00 | 'W' attribute payload | 00 00 | 10 03
                        _replies.Enqueue(new byte[] { 0x10, 0x02, 0x11, 0x1F, 0x01, 0x00 }.Concat(_tag).Concat(new byte[] { 0x00, 0x00, 0x10, 0x03 }).ToArray());
                    }
                }
            }

            public byte[] Receive()
            {
                // Null when nothing is waiting.
                lock (_replies) return _replies.Count > 0 ? _replies.Dequeue() : null;
            }
        }

        /// <summary>
        /// Test double of the FTDI driver listing the given device nodes.
        /// </summary>
        private class FakeFtdi : IFtdi
        {
            private readonly FTDI.FT_DEVICE_INFO_NODE[] _nodes;
            public FakeFtdi(params FTDI.FT_DEVICE_INFO_NODE[] nodes) { _nodes = nodes; }

            public bool IsOpen => false;
            public IntPtr Handle => IntPtr.Zero;
            /// <summary>
            /// Copies the nodes into the caller's array, which must be at least as long as the node
            /// list or CopyTo throws.
            /// </summary>
            public FTDI.FT_STATUS GetDeviceList(FTDI.FT_DEVICE_INFO_NODE[] devicelist) { _nodes.CopyTo(devicelist, 0); return FTDI.FT_STATUS.FT_OK; }
            public FTDI.FT_STATUS OpenBySerialNumber(string serialnumber) => FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND;
            public FTDI.FT_STATUS Close() => FTDI.FT_STATUS.FT_OK;
            public FTDI.FT_STATUS SetBaudRate(uint baudRate) => FTDI.FT_STATUS.FT_OK;
            public FTDI.FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout) => FTDI.FT_STATUS.FT_OK;
            public FTDI.FT_STATUS GetRxBytesAvailable(ref uint rxQueue) => FTDI.FT_STATUS.FT_OK;
            public FTDI.FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead) => FTDI.FT_STATUS.FT_OK;
            public FTDI.FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten) => FTDI.FT_STATUS.FT_OK;
            public void Dispose() { }
        }
    }
}

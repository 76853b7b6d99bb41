using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Contracts;
using Elronex.Device.Contracts;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// alphaCONTROL's tag-writer services (what the AlphaLink and SLS screens send through) against the service's
    /// tag-writer add-ins on the in-process bus, with a test double in place of the writer hardware. The SLS add-in
    /// is started as the host does once its licence check has passed (the check itself is tested with the add-ins).
    /// </summary>
    [TestClass]
    public class TagWriterServiceTests
    {
        private static IAlphaPersonalNetworkService Network()
        {
            var factory = new Elronex.AlphaControl.TechnicalServices.ServiceBusFactory();
            ServiceLocator.Instance.Remove<IServiceBusFactory>();
            ServiceLocator.Instance.Add<IServiceBusFactory>(factory);
            var network = new Mock<IAlphaPersonalNetworkService>();
            network.Setup(n => n.Create(It.IsAny<string>())).Returns((string name) => factory.Create(name));
            return network.Object;
        }

        private static void Connect<T>(BlockableDeviceServiceBase<T> service, T device) where T : BlockableDeviceModel
        {
            var result = TagWriterConnectResult.Cancelled;
            using (var done = new ManualResetEvent(false))
            {
                service.Connect(device, (connectResult, exception) => { result = connectResult; done.Set(); });
                Assert.IsTrue(done.WaitOne(TimeSpan.FromSeconds(15)));
            }
            Assert.AreEqual(TagWriterConnectResult.Success, result);
        }

        [TestMethod]
        public void AlphaLinkReadsTheAlphaScoutSettingsThroughTheTagWriterAddin()
        {
            var network = Network();
            var addin = new Elronex.AlphaService.Addin.TagWriter.Addin();
            addin.Initialize();
            addin.Start();
            var discovery = new ServiceBus.ServiceBus(ServiceBusEndPointNames.TagWriterDiscovery);
            var service = new AlphaTagWriterDeviceService(network);
            try
            {
                var writer = new FakeAlphaScoutWriter();
                discovery.Send(new Elronex.AlphaService.Addin.TagWriter.DebugTagWriterDiscoveryStateChanged { DeviceState = Elronex.Device.TagWriter.DiscoveryState.New, SerialId = "TW1", Description = "alphaScout(R) Tag Writer / Reader", Device = writer });
                Connect(service, new AlphaTagWriterDeviceModel { SerialId = "TW1", NetworkNode = ServiceBusEndPointNames.TagWriter });

                AlphaScoutGetSettingsResponse settings = null;
                using (var done = new ManualResetEvent(false))
                {
                    service.Send<AlphaScoutGetSettingsResponse>(new AlphaScoutGetSettingsRequest(), (response, exception) => { settings = response; done.Set(); });
                    Assert.IsTrue(done.WaitOne(TimeSpan.FromSeconds(15)));
                }

                Assert.IsNotNull(settings);
                Assert.AreEqual(AlphaScoutGetSettingsResponse.CylinderType.MP, settings.cylinder_type);
                Assert.AreEqual(AlphaScoutGetSettingsResponse.LastingTime.Forever, settings.lasting_time);
                Assert.AreEqual(70, settings.high_level);
                Assert.IsTrue(settings.auto_sleep && settings.pairing && !settings.standard_display);
                // The settings live in the first data page of the alphaScout: command 02, page 0, one page.
                CollectionAssert.AreEqual(new byte[] { 0x02, 0x00, 0x01 }, writer.Sent.Last().Skip(5).Take(3).ToArray());
            }
            finally
            {
                service.Dispose();
                discovery.Dispose();
                addin.Dispose();
            }
        }

        [TestMethod]
        public void SlsScreenLearnsOfTheInstrumentPlacedOnTheSlsTagWriter()
        {
            var network = Network();
            var addin = new Elronex.AlphaService.Addin.SLS.Addin();
            addin.Initialize();
            addin.Start();
            var discovery = new ServiceBus.ServiceBus("tests.slsDiscovery");
            var service = new SlsTagWriterDeviceService(network);
            try
            {
                discovery.Send(new Elronex.AlphaService.Addin.SLS.TagWriterDiscoveryStateChanged { DeviceState = Elronex.Device.SLS.TagWriter.DiscoveryState.Added, PortName = "COM9", VersionString = "TWN4", Device = new FakeSlsReader() });

                string serial = null;
                using (var listed = new ManualResetEvent(false))
                {
                    discovery.Subscribe<Elronex.AlphaService.Messages.AvailableSLSTagWriterResponse>((args, message) => { serial = message.devices.Single().serial_id; listed.Set(); });
                    discovery.Send(new Elronex.AlphaService.Messages.AvailableSLSTagWriterRequest());
                    Assert.IsTrue(listed.WaitOne(TimeSpan.FromSeconds(15)));
                }

                Elronex.Device.SLS.TagWriter.Messages.SLSDiscoverInstrumentResponse found = null;
                using (var done = new ManualResetEvent(false))
                {
                    service.InstrumentSearchResponse += (sender, args) => { found = args.Response; done.Set(); };
                    Connect(service, new SlsTagWriterDeviceModel { SerialId = Guid.Parse(serial), NetworkNode = ServiceBusEndPointNames.SLSTagWriter });
                    Assert.IsTrue(done.WaitOne(TimeSpan.FromSeconds(15)));
                }

                Assert.IsTrue(found.result);
                Assert.AreEqual("SLS ", found.sls_info.product_id);
                CollectionAssert.AreEqual(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, found.sls_info.serial_number);
            }
            finally
            {
                service.Dispose();
                discovery.Dispose();
                addin.Dispose();
            }
        }

        /// <summary>
        /// Test double of an alphaScout tag writer with an alphaScout on it: answers the data-page command with the
        /// settings page (temperature, cylinder type, pressure levels, lasting time, flags, pressure point).
        /// </summary>
        private class FakeAlphaScoutWriter : IDevice
        {
            private readonly Queue<byte[]> _replies = new Queue<byte[]>();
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
                    if (bytes[5] != 0x02) return;
                    // 10 02 | 14 | len | instrument 03, command 12, 16 data bytes, CRC | 00 00 | 10 03
                    var page = new byte[] { 0, 0, 0, 0, 0x40, 0xBB, 0, 0, 0, 70, 55, 40, 0xAA, 0, 0x05, 0x00 };
                    _replies.Enqueue(new byte[] { 0x10, 0x02, 0x14, 0x14, 0x03, 0x12 }.Concat(page).Concat(new byte[] { 0, 0, 0x00, 0x00, 0x10, 0x03 }).ToArray());
                }
            }

            public byte[] Receive()
            {
                lock (_replies) return _replies.Count > 0 ? _replies.Dequeue() : null;
            }
        }

        /// <summary>
        /// Test double of a TWN4 reader with an SLS instrument on it: finds an ISO15693 tag, keeps the NTAG SRAM
        /// pages the host writes and puts the instrument's answer where the host reads it; acknowledges the rest.
        /// </summary>
        private class FakeSlsReader : IDevice
        {
            private readonly Queue<byte[]> _replies = new Queue<byte[]>();

            public bool IsOpen => true;
            public bool IsDataAvailable { get { lock (_replies) return _replies.Count > 0; } }
            public void Open() { }
            public void Close() { }
            public void Dispose() { }

            public void Send(byte[] bytes)
            {
                lock (_replies)
                {
                    if (bytes[0] == 0x05 && bytes[1] == 0x00)
                    {
                        _replies.Enqueue(new byte[] { 0x00, 0x01, 0x82, 0x40, 0x08, 1, 2, 3, 4, 5, 6, 7, 8 });
                    }
                    else if (bytes[0] == 0x20 && bytes[1] == 0x00)
                    {
                        // status page of the SRAM mailbox: byte 6 bit 3 = the instrument's answer is ready
                        _replies.Enqueue(new byte[] { 0x00, 0x01, 0, 0, 0, 0, 0, 0, 0x08, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
                    }
                    else if (bytes[0] == 0x20 && bytes[1] == 0x02)
                    {
                        var answer = new List<byte> { 0x00, 0x00, 0x81, 25, 0x01 };
                        answer.AddRange(Encoding.ASCII.GetBytes("SLS DEV1ED01"));
                        answer.AddRange(new byte[] { 1, 0, 7, 0, 2, 3, 9, 0, 0xDE, 0xAD, 0xBE, 0xEF });
                        answer.AddRange(new byte[64 - answer.Count]);
                        _replies.Enqueue(new byte[] { 0x00, 0x01, 64 }.Concat(answer).ToArray());
                    }
                    else
                    {
                        _replies.Enqueue(new byte[] { 0x00, 0x01 });
                    }
                }
            }

            public byte[] Receive()
            {
                lock (_replies) return _replies.Count > 0 ? _replies.Dequeue() : null;
            }
        }
    }
}

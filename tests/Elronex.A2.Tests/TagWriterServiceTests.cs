/*
 * Tests the client-side tag-writer services against real add-ins on an in-process bus, with fake
 * writer and reader devices announced through discovery messages. Network builds a Moq personal
 * network whose Create hands out buses from a ServiceBusFactory. It also registers that factory in
 * the shared ServiceLocator, so add-ins and client share it; the G1 tests use it too. Connect
 * blocks until a service's connect callback arrives and requires success. The last test checks the
 * SLS settings page on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Contracts;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Device.SLS.TagWriter.Tests;
using Elronex.Device.TagWriter.Messages;
using Elronex.Device.TagWriter.Tests;
using Elronex.Library;
using Elronex.Library.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// alphaCONTROL's tag-writer services (what the AlphaLink and SLS screens send through) against the service's
    /// tag-writer add-ins on the in-process bus, with a test double in place of the writer hardware. The SLS add-in
    /// is started as the host does once its licence check has passed (the check itself is tested with the add-ins).
    /// The SLS settings page takes the settings such a read returns.
    /// </summary>
    [TestClass]
    public class TagWriterServiceTests
    {
        /// <summary>
        /// Each call replaces the registered IServiceBusFactory, so the latest factory serves both
        /// the locator and the returned network.
        /// </summary>
        internal static IAlphaPersonalNetworkService Network()
        {
            var factory = new Elronex.AlphaControl.TechnicalServices.ServiceBusFactory();
            ServiceLocator.Instance.Remove<IServiceBusFactory>();
            ServiceLocator.Instance.Add<IServiceBusFactory>(factory);
            var network = new Mock<IAlphaPersonalNetworkService>();
            // Any endpoint name gets a bus from that same factory.
            network.Setup(n => n.Create(It.IsAny<string>())).Returns((string name) => factory.Create(name));
            return network.Object;
        }

        private static void Connect<T>(BlockableDeviceServiceBase<T> service, T device) where T : BlockableDeviceModel
        {
            // Cancelled is only the starting value and the callback overwrites it; a callback that
            // never comes fails at the 15 s wait.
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
            // The add-in is initialized and then started before any device is announced to it.
            var addin = new Elronex.AlphaService.Addin.TagWriter.Addin();
            addin.Initialize();
            addin.Start();
            // A bus on the discovery endpoint announces devices to the add-in.
            var discovery = new ServiceBus.ServiceBus(ServiceBusEndPointNames.TagWriterDiscovery);
            var service = new AlphaTagWriterDeviceService(network);
            try
            {
                // The alphaScout on the writer answers the data-page command with the settings page (temperature,
                // cylinder type, pressure levels, lasting time, flags, pressure point):
                // 10 02 | 14 | len | instrument 03, command 12, 16 data bytes, CRC | 00 00 | 10 03
                var page = new byte[] { 0, 0, 0, 0, 0x40, 0xBB, 0, 0, 0, 70, 55, 40, 0xAA, 0, 0x05, 0x00 };
                // The FakeWriter holds one entry, under key 0x02, whose value is the reply frame
                // built around page.
                var writer = new FakeWriter(new Dictionary<byte, byte[]> { { 0x02, new byte[] { 0x10, 0x02, 0x14, 0x14, 0x03, 0x12 }.Concat(page).Concat(new byte[] { 0, 0, 0x00, 0x00, 0x10, 0x03 }).ToArray() } });
                // Announces the FakeWriter as a new device with serial TW1, which the connect
                // model below names.
                discovery.Send(new Elronex.AlphaService.Addin.TagWriter.DebugTagWriterDiscoveryStateChanged { DeviceState = Elronex.Device.TagWriter.DiscoveryState.New, SerialId = "TW1", Description = "alphaScout(R) Tag Writer / Reader", Device = writer });
                Connect(service, new AlphaTagWriterDeviceModel { SerialId = "TW1", NetworkNode = ServiceBusEndPointNames.TagWriter });

                // The response is carried out of the callback, and the event makes the test wait
                // up to 15 s for it.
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
                // Disposed in reverse order of creation, also when an assert fails.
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
            // A bus under a test name sends the discovery message and the device listing request.
            var discovery = new ServiceBus.ServiceBus("tests.slsDiscovery");
            var service = new SlsTagWriterDeviceService(network);
            try
            {
                // The FakeReader is announced as added on a serial port, with a version string.
                discovery.Send(new Elronex.AlphaService.Addin.SLS.TagWriterDiscoveryStateChanged { DeviceState = Elronex.Device.SLS.TagWriter.DiscoveryState.Added, PortName = "COM9", VersionString = "TWN4", Device = new FakeReader() });

                string serial = null;
                using (var listed = new ManualResetEvent(false))
                {
                    // Subscribed before the request is sent, so the listing reply is not missed;
                    // the serial of the one listed device is kept.
                    discovery.Subscribe<Elronex.AlphaService.Messages.AvailableSLSTagWriterResponse>((args, message) => { serial = message.devices.Single().serial_id; listed.Set(); });
                    discovery.Send(new Elronex.AlphaService.Messages.AvailableSLSTagWriterRequest());
                    Assert.IsTrue(listed.WaitOne(TimeSpan.FromSeconds(15)));
                }

                Elronex.Device.SLS.TagWriter.Messages.SLSDiscoverInstrumentResponse found = null;
                using (var done = new ManualResetEvent(false))
                {
                    // Subscribed before Connect, so a search response raised while or after
                    // connecting reaches the handler.
                    service.InstrumentSearchResponse += (sender, args) => { found = args.Response; done.Set(); };
                    // The serial from the listing is parsed as a Guid for the device model.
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

        [TestMethod]
        public void SlsSettingsPageShowsTheMotionThresholdsReadWhileMotionDetectionWasOff()
        {
            // Each run gets settings in a new temp file named by a Guid.
            ServiceLocator.Instance.Remove<ISettings>();
            ServiceLocator.Instance.Add<ISettings>(new Settings(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xml")));
            var page = new SlsSettingsViewModel();
            // Motion detection starts off on the page.
            page.MotionDetectionIsEnabled = false;

            page.SetData(new SLSSettingsGetResponse
            {
                motion_detection_pre_alarm_in_msec = new SLSSettingsValueInt { value = 40000 },
                motion_detection_full_alarm_in_msec = new SLSSettingsValueInt { value = 50000 }
            });
            // Receiving the thresholds turns motion detection on in the page.
            Assert.IsTrue(page.MotionDetectionIsEnabled);
            // The page shows milliseconds as seconds: 40000 ms becomes 40 and 50000 ms becomes 50.
            Assert.AreEqual(40, page.MotionDetectionPreAlarmThreshold);
            Assert.AreEqual(50, page.MotionDetectionFullAlarmThreshold);
        }
    }
}

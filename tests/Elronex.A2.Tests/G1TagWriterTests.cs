using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Addin.G1.TagWriter;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Device.G1.TagWriter;
using Elronex.Device.G1.TagWriter.Messages;
using Lib.TagManager;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Tag.Domain.Factories;
using Tag.MultiIsoInterface;
using Tag.MultiIsoInterface.Elatec;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The G1 tag screen's writer service sends a personnel tag over the service bus to the G1 tag-writer add-in, whose
    /// writer box runs over a reader stand-in holding one ICODE SLI tag (28 blocks of 4 bytes) in memory.
    /// </summary>
    [TestClass]
    public class G1TagWriterTests
    {
        private static readonly byte[] Uid = { 0xE0, 0x04, 0x01, 0x00, 0x12, 0x34, 0x56, 0x78 };

        [TestMethod]
        public void PersonnelTagIsWrittenThroughTheAddinAndReadBack()
        {
            var memory = new List<byte>(new byte[28 * 4]);
            var reader = new Mock<IRfidInterfaceBox>();
            reader.Setup(r => r.IsConnected).Returns(true);
            reader.Setup(r => r.SelectTransponder()).Returns(() => new Transponder(Uid));
            reader.Setup(r => r.ReadDsfId(It.IsAny<byte[]>())).Returns(0);
            reader.Setup(r => r.Read(It.IsAny<ITransponderInfo>())).Returns(() => new List<byte>(memory));
            reader.Setup(r => r.Write(It.IsAny<ITransponderInfo>(), It.IsAny<List<byte>>(), It.IsAny<bool>()))
                .Returns((ITransponderInfo info, List<byte> data, bool option) =>
                {
                    memory = data.Concat(new byte[info.BlockCount * info.BlockSize - data.Count]).ToList();
                    return true;
                });
            var discovery = new Mock<ITwnModuleDiscovery>();
            discovery.Setup(d => d.FindPorts()).Returns(new IModuleDiscovery[] { new ModuleDiscovery(ElatecTwnTagWriterDeviceType.TWN3, "COM9") });
            var devices = new Mock<IElatecTwnTagWriterDeviceFactory>();
            devices.Setup(d => d.GetTwnTagWriterDevice(It.IsAny<IModuleDiscovery>())).Returns(reader.Object);

            var buses = new Elronex.AlphaControl.TechnicalServices.ServiceBusFactory();
            Elronex.Library.ServiceLocator.Instance.Remove<IServiceBusFactory>();
            Elronex.Library.ServiceLocator.Instance.Add<IServiceBusFactory>(buses);
            var network = new Mock<IAlphaPersonalNetworkService>();
            network.Setup(n => n.Create(It.IsAny<string>())).Returns((string name) => buses.Create(name));
            var received = new BlockingCollection<object>();

            using (var tagWriter = new TagWriter(new TagReaderWriterBox(new G1TagManagerFactory(new G1TagParser(), discovery.Object, devices.Object))))
            using (var manager = buses.Create("tests.g1TagWriterManager"))
            using (var service = new G1TagWriterDeviceService(network.Object))
            {
                // As the add-in's manager does: the writer itself answers the connect request.
                manager.Subscribe<ConnectToG1TagWriterRequest>((args, request) => tagWriter.ConnectToEndpoint(args.Sender));
                service.G1TagWriterStateChanged += (sender, args) => received.Add(args.State);
                service.Connect(new G1TagWriterDeviceModel { Id = tagWriter.Id, NetworkNode = manager.Endpoint },
                    (result, exception) => received.Add(result));
                Assert.AreEqual(TagWriterConnectResult.Success, Next<TagWriterConnectResult>(received));
                // The add-in polls the writer once a client is connected and reports the tag on it.
                while (Next<G1TagWriterStateChanged.DeviceState>(received) != G1TagWriterStateChanged.DeviceState.TransponderFoundG1)
                {
                }

                var personnel = new ELRONEX.PersonnelTag.Personnel { identifier = "A1", lastName = "Doe" };
                service.Send<G1TagDataResponse>(G1ProtosTransforms.PersonnelToTagContents(personnel), (response, exception) => received.Add(response));
                Assert.AreEqual(G1TagDataResponse.Results.WRITE_SUCCESSFUL, Next<G1TagDataResponse>(received).results);

                service.Send<G1TagDataResponse>(new G1TagDataRequest(), (response, exception) => received.Add(response));
                var read = Next<G1TagDataResponse>(received);
                Assert.AreEqual(G1TagDataResponse.Results.READ_SUCCESSFUL, read.results);
                Assert.AreEqual("Doe", G1ProtosTransforms.TagContentsToPersonnel(read.tagContents).lastName);
            }
        }

        private static T Next<T>(BlockingCollection<object> received)
        {
            object item;
            while (received.TryTake(out item, TimeSpan.FromSeconds(10)))
            {
                if (item is T found) return found;
            }
            Assert.Fail("no " + typeof(T).Name);
            return default(T);
        }
    }
}

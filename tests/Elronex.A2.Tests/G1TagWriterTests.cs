/*
 * Drives the G1 tag-writer device service end to end over the in-process bus from
 * TagWriterServiceTests.Network. The writer is a TagWriter on an in-memory ICODE SLI reader or on
 * a Moq box. A bus endpoint plays the add-in manager, which has the writer connect back to whoever
 * sends a connect request. All callback and event results land in one BlockingCollection, and
 * Next<T> takes them off in arrival order, dropping items of other types. The third test reaches
 * the same writer through the G1 tag screen and its asset page instead of the service.
 */
using System;
using System.Collections.Concurrent;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Addin.G1.TagWriter;
using Elronex.AlphaService.Messages;
using Elronex.Device.G1.TagWriter;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Library;
using Lib.TagManager;
using Lib.TagManager.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The G1 tag screen's writer service sends a personnel tag over the service bus to the G1 tag-writer add-in, whose
    /// writer box runs over a reader stand-in holding one ICODE SLI tag (28 blocks of 4 bytes) in memory.
    /// </summary>
    [TestClass]
    public class G1TagWriterTests
    {
        [TestMethod]
        public void PersonnelTagIsWrittenThroughTheAddinAndReadBack()
        {
            // Also swaps the IServiceBusFactory in the shared ServiceLocator, so the add-in side
            // and the client side build their buses from the same factory.
            var network = TagWriterServiceTests.Network();
            var received = new BlockingCollection<object>();

            using (var tagWriter = new TagWriter(new TagReaderWriterBox(new IcodeSliReader().Factory())))
            using (var manager = network.Create("tests.g1TagWriterManager"))
            using (var service = new G1TagWriterDeviceService(network))
            {
                // As the add-in's manager does: the writer itself answers the connect request.
                manager.Subscribe<ConnectToG1TagWriterRequest>((args, request) => tagWriter.ConnectToEndpoint(args.Sender));
                // Polling keeps raising state changes, so the later Next calls skip any that are
                // still left in the collection.
                service.G1TagWriterStateChanged += (sender, args) => received.Add(args.State);
                // The model's Id is the writer's own Id and its node is the manager endpoint, so
                // the connect request reaches the subscription above.
                service.Connect(new G1TagWriterDeviceModel { Id = tagWriter.Id, NetworkNode = manager.Endpoint },
                    (result, exception) => received.Add(result));
                // The loop below has no limit of its own: it ends on TransponderFoundG1, or when
                // Next waits 10 s without a state and fails the test.
                Assert.AreEqual(TagWriterConnectResult.Success, Next<TagWriterConnectResult>(received));
                // The add-in polls the writer once a client is connected and reports the tag on it.
                while (Next<G1TagWriterStateChanged.DeviceState>(received) != G1TagWriterStateChanged.DeviceState.TransponderFoundG1)
                {
                }

                var personnel = new ELRONEX.PersonnelTag.Personnel { identifier = "A1", lastName = "Doe" };
                // The personnel record is turned into tag contents and sent as a write, which is
                // answered with WRITE_SUCCESSFUL.
                service.Send<G1TagDataResponse>(G1ProtosTransforms.PersonnelToTagContents(personnel), (response, exception) => received.Add(response));
                Assert.AreEqual(G1TagDataResponse.Results.WRITE_SUCCESSFUL, Next<G1TagDataResponse>(received).results);

                // A request with no contents asks for a read, and the answer carries the tag's
                // contents.
                service.Send<G1TagDataResponse>(new G1TagDataRequest(), (response, exception) => received.Add(response));
                var read = Next<G1TagDataResponse>(received);
                Assert.AreEqual(G1TagDataResponse.Results.READ_SUCCESSFUL, read.results);
                // Converting the read contents back gives the written last name, so the data made
                // the round trip through the in-memory tag.
                Assert.AreEqual("Doe", G1ProtosTransforms.TagContentsToPersonnel(read.tagContents).lastName);
            }
        }

        [TestMethod]
        public void ReadThatTheWriterBoxNeverCompletesIsAnsweredAsTimedOut()
        {
            var network = TagWriterServiceTests.Network();
            var received = new BlockingCollection<object>();
            var box = new Mock<IG1TagReaderWriter>();
            // The task from ReadTag is a loose Moq mock with no setups, so it never reports a
            // result and the add-in's own timeout has to answer.
            box.Setup(b => b.ReadTag()).Returns(new Mock<IReadTagTask>().Object);

            using (var tagWriter = new TagWriter(box.Object))
            using (var manager = network.Create("tests.g1TagWriterManager"))
            using (var service = new G1TagWriterDeviceService(network))
            {
                // No state handler is attached in this test, so only the connect result and the
                // read reply enter the collection.
                manager.Subscribe<ConnectToG1TagWriterRequest>((args, request) => tagWriter.ConnectToEndpoint(args.Sender));
                service.Connect(new G1TagWriterDeviceModel { Id = tagWriter.Id, NetworkNode = manager.Endpoint },
                    (result, exception) => received.Add(result));
                Assert.AreEqual(TagWriterConnectResult.Success, Next<TagWriterConnectResult>(received));

                // The add-in gives up on the box after 10 s, before the client's own 20 s wait ends.
                service.Send<G1TagDataResponse>(new G1TagDataRequest(), (response, exception) => received.Add(response));
                object reply;
                // TryTake is used directly rather than Next, so the first item after the connect
                // result must be the reply; otherwise the cast below throws.
                Assert.IsTrue(received.TryTake(out reply, TimeSpan.FromSeconds(15)), "no reply");
                Assert.AreEqual(G1TagDataResponse.Results.TimedOut, ((G1TagDataResponse) reply).results);
            }
        }

        [TestMethod]
        public void AssetPageOfTheG1TagScreenCanReadWhenTheAddinReportsATagOnTheWriter()
        {
            var network = TagWriterServiceTests.Network();
            var messenger = new EventAggregator();
            var received = new BlockingCollection<object>();
            // As the bootstrapper's container does: a new writer service for each connection.
            IoC.GetInstance = (type, key) => new G1TagWriterDeviceService(network);

            using (var tagWriter = new TagWriter(new TagReaderWriterBox(new IcodeSliReader().Factory())))
            using (var manager = network.Create("tests.g1TagWriterManager"))
            {
                // As the add-in's manager does: the writer is listed, and connected to whoever asks for it.
                manager.Subscribe<AvailableG1TagWriterRequest>((args, request) => manager.Reply(new AvailableG1TagWriterResponse { devices = { new AvailableG1TagWriterResponse.G1TagWriterDevice { guid = tagWriter.Id.ToByteArray() } } }));
                manager.Subscribe<ConnectToG1TagWriterRequest>((args, request) => tagWriter.ConnectToEndpoint(args.Sender));
                var assets = new G1AssetTagsViewModel(new G1TagsViewModelFactory(messenger), messenger);
                // Only a change of CanRead to true adds an item, so Next<bool> sees nothing until
                // the page can read.
                assets.PropertyChanged += (sender, args) => { if (args.PropertyName == "CanRead" && assets.CanRead) received.Add(true); };
                var locators = new BlockableDeviceLocatorFactoryG1Tag(network);
                using (var screen = new G1TagViewModel(messenger, ServiceLocator.Instance, locators, locators, new IG1TagSubViewModel[] { assets }))
                {
                    screen.ActivateItem(assets);
                    ((IActivate)screen).Activate();
                    Assert.IsTrue(Next<bool>(received));
                }
            }
        }

        /// <summary>
        /// Takes items for as long as each one arrives within 10 s, returns the first of type T and
        /// discards every other item it passes. When nothing arrives in time, Assert.Fail throws,
        /// so the return after it only satisfies the compiler.
        /// </summary>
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

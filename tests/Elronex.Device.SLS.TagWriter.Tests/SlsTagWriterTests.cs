/*
 * Covers the SLS tag writer: how a TWN4 search request and its reply are laid out, value equality
 * and copying of message classes, an SLS info request carried through the NTAG SRAM mailbox of a
 * FakeReader, a refused ISO15693 read, and discovery releasing a reader that times out. The bus
 * tests share one pattern. A TagWriterDeviceServiceBus runs over a FakeReader, and a handler
 * stores the reply and sets a ManualResetEvent. The test then waits up to five seconds.
 */
using System;
using System.Linq;
using System.Threading;
using Elronex.Device.Contracts;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.ServiceBus;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Tag.MultiIsoInterface.Elatec;

namespace Elronex.Device.SLS.TagWriter.Tests
{
    [TestClass]
    public class SlsTagWriterTests
    {
        /// <summary>
        /// Wraps the message in a TagWriterMessage and serializes it with a new default surrogate
        /// dictionary, returning the raw bytes.
        /// </summary>
        private static byte[] Write(object message)
        {
            return new Serializer(new SurrogateDictionary()).ToArray(new TagWriterMessage { Object = message });
        }

        [TestMethod]
        public void Twn4SearchTagIsWrittenAndItsReplyReadAsExpected()
        {
            // A search request has no parameters and serializes to these three bytes.
            CollectionAssert.AreEqual(new byte[] { 0x05, 0x00, 0x20 }, Write(new TWN4SearchTagRequest()));

            // The reply bytes carry no type of their own here and are decoded as the type set in
            // ExpectedMessageType.
            var deserializer = new Deserializer(new SurrogateDictionary()) { ExpectedMessageType = typeof(TWN4SearchTagResponse) };
            // After 00 01 come 0x82, 0x40 and 0x08, which the asserts below read as the ISO15693
            // tag type, 64 id bits and the 8 id bytes that follow.
            var reply = (TWN4SearchTagResponse)((TagWriterMessage)deserializer.FromArray(new byte[] { 0x00, 0x01, 0x82, 0x40, 0x08, 1, 2, 3, 4, 5, 6, 7, 8 })).Object;

            Assert.IsTrue(reply.result);
            Assert.AreEqual("ISO15693", reply.TagTypeName);
            Assert.AreEqual(64, reply.id_bit_count);
            CollectionAssert.AreEqual(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, reply.id);
        }

        [TestMethod]
        public void MessagesWithoutFieldsEqualAnotherOfTheirKind()
        {
            // Assert.AreEqual calls Equals, so each of these classes without fields has to compare
            // equal to another instance of its kind, not just to itself.
            Assert.AreEqual(new NTAGGetVersionRequest(), new NTAGGetVersionRequest());
            Assert.AreEqual(new SLSInfoRequest(), new SLSInfoRequest());
            Assert.AreEqual(new SLSRTCReadRequest(), new SLSRTCReadRequest());
            Assert.AreEqual(new SLSRTCWriteResponse(), new SLSRTCWriteResponse());
            Assert.AreEqual(new SLSDiscoverInstrumentRequest(), new SLSDiscoverInstrumentRequest());
            Assert.AreEqual(new SLSEventLogRawRequest(), new SLSEventLogRawRequest());
            Assert.AreEqual(new M1TagConfigurationReadRequest(), new M1TagConfigurationReadRequest());
            Assert.AreEqual(new ISO15693ReadRequest(), new ISO15693ReadRequest());
            Assert.AreEqual(new ISO15693GetSystemInformationRequest(), new ISO15693GetSystemInformationRequest());
        }

        [TestMethod]
        public void AReadReplyCopiedIntoAnotherCarriesItsData()
        {
            var block = new ISO15693ReadSingleBlockResponse { result = true, block_data = new byte[] { 1, 2, 3, 4 } };
            var blockCopy = new ISO15693ReadSingleBlockResponse();
            // Copy has to carry result and block_data over so that the two responses compare
            // equal.
            blockCopy.Copy(block);
            Assert.AreEqual(block, blockCopy);

            var read = new ISO15693ReadResponse { result = true, data = new byte[] { 5, 6 } };
            var readCopy = new ISO15693ReadResponse();
            readCopy.Copy(read);
            Assert.AreEqual(read, readCopy);
        }

        [TestMethod]
        public void SlsInfoRunsThroughTheNtagMailboxOfTheReader()
        {
            var reader = new FakeReader();
            var info = RequestInfo(reader);

            // product_id keeps only the first four ASCII characters of the answer FakeReader puts
            // in the mailbox.
            Assert.AreEqual("SLS ", info.product_id);
            Assert.AreEqual(2, info.firmware_version.major);
            CollectionAssert.AreEqual(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, info.serial_number);
            // 16 page writes of the request, sector 3, ready flag, sector 0, fast read of the reply; the first page
            // starts with the SLS frame: [CRC-16/CCITT (0xFFFF) over type and length, low byte first][type 01][length 00]
            Assert.AreEqual(20, reader.Sent.Count);
            // 20 01 is the NTAG write that FakeReader acknowledges with WriteStatus, here aimed at
            // page 240, the same page the final fast read starts from.
            CollectionAssert.AreEqual(new byte[] { 0x20, 0x01, 240, 0x3E, 0x2E, 0x01, 0x00 }, reader.Sent[0]);
            // The last command is a fast read from page 240 over 16 pages; at four bytes a page
            // that is the 64-byte mailbox FakeReader answers with.
            CollectionAssert.AreEqual(new byte[] { 0x20, 0x02, 240, 16 }, reader.Sent.Last());

            // a write the reader does not acknowledge ends the sequence
            var refusing = new FakeReader { WriteStatus = 0x00 };
            // With WriteStatus 0 the first page write fails, so the request stops after one frame
            // but still yields an SLSInfoResponse, with result false and an empty product id.
            var failed = RequestInfo(refusing);
            Assert.IsFalse(failed.result);
            Assert.AreEqual("", failed.product_id);
            Assert.AreEqual(1, refusing.Sent.Count);
        }

        [TestMethod]
        public void Iso15693ReadFailsWhenTheTagRefusesABlockRead()
        {
            // With CommandStatus 0, FakeReader refuses every ISO15693 command passed to the tag,
            // so the block reads behind ISO15693ReadRequest fail.
            using (var bus = new TagWriterDeviceServiceBus("COM9", new FakeReader { CommandStatus = 0x00 }, new TagWriterFactory()))
            using (var received = new ManualResetEvent(false))
            {
                ISO15693ReadResponse read = null;
                bus.Subscribe<ITWN4Message>();
                bus.Subscribe<ISO15693ReadResponse>((args, message) => { read = message; received.Set(); });

                bus.Send(new ISO15693ReadRequest());

                Assert.IsTrue(received.WaitOne(TimeSpan.FromSeconds(5)));
                // A refused block read still produces a response, with result false.
                Assert.IsFalse(read.result);
            }
        }

        [TestMethod]
        public void DiscoveryReleasesTheSerialPortOfAReaderThatDoesNotAnswer()
        {
            var reader = new Mock<ITagWriterDevice>();
            // The reader never answers its version query.
            reader.Setup(r => r.GetVersionString(It.IsAny<byte>())).Throws(new TimeoutException());
            var ports = new Mock<ITwnModuleDiscovery>();
            // Discovery finds a single TWN4 module on COM9, and the factory hands back the mock
            // for that port.
            ports.Setup(p => p.FindPorts()).Returns(new IModuleDiscovery[] { new ModuleDiscovery(ElatecTwnTagWriterDeviceType.TWN4, "COM9") });
            var devices = new Mock<ITagWriterDeviceFactory>();
            devices.Setup(d => d.GetDevice("COM9")).Returns(reader.Object);

            new Discovery { TwnModuleDiscovery = ports.Object, TagWriterDeviceFactory = devices.Object }.Refresh();

            // Dispose must have been called on the reader that timed out.
            reader.Verify(r => r.Dispose());
        }

        /// <summary>
        /// Sends an SLSInfoRequest through a bus over the given reader and returns the reply; the
        /// assert fails if no reply comes within five seconds. The bus and the event are disposed
        /// before the method returns.
        /// </summary>
        private static SLSInfoResponse RequestInfo(FakeReader reader)
        {
            using (var bus = new TagWriterDeviceServiceBus("COM9", reader, new TagWriterFactory()))
            using (var received = new ManualResetEvent(false))
            {
                SLSInfoResponse info = null;
                bus.Subscribe<ITWN4Message>();
                bus.Subscribe<SLSInfoResponse>((args, message) =>
                {
                    info = message;
                    received.Set();
                });

                bus.Send(new SLSInfoRequest());

                Assert.IsTrue(received.WaitOne(TimeSpan.FromSeconds(5)));
                return info;
            }
        }
    }
}

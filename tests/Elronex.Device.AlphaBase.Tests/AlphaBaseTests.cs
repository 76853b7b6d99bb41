using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Device.Base;
using Elronex.Device.Contracts;
using Elronex.Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.Device.AlphaBase.Tests
{
    [TestClass]
    public class AlphaBaseTests
    {
        // Frames worked out by hand: 10 02 | sender receiver vcn command | content | CRC-16/CCITT (0xFFFF) high byte first | 10 03
        private static readonly byte[] AliveFrame = { 0x10, 0x02, 0x45, 0x42, 0x00, 0x41, 0x7D, 0x31, 0x10, 0x03 };
        /// <summary>
        /// Same as AliveFrame with sender and receiver swapped, so only the CRC bytes differ;
        /// FakeBox returns it for each Alive it gets and whenever its reply queue is empty.
        /// </summary>
        private static readonly byte[] AliveResponseFrame = { 0x10, 0x02, 0x42, 0x45, 0x00, 0x41, 0xA9, 0x8C, 0x10, 0x03 };
        /// <summary>
        /// Reply from 0x42 to 0x45 with command 0x49 and five content bytes; the first test reads
        /// the first three as the serial id in uppercase hex, then 5 as the minor and 2 as the
        /// major firmware version.
        /// </summary>
        private static readonly byte[] BaseInformationFrame = { 0x10, 0x02, 0x42, 0x45, 0x00, 0x49, 0x0A, 0x0B, 0x0C, 0x05, 0x02, 0xEF, 0x37, 0x10, 0x03 };

        /// <summary>
        /// Returns a new dictionary on each call, each built with the CRC-16/CCITT checksum whose
        /// output the two CRC bytes of the frames above must match.
        /// </summary>
        private static SurrogateDictionary Surrogates()
        {
            return new SurrogateDictionary(new ChecksumCrc16Ccitt());
        }

        [TestMethod]
        public void AlphaBaseMessagesAreFramedWithCrcAndRead()
        {
            // Alive has no content, so its frame is just ten bytes: start, four header bytes, two
            // CRC bytes and end.
            CollectionAssert.AreEqual(AliveFrame, new Serializer(Surrogates()).ToArray(new AlphaBaseMessage(new AlphaBaseAlive())));

            // The frame must decode into an AlphaBaseMessage holding exactly one object; Single
            // throws if there are none or several.
            var info = (AlphaBaseBaseInformation)((AlphaBaseMessage)new Deserializer(Surrogates()).FromArray(BaseInformationFrame)).Objects.Single();
            Assert.AreEqual("0A0B0C", info.serial_id);
            Assert.AreEqual(5, info.firmware_minor);
            Assert.AreEqual(2, info.firmware_major);
        }

        [TestMethod]
        public void IcmMessagesArePaddedToTheirContentLengthAndRead()
        {
            // The vcn of 7 lands in header byte 4; the content is 00 A1 followed by 19 zero bytes,
            // 21 bytes in all, so the serializer must pad with zeros up to that length before
            // adding the CRC.
            var logoff = new List<byte> { 0x10, 0x02, 0x45, 0x52, 0x07, 0x50, 0x00, 0xA1 };
            logoff.AddRange(new byte[19]);
            logoff.AddRange(new byte[] { 0x5F, 0x4E, 0x10, 0x03 });
            CollectionAssert.AreEqual(logoff, new Serializer(Surrogates()).ToArray(new AlphaBaseMessage(new IcmLogoff { vcn = 7 })));

            // Name response from 0x52 to 0x45 with vcn 9: seven content bytes, four of them the
            // ASCII name, plus 13 zero bytes of padding make 20 bytes before the CRC bytes 24 00.
            var nameResponse = new List<byte> { 0x10, 0x02, 0x52, 0x45, 0x09, 0x50, 0x00, 0x22, 0x00, (byte)'A', (byte)'N', (byte)'N', (byte)'A' };
            nameResponse.AddRange(new byte[13]);
            nameResponse.AddRange(new byte[] { 0x24, 0x00, 0x10, 0x03 });
            var name = (IcmFirefighterNameResponse)((AlphaBaseMessage)new Deserializer(Surrogates()).FromArray(nameResponse.ToArray())).Objects.Single();
            // The vcn of 9 comes from header byte 4, and the name must come back without the zero
            // padding.
            Assert.AreEqual(9, name.vcn);
            Assert.AreEqual(9, name.vcn_source);
            Assert.IsFalse(name.is_relayed);
            Assert.AreEqual("ANNA", name.firefighter_name);
        }

        [TestMethod]
        public void RecognizerDropsJunkAndCollapsesDoubledDle()
        {
            // The leading 0xAA is junk before the 10 02 start. Inside the frame, 10 10 is a
            // doubled DLE, so the 10 after it together with 03 ends the frame. The 0x55 sits after
            // the end.
            var buffer = new MemoryStream(new byte[] { 0xAA, 0x10, 0x02, 0x42, 0x45, 0x00, 0x10, 0x10, 0x10, 0x03, 0x55 });

            // The stream is passed by ref; afterwards it holds only the bytes that followed the
            // extracted frame.
            var frame = AlphaBaseMessageRecognizer.ExtractNextMessage(ref buffer);

            // The junk byte is gone and the doubled DLE has become a single 10, leaving eight
            // bytes.
            CollectionAssert.AreEqual(new byte[] { 0x10, 0x02, 0x42, 0x45, 0x00, 0x10, 0x10, 0x03 }, frame);
            CollectionAssert.AreEqual(new byte[] { 0x55 }, buffer.ToArray());
            // A lone 0x55 holds no start sequence, so nothing is extracted and null comes back.
            Assert.IsNull(AlphaBaseMessageRecognizer.ExtractNextMessage(ref buffer));
        }

        [TestMethod]
        public void BaseboardSettingsRequestIsAnsweredThroughTheDeviceBus()
        {
            var box = new FakeBox();
            using (var bus = new AlphaBaseDeviceServiceBus("T1", 0, box))
            using (var received = new ManualResetEvent(false))
            {
                AlphaBaseBaseInformation info = null;
                // The event lets the test wait up to five seconds for this handler instead of
                // asserting straight after Send.
                bus.Subscribe<AlphaBaseBaseInformation>((args, message) =>
                {
                    info = message;
                    received.Set();
                });

                bus.Send(new AlphaBaseRequestBaseboardSettings());

                Assert.IsTrue(received.WaitOne(TimeSpan.FromSeconds(5)));
                Assert.AreEqual("0A0B0C", info.serial_id);
                // The first frame the bus wrote is an Alive. Since FakeBox queues the base
                // information frame only for command byte 0x3F, a frame with that command must
                // have followed.
                CollectionAssert.AreEqual(AliveFrame, box.Sent.First());
            }
        }

        [TestMethod]
        public void ReceiveGivesUpWhenTheBoxStaysSilent()
        {
            // With Silent set, Receive on the box always returns null while IsDataAvailable stays
            // true, so no byte ever reaches the communication.
            var box = new FakeBox { Silent = true };
            var communication = new AlphaBaseCommunication(box, new Serializer(Surrogates()), new Deserializer(Surrogates()), new AlphaBaseBuffer());

            communication.Send(new AlphaBaseMessage(new AlphaBaseAlive()));

            // With nothing ever read, Receive must give up and return null once its bound of 50
            // runs out.
            Assert.IsNull(communication.Receive(50));
        }

        [TestMethod]
        public void AReplyComingInPiecesOnTheSerialLineIsReadWhole()
        {
            var line = new SerialLine();
            line.Open(); // as the serial port discovery opens it
            // The line stays open through Send and Receive; the last assert checks that the
            // communication did not close it.
            var communication = new AlphaBaseCommunication(line, new Serializer(Surrogates()), new Deserializer(Surrogates()), new AlphaBaseBuffer());

            communication.Send(new AlphaBaseMessage(new AlphaBaseAlive()));
            // The first piece holds only start and header, so the frame is complete only after a
            // second poll hands over the rest; Receive has to keep polling within its bound of
            // 500.
            line.Pieces.Enqueue(BaseInformationFrame.Take(6).ToArray());
            line.Pieces.Enqueue(BaseInformationFrame.Skip(6).ToArray());

            var reply = (AlphaBaseMessage)communication.Receive(500);
            Assert.IsNotNull(reply);
            Assert.AreEqual("0A0B0C", ((AlphaBaseBaseInformation)reply.Objects.Single()).serial_id);
            Assert.IsTrue(line.IsOpen);
        }

        [TestMethod]
        public void ABoxOnTcpIsOpenedAgainAfterItsConnectionDroppedOrWasClosed()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint
            // below.
            var box = new TcpListener(IPAddress.Loopback, 0);
            box.Start();
            try
            {
                using (var device = new TcpDevice(new TcpClient("127.0.0.1", ((IPEndPoint)box.LocalEndpoint).Port)))
                {
                    // The listener closes its end at once, and the device must notice the drop by
                    // itself within five seconds.
                    box.AcceptTcpClient().Close();
                    Assert.IsTrue(SpinWait.SpinUntil(() => !device.IsOpen, 5000));

                    // Open after the drop connects anew, so the listener accepts a second
                    // connection.
                    device.Open();
                    using (box.AcceptTcpClient())
                    {
                        // The device is closed while its peer is still connected; opening it again
                        // must produce a third connection, and that one carries the frame.
                        device.Close();
                    }
                    device.Open();
                    using (var connection = box.AcceptTcpClient())
                    {
                        device.Send(AliveFrame);
                        var frame = new byte[AliveFrame.Length];
                        // A single Read is expected to return the whole ten-byte frame.
                        Assert.AreEqual(AliveFrame.Length, connection.GetStream().Read(frame, 0, frame.Length));
                        CollectionAssert.AreEqual(AliveFrame, frame);
                    }
                }
            }
            finally
            {
                // Stop frees the port even when an assertion above has failed.
                box.Stop();
            }
        }

        /// <summary>
        /// The polling serial device of a box on a serial line, with the port itself left out: each
        /// poll hands over the next piece of what the box sent.
        /// </summary>
        private class SerialLine : PollingSerialPortDevice
        {
            /// <summary>
            /// Each entry is one poll's worth of bytes; the test queues them after sending.
            /// </summary>
            public readonly Queue<byte[]> Pieces = new Queue<byte[]>();
            private bool _open;

            /// <summary>
            /// The SerialPort is never opened, because IsOpen, Open and Close below only touch
            /// _open.
            /// </summary>
            public SerialLine() : base(new SerialPort()) { }

            public override bool IsOpen => _open;
            public override void Open() { _open = true; }
            public override void Close() { _open = false; }

            /// <summary>
            /// Pushes the next piece into the base class byte buffer and returns its length, or
            /// returns 0 when the queue is empty so the poll reports nothing new.
            /// </summary>
            protected override int InternalReceive()
            {
                if (Pieces.Count == 0) return 0;
                var piece = Pieces.Dequeue();
                _byteBuffer.Push(piece);
                return piece.Length;
            }

            /// <summary>
            /// Sent bytes are dropped; replies come only from Pieces.
            /// </summary>
            protected override void InternalSend(byte[] bytes) { }
        }

        /// <summary>
        /// Test double of the base station: answers Alive and the baseboard settings request, and
        /// otherwise keeps talking (an alive response per read) as the box does.
        /// </summary>
        private class FakeBox : IDevice
        {
            private readonly Queue<byte[]> _replies = new Queue<byte[]>();
            public readonly List<byte[]> Sent = new List<byte[]>();
            public bool Silent;

            public bool IsOpen { get; private set; }
            /// <summary>
            /// Always true, so any check for data before Receive passes.
            /// </summary>
            public bool IsDataAvailable => true;

            public void Open() { IsOpen = true; }
            public void Close() { IsOpen = false; }
            public void Dispose() { }

            public void Send(byte[] bytes)
            {
                // Send and Receive use the same queue under one lock, so calls from separate
                // threads see it in a consistent state.
                lock (_replies)
                {
                    Sent.Add(bytes);
                    // Index 5 is the command byte in the frame layout above; 0x41 is the command
                    // of AliveFrame.
                    if (bytes[5] == 0x41) _replies.Enqueue(AliveResponseFrame);
                    if (bytes[5] == 0x3F) _replies.Enqueue(BaseInformationFrame);
                }
            }

            public byte[] Receive()
            {
                lock (_replies)
                {
                    if (Silent) return null;
                    // An empty queue still yields AliveResponseFrame, so a reader always gets a
                    // frame unless Silent is set.
                    return _replies.Count > 0 ? _replies.Dequeue() : AliveResponseFrame;
                }
            }
        }
    }
}

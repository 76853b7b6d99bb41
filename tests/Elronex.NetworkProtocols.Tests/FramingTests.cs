using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.NetworkProtocols.Tests
{
    [TestClass]
    public class FramingTests
    {
        private class Frames : IMessageObserver
        {
            public readonly List<byte[]> Received = new List<byte[]>();

            public void Notify(byte[] message)
            {
                Received.Add(message);
            }
        }

        private static void Feed(INetworkProtocol protocol, params byte[] bytes)
        {
            foreach (byte b in bytes)
            {
                protocol.Parse(b);
            }
        }

        [TestMethod]
        public void P2PSkipsNoiseAndOversizeFramesAndDeliversWholeFrame()
        {
            var frames = new Frames();
            var machine = new P2PStateMachine(frames, 16);

            Feed(machine, 0x00, 0xAA, 0xCC, 0x0B, 0x00);                  // length 11 > 16 - 6: dropped
            byte[] frame = { 0xAA, 0xCC, 0x02, 0x00, 0x11, 0x22, 0xC1, 0xC2 }; // length 2 LE + 2 checksum bytes
            Feed(machine, frame);

            Assert.AreEqual(1, frames.Received.Count);
            CollectionAssert.AreEqual(frame, frames.Received[0]);
        }

        [TestMethod]
        public void P2AReadsLittleEndianLengthAtSixAndDeliversFrame()
        {
            var frames = new Frames();
            var machine = new P2AStateMachine(frames);
            byte[] frame = { 0xAA, 0x55, 0x01, 0x00, 0x02, 0x00, 0x01, 0x00, 0x7F, 0xC1, 0xC2 };

            Feed(machine, 0x13);
            Feed(machine, frame);
            Feed(machine, frame);

            Assert.AreEqual(2, frames.Received.Count);
            CollectionAssert.AreEqual(frame, frames.Received[1]);
        }
    }
}

using System.Text;
using Elronex.ErrorDetection;
using Elronex.Serialization;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.Serialization.Tests
{
    [TestClass]
    public class SerializationTests
    {
        private struct Header
        {
            public byte Preamble;
            public ushort Length;
            public uint Address;
        }

        [TestMethod]
        public void PackedStructMarshalerPacksFieldsWithoutPaddingInByteOrder()
        {
            var marshaler = new PackedStructMarshaler<Header>();
            var header = new Header { Preamble = 0xAA, Length = 0x0102, Address = 0x03040506 };

            Assert.AreEqual(7, marshaler.GetPackedSize());
            CollectionAssert.AreEqual(new byte[] { 0xAA, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06 }, marshaler.Serialize(header, ByteOrder.BigEndian));
            CollectionAssert.AreEqual(new byte[] { 0xAA, 0x02, 0x01, 0x06, 0x05, 0x04, 0x03 }, marshaler.Serialize(header, ByteOrder.LittleEndian));

            var back = marshaler.Deserialize(new byte[] { 0xFF, 0xAA, 0x02, 0x01, 0x06, 0x05, 0x04, 0x03 }, 1, ByteOrder.LittleEndian);
            Assert.AreEqual(header, back);
        }

        [TestMethod]
        public void BinaryConverterHonoursByteOrder()
        {
            CollectionAssert.AreEqual(new byte[] { 0x12, 0x34 }, BinaryConverter.GetBytes((ushort) 0x1234, ByteOrder.BigEndian));
            CollectionAssert.AreEqual(new byte[] { 0xFE, 0xFF }, BinaryConverter.GetBytes((short) -2, ByteOrder.LittleEndian));
            Assert.AreEqual(0x01020304u, BinaryConverter.ToUInt32(new byte[] { 0, 1, 2, 3, 4 }, 1, ByteOrder.BigEndian));
            Assert.AreEqual((short) -2, BinaryConverter.ToInt16(new byte[] { 0xFF, 0xFE }, 0, ByteOrder.BigEndian));
            Assert.AreEqual(0x0807060504030201ul, BinaryConverter.ToUInt64(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 0, ByteOrder.LittleEndian));
        }

        [TestMethod]
        public void Crc16CcittMatchesStandardCheckValues()
        {
            byte[] check = Encoding.ASCII.GetBytes("123456789");
            Assert.AreEqual(0x29B1, new Crc16Ccitt(0xFFFF).ComputeChecksum(check));
            Assert.AreEqual(0x31C3, new Crc16Ccitt().ComputeChecksum(check));

            byte[] framed = Encoding.ASCII.GetBytes("xx123456789y");
            Assert.AreEqual(0x29B1, new Crc16Ccitt(0xFFFF).ComputeChecksum(framed, 2, 9));
        }
    }
}

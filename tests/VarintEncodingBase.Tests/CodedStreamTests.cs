/*
 * Checks CodedOutputStream and CodedInputStream against hand-worked protobuf wire bytes. Each
 * field type is written and compared with Wire, the size calculators are checked to add up to
 * Wire's length, and the fields are read back. A second test covers input slices, pushed and
 * popped limits, and truncated input.
 */
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using VarintEncodingBase;

namespace VarintEncodingBase.Tests
{
    [TestClass]
    public class CodedStreamTests
    {
        // Protobuf wire bytes worked out by hand: tag = field << 3 | wire type.
        private static readonly byte[] Wire =
        {
            0x08, 0x96, 0x01,                                                  // 1: int32 150
            0x10, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x01,  // 2: int32 -1, sign-extended
            0x18, 0xFF, 0xFF, 0xFF, 0xFF, 0x0F,                                // 3: uint32 0xFFFFFFFF
            0x20, 0x03,                                                        // 4: sint32 -2 (zigzag)
            0x2D, 0x01, 0x00, 0x00, 0x00,                                      // 5: fixed32 1
            0x31, 0x08, 0x07, 0x06, 0x05, 0x04, 0x03, 0x02, 0x01,              // 6: fixed64
            0x3A, 0x03, 0x68, 0xC3, 0xA9,                                      // 7: string "hé" (UTF-8)
            0x42, 0x02, 0x01, 0x02,                                            // 8: bytes
        };

        [TestMethod]
        public void WritesAndReadsProtobufWireFormat()
        {
            var stream = new MemoryStream();
            var output = CodedOutputStream.newInstance(stream, 0);
            output.writeInt32(1, 150);
            output.writeInt32(2, -1);
            // The uint32 writer takes an int, so 0xFFFFFFFF is passed as -1. Unlike field 2, it is
            // written as a 5-byte varint without sign extension.
            output.writeUInt32(3, unchecked((int) 0xFFFFFFFF));
            // Zigzag maps n to (n << 1) ^ (n >> 31): -2 gives -4 ^ -1, which is 3.
            output.writeSInt32(4, -2);
            output.writeFixed32(5, 1);
            // Fixed64 is stored little-endian, as 08 07 … 01.
            output.writeFixed64(6, 0x0102030405060708);
            output.writeString(7, "hé");
            output.writeBytes(8, new byte[] { 1, 2 });
            // Buffered bytes reach the MemoryStream only after flush.
            output.flush();
            CollectionAssert.AreEqual(Wire, stream.ToArray());

            // Fixed sizes do not depend on the value, and byte sizes depend only on the length. So
            // 1 and a blank two-byte array are enough here, and uint32 -1 sizes the same as
            // 0xFFFFFFFF.
            int sizes = CodedOutputStream.computeInt32Size(1, 150) + CodedOutputStream.computeInt32Size(2, -1)
                        + CodedOutputStream.computeUInt32Size(3, -1) + CodedOutputStream.computeSInt32Size(4, -2)
                        + CodedOutputStream.computeFixed32Size(5, 1) + CodedOutputStream.computeFixed64Size(6, 1)
                        + CodedOutputStream.computeStringSize(7, "hé") + CodedOutputStream.computeBytesSize(8, new byte[2]);
            Assert.AreEqual(Wire.Length, sizes);

            var input = CodedInputStream.newInstance(Wire);
            // 0x96 0x01 decodes as 0x16 + (1 << 7), which is 22 + 128 = 150.
            Assert.AreEqual(0x08, input.readTag()); Assert.AreEqual(150, input.readInt32());
            Assert.AreEqual(0x10, input.readTag()); Assert.AreEqual(-1, input.readInt32());
            Assert.AreEqual(0x18, input.readTag()); Assert.AreEqual(0xFFFFFFFF, (uint) input.readUInt32());
            Assert.AreEqual(0x20, input.readTag()); Assert.AreEqual(-2, input.readSInt32());
            Assert.AreEqual(0x2D, input.readTag()); Assert.AreEqual(1, input.readFixed32());
            Assert.AreEqual(0x31, input.readTag()); Assert.AreEqual(0x0102030405060708, input.readFixed64());
            Assert.AreEqual(0x3A, input.readTag()); Assert.AreEqual("hé", input.readString());
            Assert.AreEqual(0x42, input.readTag()); CollectionAssert.AreEqual(new byte[] { 1, 2 }, input.readBytes());
            // readTag returns 0 at the end of input.
            Assert.AreEqual(0, input.readTag());
        }

        [TestMethod]
        public void LimitsEndNestedReadsAndTruncatedInputThrows()
        {
            // Only the slice 0x08 0x01 is the input; the 0x10 after it is not read.
            var slice = CodedInputStream.newInstance(new byte[] { 0xFF, 0x08, 0x01, 0x10 }, 1, 2);
            Assert.AreEqual(0x08, slice.readTag());
            Assert.AreEqual(1, slice.readInt32());
            Assert.AreEqual(0, slice.readTag());

            var limited = CodedInputStream.newInstance(new byte[] { 0x02, 0xC8, 0x01, 0x08 });
            // The leading 0x02 is a length prefix. pushLimit returns the previous limit, which
            // popLimit later restores.
            int old = limited.pushLimit(limited.readRawVarint32());
            Assert.AreEqual(2, limited.getBytesUntilLimit());
            // 0xC8 0x01 decodes as 0x48 + 128, which is 200, read as a raw value with no tag
            // before it.
            Assert.AreEqual(200, limited.readInt32());
            // At the limit readTag returns 0, even though 0x08 follows.
            Assert.AreEqual(0, limited.readTag());
            limited.popLimit(old);
            // -1 means that no limit is active.
            Assert.AreEqual(-1, limited.getBytesUntilLimit());
            Assert.AreEqual(0x08, limited.readTag());

            // The length prefix promises 5 bytes but only one follows.
            Assert.ThrowsException<InvalidProtocolBufferException>(() => CodedInputStream.newInstance(new byte[] { 0x05, 0x41 }).readBytes());
            // 0x96 has its continuation bit set, but no byte follows.
            Assert.ThrowsException<InvalidProtocolBufferException>(() => CodedInputStream.newInstance(new byte[] { 0x96 }).readInt32());
        }
    }
}

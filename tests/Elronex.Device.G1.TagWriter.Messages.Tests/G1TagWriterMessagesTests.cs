/*
 * Fixes the protobuf wire format of G1TagDataResponse: fixed bytes must decode into the expected
 * enums, nested contents and record, and serializing the result must give back the same bytes.
 */
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ProtoBuf;

namespace Elronex.Device.G1.TagWriter.Messages.Tests
{
    [TestClass]
    public class G1TagWriterMessagesTests
    {
        [TestMethod]
        public void TagDataResponseKeepsItsWireFormat()
        {
            // results READ_SUCCESSFUL (field 1), tagContents (2): tagType PERSONNEL_TAG (1), records (2): messageType PERSONNEL_MSG (1), serializedMessage AA BB (2)
            var wire = new byte[] { 0x08, 0x01, 0x12, 0x0A, 0x08, 0x01, 0x12, 0x06, 0x08, 0x07, 0x12, 0x02, 0xAA, 0xBB };

            // 0x08 is the varint tag of field 1 and 0x12 the length-delimited tag of field 2; the
            // lengths 0x0A and 0x06 count the bytes of the nested contents and of the record.
            var response = Serializer.Deserialize<G1TagDataResponse>(new MemoryStream(wire));
            Assert.AreEqual(G1TagDataResponse.Results.READ_SUCCESSFUL, response.results);
            Assert.AreEqual(G1TagContents.TagType.PERSONNEL_TAG, response.tagContents.tagType);
            var record = response.tagContents.records.Single();
            Assert.AreEqual(G1TagRecord.MessageType.PERSONNEL_MSG, record.messageType);
            CollectionAssert.AreEqual(new byte[] { 0xAA, 0xBB }, record.serializedMessage);

            var written = new MemoryStream();
            Serializer.Serialize(written, response);
            // Equality byte for byte fixes the field numbers, their order and the enum values;
            // changing any of them breaks the round trip.
            CollectionAssert.AreEqual(wire, written.ToArray());
        }
    }
}

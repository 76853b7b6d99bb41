/*
 * Fixes the protobuf wire format of HubConfigWriteResponse, nested errors and field errors
 * included: fixed bytes must decode as expected, and serializing must reproduce them.
 */
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ProtoBuf;

namespace Elronex.Device.Hub.Messages.Tests
{
    [TestClass]
    public class HubMessagesTests
    {
        [TestMethod]
        public void ConfigWriteResponseKeepsItsWireFormat()
        {
            // result = true (field 1), errors (field 2): message "bad" (1), fields (2): field "ssid" (1), error "long" (2)
            var wire = new byte[] { 0x08, 0x01, 0x12, 0x13, 0x0A, 0x03 }
                .Concat(Encoding.ASCII.GetBytes("bad"))
                .Concat(new byte[] { 0x12, 0x0C, 0x0A, 0x04 }).Concat(Encoding.ASCII.GetBytes("ssid"))
                .Concat(new byte[] { 0x12, 0x04 }).Concat(Encoding.ASCII.GetBytes("long")).ToArray();

            // The error's length 0x13 is 19 bytes: 5 for the message tag, length and text, 2 for
            // the fields tag and length, and 12 for the field entry, which is two 6-byte strings.
            var response = Serializer.Deserialize<HubConfigWriteResponse>(new MemoryStream(wire));
            Assert.IsTrue(response.result);
            Assert.AreEqual("bad", response.errors.Single().message);
            Assert.AreEqual("ssid", response.errors.Single().fields.Single().field);
            Assert.AreEqual("long", response.errors.Single().fields.Single().error);

            var written = new MemoryStream();
            Serializer.Serialize(written, response);
            // Equality with the input fixes the field numbers and the nesting of the message
            // classes.
            CollectionAssert.AreEqual(wire, written.ToArray());
        }
    }
}

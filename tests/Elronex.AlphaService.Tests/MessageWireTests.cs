using Elronex.AlphaService.Messages;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.AlphaService.Tests
{
    [TestClass]
    public class MessageWireTests
    {
        /// <summary>
        /// Messages cross peer links as frames; enum members used under other names keep their
        /// wire values.
        /// </summary>
        [TestMethod]
        public void Frame_RoundTrip_KeepsTypeAndEnumValues()
        {
            var serializer = new TcpSerializer();
            var guid = System.Guid.NewGuid().ToByteArray();

            var item = serializer.DeserializeMessage(serializer.SerializeMessage(new MessageSwitchTagWriterAddin { guid = guid, Action = TagWriterActivate.Eranio }));
            var response = serializer.DeserializeMessage(serializer.SerializeMessage(new ConnectToTagWriterResponse { serial_id = "42", state = ConnectToDeviceState.Connected }));

            var message = (MessageSwitchTagWriterAddin)item.Message;
            Assert.AreEqual(TagWriterActivate.G1, message.Action);
            CollectionAssert.AreEqual(guid, message.guid);
            Assert.AreEqual(ConnectToDeviceState.SUCCESS, ((ConnectToTagWriterResponse)response.Message).state);
        }
    }
}

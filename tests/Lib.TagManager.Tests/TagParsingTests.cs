using System.Collections.Generic;
using System.Linq;
using ELRONEX;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Tag.Domain.Exceptions;
using Tag.Domain.TagMessages;

namespace Lib.TagManager.Tests
{
    /// <summary>
    /// G1 tag memory as the writer box stores it (CRC skip list): per message the type, the length
    /// of CRC and payload, the CRC-CCITT (seed 0xFF) high byte first, the payload (the message's
    /// varint fields); zeros pad the rest. The payloads are worked out from the message definitions.
    /// </summary>
    [TestClass]
    public class TagParsingTests
    {
        private static ITagContent Parse(params byte[] memory)
        {
            var padded = new List<byte>(memory);
            padded.AddRange(new byte[8]);
            return Crc16SkipListTagContent.Parse(TagType.Dynamic, padded, new G1TagParser());
        }

        private static T Single<T>(ITagContent content, MessageType type) where T : VarintEncodingBase.Message
        {
            Assert.AreEqual(1, content.Count);
            Assert.AreEqual(type, content[0].MessageType);
            return ((VarintMessage<T>)content[0]).Data;
        }

        [TestMethod]
        public void PersonnelResourceConfigurationAndAssetTags()
        {
            // identifier (1) "A1", lastName (2) "Doe"
            var personnel = Single<ELRONEX.PersonnelTag.Personnel>(Parse(0x07, 0x0B, 0xC6, 0xAF, 0x0A, 0x02, 0x41, 0x31, 0x12, 0x03, 0x44, 0x6F, 0x65), MessageType.PERSONNEL_MSG);
            Assert.AreEqual("A1", personnel.identifier);
            Assert.AreEqual("Doe", personnel.lastName);

            // identifier (1) "E12"
            var assignment = Single<ELRONEX.PersonnelTag.ResourceAssignment>(Parse(0x0A, 0x07, 0x40, 0x39, 0x0A, 0x03, 0x45, 0x31, 0x32), MessageType.RESOURCE_ASSIGNMENT_MSG);
            Assert.AreEqual("E12", assignment.identifier);

            // periodicLogInterval (40, varint tag 0xC0 0x02) = 30
            var configuration = Single<ELRONEX.Scba.G1.SystemConfiguration>(Parse(0x08, 0x05, 0xB0, 0x95, 0xC0, 0x02, 0x1E), MessageType.CONFIGURATION_MSG);
            Assert.AreEqual(30u, configuration.periodicLogInterval);

            // productionSite (1) = 5, serialNumber (5) "S42"
            var asset = Single<AssetTagInfo>(Parse(0x0B, 0x09, 0x89, 0x0B, 0x08, 0x05, 0x2A, 0x03, 0x53, 0x34, 0x32), MessageType.ASSET_MSG);
            Assert.AreEqual(5, asset.productionSite);
            Assert.AreEqual("S42", asset.serialNumber);
        }

        [TestMethod]
        public void PairingTags()
        {
            // bluetoothAddress (1) 00:11:22:33:44:55, deviceName (2) "G1x"
            var pairing = Single<ELRONEX.BluetoothPairingTag.PairingTag>(Parse(0x0D, 0x0F, 0x06, 0x0D, 0x0A, 0x06, 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x12, 0x03, 0x47, 0x31, 0x78), MessageType.BT_PAIRING_MSG);
            CollectionAssert.AreEqual(new byte[] { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55 }, pairing.bluetoothAddress);
            Assert.AreEqual("G1x", pairing.deviceName);

            // The older pairing tag: a MAC address and a PIN as plain structs.
            var content = Parse(0x03, 0x08, 0x79, 0x2F, 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x04, 0x06, 0x18, 0xEA, 0x31, 0x32, 0x33, 0x34);
            Assert.AreEqual("00:11:22:33:44:55", ((StructMessage<global::Messages.StructMessages.MacAddressMessage>)content[0]).Data.ToString());
            Assert.AreEqual(1234u, ((StructMessage<global::Messages.StructMessages.PinCodeMessage>)content[1]).Data.PinCode);
        }

        [TestMethod]
        public void ContentWithWrongCrcOrUnknownMessage_IsRefused()
        {
            Assert.ThrowsException<TagContentsException>(() => Parse(0x08, 0x05, 0xB0, 0x96, 0xC0, 0x02, 0x1E));
            // BINARY_MSG (1) has no parser on a G1 tag.
            Assert.ThrowsException<TagContentsException>(() => Parse(0x01, 0x03, 0x00, 0x00, 0xAA));
        }
    }
}

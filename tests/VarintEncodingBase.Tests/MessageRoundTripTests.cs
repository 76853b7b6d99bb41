/*
 * Checks that generated message classes parse protobuf-style wire bytes into fields and write them
 * back byte for byte. Each test joins small byte arrays with Concat, then parses or serialises a
 * message and compares both field values and output bytes. The tests share no state.
 */
using System.Linq;
using Elronex.Device.G1.Bt.Messages;
using Elronex.Device.M1.Bt.Messages;
using ELRONEX.Messaging;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace VarintEncodingBase.Tests
{
    /// <summary>
    /// One generated message per family (ELRONEX, G1 and M1 Bluetooth) against hand-made wire bytes.
    /// </summary>
    [TestClass]
    public class MessageRoundTripTests
    {
        [TestMethod]
        public void ElronexComponentInfoKeepsNestedMessageAndUnknownField()
        {
            // Tag 0x08 is field 1 as a varint. A negative int takes all ten bytes because it is
            // sign-extended to 64 bits.
            byte[] index = { 0x08, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x01 }; // -1
            byte[] modelName = { 0x22, 0x02, 0x47, 0x31 };                                   // "G1"
            byte[] unknown = { 0x7D, 0x01, 0x02, 0x03, 0x04 };                               // field 15, fixed32
            byte[] serial = { 0x30, 0xFF, 0xFF, 0xFF, 0xFF, 0x0F };                          // 0xFFFFFFFF
            byte[] version = { 0x42, 0x04, 0x08, 0x02, 0x10, 0x0A };                         // {major 2, minor 10}

            // The unknown field sits between known ones, so the parser must keep it and still read
            // the serial and version that follow.
            var info = ComponentInfo.ParseComponentInfo(Concat(index, modelName, unknown, serial, version));

            Assert.AreEqual(-1, info.index);
            Assert.AreEqual("G1", info.modelName);
            Assert.AreEqual(0xFFFFFFFF, info.serialNumber);
            Assert.AreEqual(2u, info.softwareVersion.major);
            Assert.AreEqual(10u, info.softwareVersion.minor);
            Assert.IsFalse(info.HasHardwareVersion);
            // Known fields first, then the unknown one written back unchanged.
            CollectionAssert.AreEqual(Concat(index, modelName, serial, version, unknown), info.GetBytes());
        }

        [TestMethod]
        public void G1LogRequestWritesNestedDeviceAndDelimitedFrame()
        {
            var request = new G1BluetoothLogRequest
            {
                requestId = new byte[] { 0xAB },
                device = new G1BluetoothDevice { name = "G", address = "01", addressAsLong = 1 }
            };
            // 0x12 0x09 opens the nested device: 0x0A with "G", 0x12 with "01", then 0x18 0x01 for
            // addressAsLong, so 3 + 4 + 2 = 9 bytes.
            byte[] body = { 0x0A, 0x01, 0xAB, 0x12, 0x09, 0x0A, 0x01, 0x47, 0x12, 0x02, 0x30, 0x31, 0x18, 0x01 };

            // The body is 14 bytes, so the frame's length prefix is 15 (0x0F), which also counts
            // the address byte 0x05.
            CollectionAssert.AreEqual(body, request.GetBytes());
            // Frame: varint length of (address + body), varint address, body.
            CollectionAssert.AreEqual(Concat(new byte[] { 0x0F, 0x05 }, body), request.GetBytesDelimited(5));

            var parsed = G1BluetoothLogRequest.ParseG1BluetoothLogRequest(body);
            CollectionAssert.AreEqual(new byte[] { 0xAB }, parsed.requestId);
            Assert.AreEqual("01", parsed.device.address);
            Assert.AreEqual(1ul, parsed.device.addressAsLong);
        }

        [TestMethod]
        public void M1FirmwareUpdateDeviceReadsPackedAndWritesUnpackedNumbers()
        {
            byte[] device = { 0x0A, 0x07, 0x0A, 0x01, 0x4D, 0x12, 0x00, 0x18, 0x00 };       // {name "M"}
            // 200 needs two varint bytes, 0xC8 0x01, so the packed payload is 3 bytes long.
            byte[] packed = { 0x12, 0x03, 0x03, 0xC8, 0x01 };                                // field 2 packed [3, 200]
            // Tag 0x10 is field 2 as a plain varint, repeated once per element.
            byte[] unpacked = { 0x10, 0x03, 0x10, 0xC8, 0x01 };

            var parsed = M1BluetoothFirmwareUpdateDevice.ParseM1BluetoothFirmwareUpdateDevice(Concat(device, packed));

            Assert.AreEqual("M", parsed.device.name);
            CollectionAssert.AreEqual(new[] { 3, 200 }, parsed.fileNumbers.ToArray());
            // The expected output keeps the empty address and zero addressAsLong inside device, so
            // the writer emits default values rather than skipping them.
            CollectionAssert.AreEqual(Concat(device, unpacked), parsed.GetBytes());

            // A value with the top bit set checks that addressAsLong survives as an unsigned
            // 64-bit varint.
            var big = new M1BluetoothDevice { name = "", address = "", addressAsLong = 0x8000000000000001 };
            var back = M1BluetoothDevice.ParseM1BluetoothDevice(big.GetBytes());
            Assert.AreEqual(0x8000000000000001, back.addressAsLong);
        }

        /// <summary>
        /// Joins the arrays in argument order into one new array.
        /// </summary>
        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }
    }
}

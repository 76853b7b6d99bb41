/*
 * Checks the tag writer frame formats through Serializer and Deserializer with a default surrogate
 * dictionary. The cases are an alphaTag name request padded with spaces and its echo, an
 * alphaScout settings request and its BCD reply, and the year of that reply under a Thai culture.
 * A read-log download also runs over TagWriterDeviceCommunication against FakeWriter. Read and
 * Write unwrap and wrap the TagWriterMessage around each object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elronex.Device.Contracts;
using Elronex.Device.TagWriter.Messages;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.Device.TagWriter.Tests
{
    [TestClass]
    public class TagWriterTests
    {
        // alphaScout settings reply: 10 02 | dir 14 | len | instrument 03, command 11, BCD 12:30 15.06.24, serial 01 02 03, fw 01 05, unit 02, checksum | 00 00 | 10 03
        private static readonly byte[] SettingsReply = { 0x10, 0x02, 0x14, 0x0E, 0x03, 0x11, 0x12, 0x30, 0x15, 0x06, 0x24, 0x01, 0x02, 0x03, 0x01, 0x05, 0x02, 0x00, 0x00, 0x00, 0x10, 0x03 };

        private static object Read(byte[] frame)
        {
            return ((TagWriterMessage)new Deserializer(new SurrogateDictionary()).FromArray(frame)).Object;
        }

        private static byte[] Write(object message)
        {
            return new Serializer(new SurrogateDictionary()).ToArray(new TagWriterMessage { Object = message });
        }

        [TestMethod]
        public void AlphaTagNameIsWrittenPaddedAndItsEchoAndErrorsAreRead()
        {
            // The length byte 0x1F is 31: three prefix bytes plus the name padded with spaces to
            // 28 characters, here three letters and 25 spaces.
            var request = new List<byte> { 0x10, 0x02, 0x01, 0x1F, 0x57, 0x4E, 0x3A, (byte)'M', (byte)'A', (byte)'X' };
            request.AddRange(Enumerable.Repeat((byte)0x20, 25));
            request.AddRange(new byte[] { 0x00, 0x00, 0x10, 0x03 });
            CollectionAssert.AreEqual(request, Write(new AlphaTagFirefighterName { name = "MAX" }));

            // The echo carries the name followed by two spaces, which reading must drop.
            var echo = new List<byte> { 0x10, 0x02, 0x11, 0x1F, 0x01, 0x00, 0x57, 0x4E, 0x3A, (byte)'M', (byte)'A', (byte)'X', 0x20, 0x20, 0x00, 0x00, 0x10, 0x03 };
            Assert.AreEqual("MAX", ((AlphaTagFirefighterName)Read(echo.ToArray())).name);

            // Byte 5 is the status byte after 01; 0xE1 there turns the reply into a
            // TagWriterDeviceResponse with TAGWRITER_INVALID_TAG instead of the echoed name.
            echo[5] = 0xE1;
            Assert.AreEqual(TagWriterDeviceResponse.ErrorCode.TAGWRITER_INVALID_TAG, ((TagWriterDeviceResponse)Read(echo.ToArray())).error_code);
        }

        [TestMethod]
        public void AlphaScoutRequestCarriesChecksumAndReplyIsRead()
        {
            CollectionAssert.AreEqual(new byte[] { 0x10, 0x02, 0x04, 0x06, 0x00, 0x01, 0x00, 0x00, 0x00, 0x04, 0x00, 0x00, 0x10, 0x03 },
                Write(new AlphaScoutSettingsRequest()));

            // The time bytes are BCD, so 0x12 and 0x30 read as 12 and 30, not 18 and 48. Serial
            // bytes 01 02 03 combine high byte first into 0x010203, and unit byte 02 maps to HIGH.
            var settings = (AlphaScoutSettingsResponse)Read(SettingsReply);
            Assert.AreEqual(3, settings.instrument_id);
            Assert.AreEqual(12, settings.real_time_clock_hour);
            Assert.AreEqual(30, settings.real_time_clock_minute);
            Assert.AreEqual(2024, settings.real_time_clock_year);
            Assert.AreEqual(0x010203, settings.serial_id);
            Assert.AreEqual(AlphaScoutSettingsResponse.UnitType.HIGH, settings.unit_type);
        }

        [TestMethod]
        public void AlphaScoutReplyYearIsReadAsAGregorianYearUnderAThaiCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // th-TH defaults to the Thai Buddhist calendar, so year handling that follows the
            // current culture would give a different number; the year must match the one asserted
            // in the test above.
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            try
            {
                Assert.AreEqual(2024, ((AlphaScoutSettingsResponse)Read(SettingsReply)).real_time_clock_year);
            }
            finally
            {
                // Restored in finally so that later code on this thread runs under the original
                // culture.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [TestMethod]
        public void ReadLogDownloadsThePagesAndChecksTheirCrc()
        {
            // FD 37 is the correct CRC of the pages reply, so the log data comes back together
            // with the serial id from the settings reply.
            var log = (AlphaScoutReadLogResponse)ReadLog(0xFD, 0x37);
            CollectionAssert.AreEqual(new byte[] { 0xAA, 0xBB, 0xCC }, log.data);
            Assert.AreEqual(0x010203, log.serial_id);

            // Changing only the low CRC byte to 38 turns the answer into a CRC failure.
            var failed = (TagWriterDeviceResponse)ReadLog(0xFD, 0x38);
            Assert.AreEqual(TagWriterDeviceResponse.ErrorCode.AlphaScoutCrcFail, failed.error_code);
        }

        /// <summary>
        /// Sends a read-log request over TagWriterDeviceCommunication to a FakeWriter, and returns
        /// the first reply that is neither missing nor a read-log response flagged as alive.
        /// </summary>
        private static object ReadLog(byte crcHigh, byte crcLow)
        {
            // data pages reply: instrument 03, command 12, data AA BB CC, CRC-16 (0xA001, 0xFFFF) over 03 12 AA BB CC = FD 37
            var pages = new byte[] { 0x10, 0x02, 0x14, 0x07, 0x03, 0x12, 0xAA, 0xBB, 0xCC, crcHigh, crcLow, 0x00, 0x00, 0x10, 0x03 };
            // The writer answers command 01 with SettingsReply and command 02 with the pages
            // frame, whose length byte 0x07 counts the five CRC-covered bytes plus the two CRC
            // bytes.
            var writer = new FakeWriter(new Dictionary<byte, byte[]> { { 0x01, SettingsReply }, { 0x02, pages } });
            var surrogates = new SurrogateDictionary();
            var communication = new TagWriterDeviceCommunication(writer, new Serializer(surrogates), new Deserializer(surrogates), new TagWriterBuffer());

            communication.Send(new TagWriterMessage { Object = new AlphaScoutReadLogRequest() });

            // Tries at most 20 receives, each bounded by 100, skipping empty receives and read-log
            // responses with is_alive set.
            for (var round = 0; round < 20; round++)
            {
                var reply = (communication.Receive(100) as TagWriterMessage)?.Object;
                if (reply != null && !(reply is AlphaScoutReadLogResponse alive && alive.is_alive))
                {
                    // The writer must have been asked for the settings first and the pages second,
                    // one frame each.
                    CollectionAssert.AreEqual(new byte[] { 0x01, 0x02 }, writer.Sent.Select(frame => frame[5]).ToArray());
                    return reply;
                }
            }

            Assert.Fail("no answer to the read log request");
            // Assert.Fail throws, so this return only satisfies the return type.
            return null;
        }
    }
}

using System.Linq;
using System.Threading;
using Elronex.Device.G1.TagWriter;
using Elronex.Device.G1.TagWriter.Messages;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Tag.Domain.TagMessages;

namespace Lib.TagManager.Tests
{
    /// <summary>
    /// The G1 tag writer box the service add-in uses, over a TWN reader stand-in holding one
    /// ICODE SLI tag (28 blocks of 4 bytes) in memory.
    /// </summary>
    [TestClass]
    public class G1TagWriterBoxTests
    {
        [TestMethod]
        public void PersonnelTag_IsWrittenAndReadBack()
        {
            var tag = new IcodeSliReader();
            using (var box = new TagReaderWriterBox(tag.Factory()))
            {
                Assert.AreEqual(G1TagWriterStateChanged.DeviceState.NoTagFound, box.GetDeviceState());
                box.PerformBoxAndTagDiscovery();
                Assert.AreEqual(G1TagType.G1Tag, box.TagAvailable.TagType);
                // The screen reads and writes only while the writer reports a G1 tag on it.
                Assert.AreEqual(G1TagWriterStateChanged.DeviceState.TransponderFoundG1, box.GetDeviceState());

                var write = box.WriteTag(new ELRONEX.PersonnelTag.Personnel { identifier = "A1", lastName = "Doe" });
                Assert.IsTrue(Run(write).Succeeded);
                // Type, length of CRC and payload, CRC-CCITT (seed 0xFF), payload (the required
                // fields 4 to 7 go out empty), then zeros.
                CollectionAssert.AreEqual(new byte[] { 0x07, 0x13, 0xCE, 0x05, 0x0A, 0x02, 0x41, 0x31, 0x12, 0x03, 0x44, 0x6F, 0x65, 0x22, 0x00, 0x2A, 0x00, 0x32, 0x00, 0x38, 0x00, 0x00 }, tag.Memory.Take(22).ToArray());

                var read = box.ReadTag();
                Assert.IsTrue(Run(read).Succeeded);
                var personnel = ((VarintMessage<ELRONEX.PersonnelTag.Personnel>)read.TagContent.Single()).Data;
                Assert.AreEqual("A1", personnel.identifier);
                Assert.AreEqual("Doe", personnel.lastName);
            }
        }

        private static CompletedEventArgs Run(IBackgroundTask task)
        {
            CompletedEventArgs result = null;
            using (var done = new ManualResetEvent(false))
            {
                task.Completed += (sender, args) => { result = args; done.Set(); };
                task.Execute();
                Assert.IsTrue(done.WaitOne(5000), "the tag task did not complete");
            }
            return result;
        }
    }
}

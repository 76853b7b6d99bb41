/*
 * Builds a Moq reader whose tag memory is a plain byte list and wires it into a
 * G1TagManagerFactory through mocked port discovery and device factories. A read returns a copy of
 * Memory, and a write replaces Memory with the written bytes padded with zeros to the tag's full
 * size. Memory is public so that tests can inspect exactly what was written.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Tag.Domain.Factories;
using Tag.MultiIsoInterface;
using Tag.MultiIsoInterface.Elatec;
using Tag.MultiIsoInterface.Tag;

namespace Lib.TagManager.Tests
{
    /// <summary>
    /// A TWN reader stand-in on COM9 holding one ICODE SLI tag (28 blocks of 4 bytes) in memory, and the G1 tag manager
    /// factory the writer box finds it through.
    /// </summary>
    internal class IcodeSliReader
    {
        private static readonly byte[] Uid = { 0xE0, 0x04, 0x01, 0x00, 0x12, 0x34, 0x56, 0x78 };

        /// <summary>
        /// 28 blocks of 4 bytes gives 112 bytes, all zero until the first write.
        /// </summary>
        public List<byte> Memory = new List<byte>(new byte[28 * 4]);

        public G1TagManagerFactory Factory()
        {
            var reader = new Mock<IRfidInterfaceBox>();
            reader.Setup(r => r.IsConnected).Returns(true);
            reader.Setup(r => r.SelectTransponder()).Returns(() => new Transponder(Uid));
            reader.Setup(r => r.ReadDsfId(It.IsAny<byte[]>())).Returns(0);
            // The lambda runs on each call, so it sees the latest Memory, and it returns a new
            // list so callers cannot change Memory through it.
            reader.Setup(r => r.Read(It.IsAny<ITransponderInfo>())).Returns(() => new List<byte>(Memory));
            reader.Setup(r => r.Write(It.IsAny<ITransponderInfo>(), It.IsAny<List<byte>>(), It.IsAny<bool>()))
                .Returns((ITransponderInfo info, List<byte> data, bool option) =>
                {
                    // With 28 by 4 blocks, a 22-byte write becomes those 22 bytes plus 90 zeros,
                    // which is 112 again. The written data must not exceed BlockCount times
                    // BlockSize.
                    Memory = data.Concat(new byte[info.BlockCount * info.BlockSize - data.Count]).ToList();
                    return true;
                });
            var discovery = new Mock<ITwnModuleDiscovery>();
            // Discovery reports a single TWN3 module on COM9.
            discovery.Setup(d => d.FindPorts()).Returns(new IModuleDiscovery[] { new ModuleDiscovery(ElatecTwnTagWriterDeviceType.TWN3, "COM9") });
            var devices = new Mock<IElatecTwnTagWriterDeviceFactory>();
            // Every device request gets the same mocked reader.
            devices.Setup(d => d.GetTwnTagWriterDevice(It.IsAny<IModuleDiscovery>())).Returns(reader.Object);
            return new G1TagManagerFactory(new G1TagParser(), discovery.Object, devices.Object);
        }
    }
}

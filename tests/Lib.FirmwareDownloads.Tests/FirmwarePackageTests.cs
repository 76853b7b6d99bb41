/*
 * Checks that FirmwareCreator.PackageFirmware writes a .g1fw package into an output folder, and
 * that a manager from FirmwareManagerFactory can add that package to a local store and report its
 * version, description, parts and localized description. Each test creates its own random folder
 * under the temp path and deletes it in a finally block. Only AddPackage and the local firmware
 * list are exercised.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Lib.FirmwareDownloads.Tests
{
    [TestClass]
    public class FirmwarePackageTests
    {
        [TestMethod]
        public void PackagedFirmware_IsAddedToTheLocalStoreWithItsParts()
        {
            // A random folder name keeps repeated or parallel runs from sharing files.
            var work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(work);
            try
            {
                var pm = Path.Combine(work, "pm.srec");
                var cm = Path.Combine(work, "cm.srec");
                // The two one-line images only need to round-trip: the stored control-module file
                // is later compared with this text.
                File.WriteAllText(pm, "S107100001020304DE\n");
                File.WriteAllText(cm, "S107200001020304CE\n");
                var output = Path.Combine(work, "out");
                Directory.CreateDirectory(output);

                // Only the power-module and control-module paths are filled in. The culture
                // dictionary supplies the German description that the test reads back after
                // SwitchCulture.
                Assert.IsTrue(FirmwareCreator.PackageFirmware(FirmwareType.Unknown, new Version(1, 2, 3, 4), pm, cm, "", "", "", "",
                    "test firmware", output, new System.Collections.Generic.Dictionary<System.Globalization.CultureInfo, string>
                    {
                        { new System.Globalization.CultureInfo("de-DE"), "Testfirmware" }
                    }));

                var manager = FirmwareManagerFactory.GetManager("G1Firmwares", "http://127.0.0.1:9/none", Path.Combine(work, "store"));
                var package = manager.AddPackage(Path.Combine(output, "G1Firmwares.1.2.3.4.g1fw"));

                Assert.AreEqual(new Version(1, 2, 3, 4), package.Version);
                Assert.AreEqual("test firmware", package.Description);
                // ToDictionary throws on a duplicate key, so this line also proves that each part
                // occurs only once.
                var parts = package.Parts.ToDictionary(p => p.Part, p => p.FullPath);
                CollectionAssert.AreEquivalent(new[] { UpdatablePart.PowerModule, UpdatablePart.ControlModule }, parts.Keys.ToArray());
                Assert.AreEqual(File.ReadAllText(cm), File.ReadAllText(parts[UpdatablePart.ControlModule]));
                // One package has been added, so the local list holds exactly one firmware.
                Assert.AreEqual(1, manager.GetLocalFirmwareList().Count());
                package.SwitchCulture(new System.Globalization.CultureInfo("de-DE"));
                Assert.AreEqual("Testfirmware", package.Description);
            }
            finally
            {
                // The recursive delete also removes the output and store folders created inside
                // the work folder.
                Directory.Delete(work, true);
            }
        }

        [TestMethod]
        public void FirmwareWithAThreePartVersion_IsPackaged()
        {
            var work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(work);
            try
            {
                var pm = Path.Combine(work, "pm.srec");
                File.WriteAllText(pm, "S107100001020304DE\n");

                // Here the culture dictionary is left out and the package is written straight into
                // the work folder.
                Assert.IsTrue(FirmwareCreator.PackageFirmware(FirmwareType.Unknown, new Version(2, 0, 1), pm, "", "", "", "", "",
                    "test firmware", work));

                var manager = FirmwareManagerFactory.GetManager("G1Firmwares", "http://127.0.0.1:9/none", Path.Combine(work, "store"));
                // A .NET Version(2, 0, 1) differs from Version(2, 0, 1, 0), because its Revision
                // is -1, so the three-part form must survive packaging and reading back.
                Assert.AreEqual(new Version(2, 0, 1), manager.AddPackage(Path.Combine(work, "G1Firmwares.2.0.1.g1fw")).Version);
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }
    }
}

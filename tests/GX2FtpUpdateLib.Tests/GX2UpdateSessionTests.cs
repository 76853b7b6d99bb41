using System;
using System.IO;
using System.Linq;
using System.Net;
using GX2FtpUpdateLib.GX2;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace GX2FtpUpdateLib.Tests {
  [TestClass]
  public class GX2UpdateSessionTests {
    [TestMethod]
    public void SavedStandListLoadsBackSkippingInvalidAndRepeatedAddresses() {
      foreach(string old in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "DefaultIpAddressList_*.cfg"))
        File.Delete(old);
      var saved = new GX2UpdateSession();
      saved.Add(new GX2UpdateEntry(IPAddress.Parse("10.0.0.7")));
      saved.Add(new GX2UpdateEntry(IPAddress.Parse("10.0.0.8")));
      saved.Add(new GX2UpdateEntry(IPAddress.Parse("10.0.0.7")));
      saved.WriteIpAddressesToFile();
      string file = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "DefaultIpAddressList_*.cfg").Single();
      File.AppendAllText(file, ", 10.0.0.256, 10.1, 10.0.0.8 ,10.0.0.9");

      var loaded = new GX2UpdateSession();
      loaded.LoadIpAddressesFromFile(file);

      CollectionAssert.AreEqual(new[] { "10.0.0.7", "10.0.0.8", "10.0.0.9" },
                                loaded.GX2ListToBeUpdated.Select(entry => entry.IpAddress.ToString()).ToArray());
    }
  }
}

using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;
using FluentFTP;
using GX2FtpUpdateLib;
using GX2FtpUpdateLib.Ftp;
using GX2FtpUpdateLib.GX2;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace GX2FtpUpdateLib.Tests {
  /// <summary>
  /// Updates against the vsftpd server that .ci/setup.d/ftp.sh starts on 127.0.0.1; its user's home stands for a
  /// GX2 test stand's file system.
  /// </summary>
  [TestClass]
  public class FtpSessionTests {
    private const string ServerDirectory = "/tmp/gx2-ftp";
    private const string User = "gx2ftp";
    private static int port;
    private static readonly string StandRoot = Path.Combine(ServerDirectory, "root");
    private static readonly string LocalFirmware = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GX2");

    [ClassInitialize]
    public static void FindServer(TestContext context) {
      string portFile = Path.Combine(ServerDirectory, "port");
      Assert.IsTrue(File.Exists(portFile), "no FTP server: run .ci/setup.d/ftp.sh first");
      port = int.Parse(File.ReadAllText(portFile).Trim());
      Environment.SetEnvironmentVariable("NETFTP_PORT", port.ToString());
    }

    [TestInitialize]
    public void MakeFirmware() {
      // The firmware as the embedded package unpacks it: the application and its default configuration.
      if(Directory.Exists(LocalFirmware))
        Directory.Delete(LocalFirmware, true);
      Directory.CreateDirectory(Path.Combine(LocalFirmware, "ConfigFiles"));
      File.WriteAllText(Path.Combine(LocalFirmware, "GX2.exe"), "GX2 application 1.11.0185");
      File.WriteAllText(Path.Combine(LocalFirmware, "ConfigFiles", "IMSGalaxy.config"),
                        "<Galaxy><StandName>default</StandName><Logging><ActiveLog>false</ActiveLog></Logging></Galaxy>");
      if(Directory.Exists(Path.Combine(StandRoot, "Nandflash")))
        Directory.Delete(Path.Combine(StandRoot, "Nandflash"), true);
    }

    private static ConcurrentDictionary<int, string> RunUpdate(GX2UpdateSession stands, bool calStandLogging) {
      var lastStatus = new ConcurrentDictionary<int, string>();
      var done = new ManualResetEventSlim();
      var session = new FtpSession(new FtpConnectionProperties(User, User, 30000), stands.GenerateUpdateQueue()) {
        CalStandLogging = calStandLogging
      };
      session.FtpStatusUpdateEvent += (sender, e) => lastStatus[e.Index] = e.FtpStatusUpdateEvent;
      session.FtpOperationComplete += (sender, e) => done.Set();
      session.Start();
      Assert.IsTrue(done.Wait(TimeSpan.FromMinutes(3)), "update did not finish");
      return lastStatus;
    }

    [TestMethod]
    public void UpdateBacksUpOldFirmwareAndCarriesOverTheStandsConfigurationWithLogging() {
      using(var stand = new FtpClient("127.0.0.1", User, User, port)) {
        stand.Connect();
        stand.UploadBytes(System.Text.Encoding.ASCII.GetBytes("GX2 application 1.10.0100"), "Nandflash/GX2/GX2.exe",
                          FtpRemoteExists.Overwrite, true);
        stand.UploadBytes(System.Text.Encoding.ASCII.GetBytes(
                            "<Galaxy><StandName>Line 7</StandName><Logging><ActiveLog>false</ActiveLog></Logging></Galaxy>"),
                          "Nandflash/GX2/ConfigFiles/IMSGalaxy.config", FtpRemoteExists.Overwrite, true);
      }
      var stands = new GX2UpdateSession();
      var entry = new GX2UpdateEntry(IPAddress.Parse("127.0.0.1"));
      stands.Add(entry);

      var lastStatus = RunUpdate(stands, true);

      Assert.AreEqual("Device at 127.0.0.1 update complete!", lastStatus[0]);
      Assert.AreEqual((ushort) FtpErrorCodes.Success, entry.ErrorCode);
      string gx2 = Path.Combine(StandRoot, "Nandflash", "GX2");
      Assert.AreEqual("GX2 application 1.11.0185", File.ReadAllText(Path.Combine(gx2, "GX2.exe")));
      Assert.AreEqual("GX2 application 1.10.0100", File.ReadAllText(Path.Combine(StandRoot, "Nandflash", "GX2.old", "GX2.exe")));
      var config = new XmlDocument();
      config.Load(Path.Combine(gx2, "ConfigFiles", "IMSGalaxy.config"));
      Assert.AreEqual("Line 7", config.SelectSingleNode("//StandName").InnerText);
      Assert.IsNull(config.SelectSingleNode("//ActiveLog"));
      Assert.AreEqual("true", config.SelectSingleNode("//Logging/NetworkLog").InnerText);
      Assert.AreEqual("true", config.SelectSingleNode("//Logging/GeneralLog").InnerText);
    }

    [TestMethod]
    public void StandThatDoesNotAnswerFailsAsUnreachable() {
      var stands = new GX2UpdateSession();
      var entry = new GX2UpdateEntry(IPAddress.Parse("127.0.0.2"));
      stands.Add(entry);

      var lastStatus = RunUpdate(stands, false);

      Assert.AreEqual("Update FAILED at 127.0.0.2 - Address Unreachable!", lastStatus[0]);
      Assert.AreEqual((ushort) FtpErrorCodes.Failure, entry.ErrorCode);
    }
  }
}

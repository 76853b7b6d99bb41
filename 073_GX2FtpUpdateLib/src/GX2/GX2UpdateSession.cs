/*
 * Keeps the observable device list and saves or loads it as comma-separated IPv4 addresses. It
 * turns the list into an FtpSession task queue and rebuilds the GX2 folder that FtpSession uploads
 * from the embedded zip.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.RegularExpressions;
using Ionic.Zip;
using ELRONEX.Core.Containers;

namespace GX2FtpUpdateLib.GX2 {
  public class GX2UpdateSession {
    private ObservableCollection<GX2UpdateEntry> gx2ListToBeUpdated;
    public ObservableCollection<GX2UpdateEntry> GX2ListToBeUpdated { get { return gx2ListToBeUpdated; } }
    public int GX2Count { get { return GX2ListToBeUpdated.Count; } }

    public GX2UpdateSession() {
      gx2ListToBeUpdated = new ObservableCollection<GX2UpdateEntry>();
    }

    /// <summary>
    /// Contains uses address equality, so repeated addresses and null are ignored.
    /// </summary>
    public void Add(GX2UpdateEntry newGx2Stand) {
      if (newGx2Stand != null && !gx2ListToBeUpdated.Contains(newGx2Stand))
        gx2ListToBeUpdated.Add(newGx2Stand);
    }

    public void Remove(GX2UpdateEntry existingGx2Stand) {
      if (existingGx2Stand != null && gx2ListToBeUpdated.Contains(existingGx2Stand))
        gx2ListToBeUpdated.Remove(existingGx2Stand);
    }

    /// <summary>
    /// Returns the last entry matching ip, or null.
    /// </summary>
    public GX2UpdateEntry Find(IPAddress ip) {
      GX2UpdateEntry gx2 = null;
      foreach(GX2UpdateEntry entry in gx2ListToBeUpdated.Where(entry => entry.IpAddress.Equals(ip)))
        gx2 = entry;
      return gx2;
    }

    /// <summary>
    /// Two entries are written as "A, B" with no trailing separator, the format
    /// LoadIpAddressesFromFile reads.
    /// </summary>
    public void WriteIpAddressesToFile() {
      using(var entries = new StreamWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                                           "DefaultIpAddressList_" +
                                           DateTime.Now.ToString("yyyy-M-d_hhmmss") + ".cfg"))) {
        foreach(GX2UpdateEntry entry in gx2ListToBeUpdated) {
          if(gx2ListToBeUpdated.IndexOf(entry) != gx2ListToBeUpdated.Count - 1)
            entries.Write(entry.IpAddress + ", ");
          else entries.Write(entry.IpAddress.ToString());
        }
      }
    }

    /// <summary>
    /// Keeps only pieces that match a dotted-quad address after trimming. Any exception is
    /// swallowed, leaving the entries added so far.
    /// </summary>
    public void LoadIpAddressesFromFile(string fileName) {
      try {
        string fileContents = null;
        using(var entriesToLoad = new StreamReader(fileName))
          fileContents = entriesToLoad.ReadToEnd();
        foreach(string ipAddressEntry in fileContents.Split(',').Where(entry => isIpAddressValid(entry))) {
          Add(new GX2UpdateEntry(IPAddress.Parse(ipAddressEntry.Trim())));
        }
      } catch(Exception error) {
        error.InnerException?.ToString();
      }
    }

    /// <summary>
    /// The task index equals the list position. Entries are shared, so ErrorCode updates show in
    /// the list.
    /// </summary>
    public ThreadSafeQueue<GX2UpdateTask> GenerateUpdateQueue() {
      var updateQueue = new ThreadSafeQueue<GX2UpdateTask>();
      for(int index = 0; index < gx2ListToBeUpdated.Count(); index++) {
        updateQueue.Enqueue(new GX2UpdateTask(index, gx2ListToBeUpdated[index]));
      }
      return updateQueue;
    }

    /// <summary>
    /// Deletes the whole GX2 folder, including previously downloaded settings, then extracts every
    /// file entry into it.
    /// </summary>
    public void UnzipFiles() {
      if(Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GX2")))
        Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GX2"), true);
      using(var zipFiles =
        ZipFile.Read(
          Assembly.GetExecutingAssembly()
                  .GetManifestResourceStream("GX2FtpUpdateLib.Resources.GX2Binaries.zip"))) {
        foreach(var file in zipFiles.Where(file => !file.IsDirectory)) {
          file.Extract(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GX2"), ExtractExistingFileAction.OverwriteSilently);
        }
      }
    }


    private bool isIpAddressValid(string ipAddress) {
      string ipAddressValidationRegexPattern =
        @"^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)(\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)){3}$";
      return Regex.IsMatch(ipAddress.Trim(), ipAddressValidationRegexPattern);
    }
  }
}

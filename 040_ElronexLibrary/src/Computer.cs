/*
 * Gathers facts about the host machine and launches elevated copies of the running program.
 * MacAddress and LocalIPAddress query the network stack. UniqueIdOfComputer hashes either the Unix
 * machine-id file or WMI hardware properties read through the Identifier helpers into a Guid, and
 * caches its text in a static field. PublicElronexFolder builds paths under the shared Documents
 * folder, and RunAppWithArgs restarts the entry assembly with an enum-named command and waits for
 * it.
 */
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Elronex.Library.Extensions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using static System.Environment;

namespace Elronex.Library {
  public static class Computer {
    /// <summary>
    /// Prefers interfaces that are up, taking the fastest; an address string of at least 12 hex
    /// digits means a 6-byte hardware address. If none is up, any interface with such an address is
    /// taken, and when none qualifies at all First throws InvalidOperationException.
    /// </summary>
    public static PhysicalAddress MacAddress() {
      var nic = NetworkInterface.GetAllNetworkInterfaces()
                                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.GetPhysicalAddress().ToString().Length >= 12)
                                .OrderByDescending(n => n.Speed);
      if (!nic.Any()) {
        nic = NetworkInterface.GetAllNetworkInterfaces()
                              .Where(n => n.GetPhysicalAddress().ToString().Length >= 12)
                              .OrderByDescending(n => n.Speed);
      }
      return nic.First()
                .GetPhysicalAddress();
    }

    /// <summary>
    /// Returns the first IPv4 address of the local host name, or null when no network is available
    /// or the lookup throws.
    /// </summary>
    public static IPAddress LocalIPAddress() {
      try {
        if (!NetworkInterface.GetIsNetworkAvailable()) {
          return null;
        }
        IPAddress[] addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
        IPAddress address = addresses.FirstOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork);
        return address;
      } catch (Exception) {
        return null;
      }
    }

    /// <summary>
    /// Guid text; empty until the first UniqueIdOfComputer call computes it, after which every call
    /// parses the same value.
    /// </summary>
    private static string _uniqueIdOfComputer = string.Empty;

    /// <summary>
    /// On Unix the hashed text comes from /etc/machine-id, or /var/lib/dbus/machine-id when the
    /// first file is absent; elsewhere it joins the CPU, BIOS and baseboard WMI values.
    /// </summary>
    public static Guid UniqueIdOfComputer() {
      if (string.IsNullOrEmpty(_uniqueIdOfComputer) && OSVersion.Platform == PlatformID.Unix) {
        // No WMI under Mono: the system's stable machine id stands in for the hardware ids.
        _uniqueIdOfComputer = GetHash("MACHINE >> " + File.ReadAllText(File.Exists("/etc/machine-id") ? "/etc/machine-id" : "/var/lib/dbus/machine-id").Trim());
      }
      if (string.IsNullOrEmpty(_uniqueIdOfComputer)) {
        _uniqueIdOfComputer = GetHash("CPU >> " + GetCpuId() + "\n" + "BIOS >> " + GetBiosId() + "\n" + "BASE >> " + GetBaseId());
      }
      return Guid.Parse(_uniqueIdOfComputer);
    }

    /// <summary>
    /// MD5 yields 16 bytes, which GetGuidString turns into the 36-character text that Guid.Parse
    /// accepts.
    /// </summary>
    private static string GetHash(string s) {
      var sec = new MD5CryptoServiceProvider();
      var enc = new ASCIIEncoding();
      byte[] bt = enc.GetBytes(s);
      return GetGuidString(sec.ComputeHash(bt));
    }

    /// <summary>
    /// Writes each byte as two uppercase hex digits (0x3C gives "3C", since 65 is 'A') and adds a
    /// dash after bytes 3, 5, 7 and 9, so 16 bytes come out in the 8-4-4-4-12 grouping.
    /// </summary>
    private static string GetGuidString(byte[] bytes) {
      var lstGuit = new List<int> {3, 5, 7, 9};

      var sb = new StringBuilder();
      for (var i = 0; i < bytes.Length; i++) {
        byte b = bytes[i];
        int low = b & 0xf;
        int high = b >> 4 & 0xf;
        if (high > 9) {
          sb.Append((char) (high - 10 + 65));
        } else {
          sb.Append(high);
        }
        if (low > 9) {
          sb.Append((char) (low - 10 + 65));
        } else {
          sb.Append(low);
        }
        if (i + 1 != bytes.Length && lstGuit.Contains(i)) {
          sb.Append("-");
        }
      }
      return sb.ToString();
    }

    /// Return a hardware identifier
    private static string Identifier(string wmiClass, string wmiProperty, string wmiMustBeTrue) {
      // Only instances whose wmiMustBeTrue property reads "True" are considered; the first
      // non-blank value ends the search, and instances whose read throws are skipped. Returns an
      // empty string if no instance qualifies.
      string result = string.Empty;
      var mc = new ManagementClass(wmiClass);
      foreach (ManagementObject mo in mc.GetInstances()) {
        if (mo[wmiMustBeTrue].ToString() == "True") {
          //Only get the first one
          try {
            object mcpv = mo.GetPropertyValue(wmiProperty);
            result = mcpv == null ? string.Empty : mcpv.ToString();
            if (!string.IsNullOrWhiteSpace(result)) {
              break;
            }
          } catch (Exception) {
          }
        }
      }
      return result;
    }

    /// Return a hardware identifier
    private static string Identifier(string wmiClass, string wmiProperty) {
      // Same search as the filtered overload, but over every instance.
      string result = string.Empty;
      var mc = new ManagementClass(wmiClass);
      foreach (ManagementObject mo in mc.GetInstances()) {
        try {
          object mcpv = mo.GetPropertyValue(wmiProperty);
          result = mcpv == null ? string.Empty : mcpv.ToString();
          if (!string.IsNullOrWhiteSpace(result)) {
            break;
          }
        } catch (Exception) {
        }
      }
      return result;
    }

    private static string GetCpuId() {
      // Falls back through UniqueId, ProcessorId, Name and Manufacturer until one yields a
      // non-empty value.
      string retVal = Identifier("Win32_Processor", "UniqueId");
      if (retVal == "") {
        //If no UniqueID, use ProcessorID
        retVal = Identifier("Win32_Processor", "ProcessorId");
        if (retVal == "") {
          //If no ProcessorId, use Name
          retVal = Identifier("Win32_Processor", "Name");
          if (retVal == "") {
            //If no Name, use Manufacturer
            retVal = Identifier("Win32_Processor", "Manufacturer");
          }
        }
      }
      return retVal;
    }

    private static string GetBiosId() {
      // Values are concatenated without separators; a missing property contributes an empty
      // string.
      return (Identifier("Win32_BIOS", "Manufacturer") + Identifier("Win32_BIOS", "SMBIOSBIOSVersion") + Identifier("Win32_BIOS", "IdentificationCode")
              + Identifier("Win32_BIOS", "SerialNumber") + Identifier("Win32_BIOS", "ReleaseDate") + Identifier("Win32_BIOS", "Version"));
    }

    private static string GetDiskId() {
      return (Identifier("Win32_DiskDrive", "Model") + Identifier("Win32_DiskDrive", "Manufacturer") + Identifier("Win32_DiskDrive", "Signature")
              + Identifier("Win32_DiskDrive", "TotalHeads"));
    }

    private static string GetVideoId() {
      return (Identifier("Win32_VideoController", "DriverVersion") + Identifier("Win32_VideoController", "Name"));
    }

    private static string GetMacId() {
      return (Identifier("Win32_NetworkAdapterConfiguration", "MACAddress", "IPEnabled"));
    }

    private static string GetBaseId() {
      return Identifier("Win32_BaseBoard", "Model") + Identifier("Win32_BaseBoard", "Manufacturer") + Identifier("Win32_BaseBoard", "Product")
             + Identifier("Win32_BaseBoard", "SerialNumber");
    }

    public static string PublicElronexFolder(string productName) {
      return PublicElronexFolder(productName, null, false);
    }

    public static string PublicElronexFolder(string productName, bool createDirectory) {
      return PublicElronexFolder(productName, null, createDirectory);
    }

    /// <summary>
    /// Yields CommonDocuments\ELRONEX\productName, plus subFolder when given. A failed directory
    /// creation is ignored and the path is still returned, so callers cannot assume the folder
    /// exists.
    /// </summary>
    public static string PublicElronexFolder(string productName, string subFolder, bool createDirectory) {
      string path = string.IsNullOrEmpty(subFolder)
                        ? Path.Combine(GetFolderPath(SpecialFolder.CommonDocuments), "ELRONEX", productName)
                        : Path.Combine(GetFolderPath(SpecialFolder.CommonDocuments), "ELRONEX", productName, subFolder);
      if (createDirectory && !Directory.Exists(path)) {
        try {
          Directory.CreateDirectory(path);
        } catch (Exception) {
          // NOP
        }
      }
      return path;
    }

    /// <summary>
    /// Starts the entry assembly through the shell with the "runas" verb, which asks Windows for
    /// elevation. The enum member name goes first and the extra arguments follow, joined by single
    /// spaces without quoting. Blocks until the child exits.
    /// </summary>
    public static Process RunAppWithArgs(ProcessStartInfoArgs processStartInfoArg, params string[] extraArgs) {
      List<string> args = new List<string>();
      args.Add(processStartInfoArg.ToString());
      if (extraArgs != null) {
        args.AddRange(extraArgs);
      }
      ProcessStartInfo processInfo = new ProcessStartInfo {
        UseShellExecute = true,
        WorkingDirectory = CurrentDirectory,
        FileName = Assembly.GetEntryAssembly().Location,
        Arguments = string.Join(" ", args.ToArray()),
        Verb = "runas",
      };

      Process newProcess = Process.Start(processInfo);
      newProcess.WaitForExit();
      return newProcess;
    }

    /// <summary>
    /// Each member's name is the literal first command-line argument that RunAppWithArgs passes.
    /// </summary>
    public enum ProcessStartInfoArgs {
      InstallRestart,
      Register,
      TagWriterSelection
    };
  }
}

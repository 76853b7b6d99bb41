using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Elronex.Usb
{
    /// <summary>
    /// Maps a USB vendor/product id pair to the serial (COM) ports its driver created.
    /// Windows: the USB enumeration keys of the registry; Linux: /sys/class/tty.
    /// </summary>
    public static class Usb
    {
        /// <summary>
        /// First port of the device, or null when none is attached.
        /// </summary>
        public static string GetUsbComPort(uint vid, uint pid)
        {
            return GetAllComPorts(vid, pid).FirstOrDefault();
        }

        /// <summary>
        /// Every present port of the device (several adapters of one kind may be attached).
        /// </summary>
        public static IEnumerable<string> GetAllComPorts(uint vid, uint pid)
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT
                ? GetWindowsPorts(vid, pid)
                : GetSysfsPorts(vid, pid);
        }

        private static List<string> GetWindowsPorts(uint vid, uint pid)
        {
            var ports = new List<string>();
            var present = new HashSet<string>(System.IO.Ports.SerialPort.GetPortNames(), StringComparer.OrdinalIgnoreCase);
            var keyName = string.Format(@"SYSTEM\CurrentControlSet\Enum\USB\VID_{0:X4}&PID_{1:X4}", vid, pid);
            using (var device = Registry.LocalMachine.OpenSubKey(keyName))
            {
                if (device == null) return ports;
                foreach (var instance in device.GetSubKeyNames())
                {
                    using (var parameters = device.OpenSubKey(instance + @"\Device Parameters"))
                    {
                        var port = parameters == null ? null : parameters.GetValue("PortName") as string;
                        if (port != null && present.Contains(port)) ports.Add(port);
                    }
                }
            }
            return ports;
        }

        private static List<string> GetSysfsPorts(uint vid, uint pid)
        {
            var ports = new List<string>();
            const string ttyClass = "/sys/class/tty";
            if (!Directory.Exists(ttyClass)) return ports;
            foreach (var tty in Directory.GetDirectories(ttyClass).OrderBy(d => d))
            {
                var device = Path.Combine(tty, "device");
                if (!Directory.Exists(device)) continue;
                // The ids sit on the USB device, a few levels above the tty's interface.
                var dir = new DirectoryInfo(Path.Combine(device, ".."));
                for (var level = 0; level < 4 && dir != null; level++, dir = dir.Parent)
                {
                    var vendorFile = Path.Combine(dir.FullName, "idVendor");
                    if (!File.Exists(vendorFile)) continue;
                    var vendor = Convert.ToUInt32(File.ReadAllText(vendorFile).Trim(), 16);
                    var product = Convert.ToUInt32(File.ReadAllText(Path.Combine(dir.FullName, "idProduct")).Trim(), 16);
                    if (vendor == vid && product == pid) ports.Add("/dev/" + Path.GetFileName(tty));
                    break;
                }
            }
            return ports;
        }
    }
}

using System.Linq;
using Tag.MultiIsoInterface.Elatec;
using Tag.MultiIsoInterface.Exceptions;

namespace Tag.MultiIsoInterface
{
    /// <summary>
    /// Finds the ports of the TWN3 readers plugged in (from the USB serial driver's registry entries).
    /// </summary>
    public static class TWN3Find
    {
        public static IModuleDiscovery[] FindPort()
        {
            return new TwnModuleDiscovery(ElatecTwnTagWriterDeviceType.TWN3).FindPorts();
        }
    }

    /// <summary>
    /// Finds the port of the first TWN4 reader plugged in.
    /// </summary>
    public static class TWN4Find
    {
        public static string FindPort()
        {
            var found = new TwnModuleDiscovery(ElatecTwnTagWriterDeviceType.TWN4).FindPorts().FirstOrDefault();
            if (found == null)
            {
                throw new CommunicationException("The RFID reader was not found!");
            }
            return found.Port;
        }
    }
}

/*
 * Holds one discovery result: the reader type that was found and the serial port name it was
 * reached through. Both values are set once by the constructor and are read-only to callers.
 */
namespace Tag.MultiIsoInterface.Elatec
{
    public interface IModuleDiscovery
    {
        ElatecTwnTagWriterDeviceType TwnType { get; }

        string Port { get; }
    }

    public class ModuleDiscovery : IModuleDiscovery
    {
        public ElatecTwnTagWriterDeviceType TwnType { get; private set; }

        public string Port { get; private set; }

        public ModuleDiscovery(ElatecTwnTagWriterDeviceType twnType, string port)
        {
            TwnType = twnType;
            Port = port;
        }
    }
}

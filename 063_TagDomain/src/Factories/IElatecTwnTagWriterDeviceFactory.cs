/*
 * Contract for getting the TWN tag writer device from a discovered Elatec module.
 */
namespace Tag.Domain.Factories
{
    public interface IElatecTwnTagWriterDeviceFactory
    {
        MultiIsoInterface.IRfidInterfaceBox GetTwnTagWriterDevice(MultiIsoInterface.Elatec.IModuleDiscovery moduleDiscovery);
    }
}

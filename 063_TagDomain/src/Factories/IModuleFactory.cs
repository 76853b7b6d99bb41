/*
 * Generic contract for discovering Elatec modules and building a module interface of type T, with
 * or without CRC.
 */
namespace Tag.Domain.Factories
{
    public interface IModuleFactory<T>
    {
        T DiscoverAndCreateModelInterface(bool crc);

        MultiIsoInterface.Elatec.IModuleDiscovery[] DiscoverAvailableModuleInterfaces();

        T CreateModuleInterfaceFromDiscovery(MultiIsoInterface.Elatec.IModuleDiscovery discovery, bool crc);
    }
}

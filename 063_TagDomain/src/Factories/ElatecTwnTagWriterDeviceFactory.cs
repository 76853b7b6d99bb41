/*
 * Builds the reader object for a discovered port: a Twn3 type gets a TWN3, and every other type
 * falls through to TWN4, both opened at 9600 baud.
 */
using Tag.MultiIsoInterface;
using Tag.MultiIsoInterface.Elatec;

namespace Tag.Domain.Factories
{
	public class ElatecTwnTagWriterDeviceFactory : IElatecTwnTagWriterDeviceFactory
	{
		private const int COM_PORT_BAUD_RATE = 9600;

		public IRfidInterfaceBox GetTwnTagWriterDevice(IModuleDiscovery moduleDiscovery)
		{
			if (moduleDiscovery.TwnType == ElatecTwnTagWriterDeviceType.Twn3)
			{
				return new TWN3(moduleDiscovery.Port, COM_PORT_BAUD_RATE);
			} 
			return new TWN4(moduleDiscovery.Port, COM_PORT_BAUD_RATE);
		}
	}
}

/*
 * Turns a discovered reader port into a module of the caller-chosen type T. The port finder
 * supplies the candidates, and the device factory builds the reader for one of them. A transponder
 * factory and ModuleInterface then wrap that reader, and the subclass hook
 * CreateTagInterfaceForModule turns the result into T. The crc flag goes to both the transponder
 * factory and that hook.
 */
using System.Linq;
using Tag.Domain.TagMessages;
using Tag.MultiIsoInterface;
using Tag.MultiIsoInterface.Elatec;
using Tag.MultiIsoInterface.Exceptions;

namespace Tag.Domain.Factories
{
	public abstract class ElatecTwnModuleFactory<T> : IModuleFactory<T>
	{
		private readonly ITagMessageParser _tagMessageParser;
		private ITwnModuleDiscovery _twnModuleDiscovery;
		private IElatecTwnTagWriterDeviceFactory _tagWriterDeviceFactory;

		protected ElatecTwnModuleFactory(ITagMessageParser tagParser, ITwnModuleDiscovery twnModuleDiscovery, IElatecTwnTagWriterDeviceFactory tagWriterDeviceFactory)
		{
			_tagMessageParser = tagParser;
			_twnModuleDiscovery = twnModuleDiscovery;
			_tagWriterDeviceFactory = tagWriterDeviceFactory;
		}

		public T DiscoverAndCreateModelInterface(bool crc)
		{
			// Picks the candidate whose TwnType sorts highest. First never sees an empty array,
			// because DiscoverAvailableModuleInterfaces throws before it would return none.
			var discovery = DiscoverAvailableModuleInterfaces().OrderByDescending(x => x.TwnType).First();
			return CreateModuleInterfaceFromDiscovery(discovery, crc);
		}

		public IModuleDiscovery[] DiscoverAvailableModuleInterfaces()
		{
			IModuleDiscovery[] ports = _twnModuleDiscovery.FindPorts();
			if (ports.Count() == 0)
			{
				throw new CommunicationException("The RFID reader was not found!");
			}
			return ports;
		}

		public T CreateModuleInterfaceFromDiscovery(IModuleDiscovery discovery, bool crc)
		{
			var tagWriterDevice = _tagWriterDeviceFactory.GetTwnTagWriterDevice(discovery);
			var transponderFactory = new TagitAndS12TransponderFactory(_tagMessageParser, crc);
			return CreateTagInterfaceForModule(new ModuleInterface(tagWriterDevice, transponderFactory), crc);
		}

		/// <summary>
		/// Subclass hook that wraps the finished module into T, called once for each
		/// CreateModuleInterfaceFromDiscovery.
		/// </summary>
		protected abstract T CreateTagInterfaceForModule(IModuleInterface module, bool crc);
	}
}

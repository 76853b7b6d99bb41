/*
 * Wraps a TWN4 reader in a caller-defined tag interface T: each creation path opens a TWN4 device,
 * pairs it with a TagitAndS12TransponderFactory built from the injected parser and the crc flag,
 * and hands the resulting ModuleInterface to the subclass's CreateTagInterfaceForModule.
 */
using Tag.Domain.TagMessages;
using Tag.MultiIsoInterface;
using Tag.MultiIsoInterface.Elatec;

namespace Tag.Domain.Factories
{
	public abstract class ElatecTWN4ModuleFactory<T> : IModuleFactory<T>
	{
		private readonly ITagMessageParser mTagMessageParser;

		protected ElatecTWN4ModuleFactory(ITagMessageParser tagParser)
		{
			mTagMessageParser = tagParser;
		}

		public T DiscoverAndCreateModelInterface(bool crc)
		{
			var port = TWN4Find.FindPort();
			var device = new TWN4(port);
			var transponderInterface = new TagitAndS12TransponderFactory(mTagMessageParser, crc);
			return CreateTagInterfaceForModule(new ModuleInterface(device, transponderInterface), crc);
		}

		public IModuleDiscovery[] DiscoverAvailableModuleInterfaces()
		{
			// Returns an empty array, so for TWN4 the port is found only by TWN4Find.FindPort
			// inside DiscoverAndCreateModelInterface.
			return new IModuleDiscovery[0];
		}

		public T CreateModuleInterfaceFromDiscovery(IModuleDiscovery discovery, bool crc)
		{
			var device = new TWN4(discovery.Port);
			var transponderInterface = new TagitAndS12TransponderFactory(mTagMessageParser, crc);
			return CreateTagInterfaceForModule(new ModuleInterface(device, transponderInterface), crc);
		}

		protected abstract T CreateTagInterfaceForModule(IModuleInterface module, bool crc);
	}
}

/*
 * Wraps a TWN3 reader in a caller-defined tag interface T: both creation paths open a TWN3 device
 * with 9600, pair it with a TagitAndS12TransponderFactory built from the injected parser and the
 * crc flag, and pass the ModuleInterface to the subclass's CreateTagInterfaceForModule.
 */
using Tag.Domain.TagMessages;
using Tag.MultiIsoInterface;
using Tag.MultiIsoInterface.Elatec;

namespace Tag.Domain.Factories
{
	public abstract class ElatecTwn3ModuleFactory<T> : IModuleFactory<T>
	{
		private readonly ITagMessageParser mTagMessageParser;

		protected ElatecTwn3ModuleFactory(ITagMessageParser tagParser)
		{
			mTagMessageParser = tagParser;
		}

		public T DiscoverAndCreateModelInterface(bool crc)
		{
			// Uses the first entry that TWN3Find.FindPort returns, the same list
			// DiscoverAvailableModuleInterfaces exposes; to use another reader, pick it from that
			// list and call CreateModuleInterfaceFromDiscovery.
			var port = TWN3Find.FindPort()[0].Port;
			
			var device = new TWN3(port, 9600);

			var transponderInterface = new TagitAndS12TransponderFactory(mTagMessageParser, crc);

			return CreateTagInterfaceForModule(new ModuleInterface(device, transponderInterface), crc);
		}

		public IModuleDiscovery[] DiscoverAvailableModuleInterfaces()
		{
			return TWN3Find.FindPort();
		}

		public T CreateModuleInterfaceFromDiscovery(IModuleDiscovery discovery, bool crc)
		{
			var device = new TWN3(discovery.Port, 9600);
			var transponderInterface = new TagitAndS12TransponderFactory(mTagMessageParser, crc);
			return CreateTagInterfaceForModule(new ModuleInterface(device, transponderInterface), crc);
		}

		protected abstract T CreateTagInterfaceForModule(IModuleInterface module, bool crc);
	}
}

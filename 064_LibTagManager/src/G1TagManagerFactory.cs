/*
 * Plugs G1TagDomain into the generic reader-module factory: for a given module and CRC setting the
 * override returns a domain with a new FactoryTransponder. The public constructor fixes discovery
 * to the Twn3 device type, while the internal one lets code in this assembly supply its own
 * discovery and device factory.
 */
using Messages.StructMessages;
using ELRONEX;
using ELRONEX.BluetoothPairingTag;
using ELRONEX.PersonnelTag;
using ELRONEX.Scba.G1;
using Tag.Domain;
using Tag.Domain.Factories;
using Tag.Domain.TagMessages;
using Tag.Factory;
using Tag.MultiIsoInterface.Elatec;

namespace Lib.TagManager
{
    public class G1TagManagerFactory : ElatecTwnModuleFactory<IG1TagDomain>
    {
        internal G1TagManagerFactory(ITagMessageParser tagParser, ITwnModuleDiscovery twnModuleDiscovery, IElatecTwnTagWriterDeviceFactory tagWriterDeviceFactory)
            : base(tagParser, twnModuleDiscovery, tagWriterDeviceFactory)
        { }

        public G1TagManagerFactory(ITagMessageParser tagParser)
            : this(tagParser, new TwnModuleDiscovery(ElatecTwnTagWriterDeviceType.Twn3), new ElatecTwnTagWriterDeviceFactory())
        {}

        protected override IG1TagDomain CreateTagInterfaceForModule(IModuleInterface module, bool crc)
        {
            return new G1TagDomain(module, new FactoryTransponder(), crc);
        }
    }
}

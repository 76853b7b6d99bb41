/*
 * Supplies device locators, each wired with the handler set for one kind of device, and can switch
 * the tag writer add-in to match that kind. A caller picks a concrete factory, calls Get to obtain
 * a new locator built from the service bus factory and GetDeviceHandler, and may call
 * ActivateAddin. Factories deriving from the activating base name a DeviceTypes value and send it
 * through one shared switching service; the others leave ActivateAddin empty. Several factories
 * differ only in name: TagWriter and AlphaLink yield the same handler, as do FirmwareUpdate and
 * G1BtModule.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.Library.Licensing;
using IServiceBusFactory = Elronex.AlphaService.Contracts.IServiceBusFactory;

namespace Elronex.AlphaControl.Domain.AlphaService
{
    public abstract class BlockableDeviceLocatorFactory : IBlockableDeviceLocatorFactory
    {
        private readonly IServiceBusFactory _serviceBusFactory;

        /// <summary>
        /// Subclasses implement this with yield return, so the handler is created only when the
        /// sequence is enumerated, and a new one on each enumeration.
        /// </summary>
        public abstract IEnumerable<IBlockableDeviceHandler> GetDeviceHandler();

        protected BlockableDeviceLocatorFactory(IServiceBusFactory serviceBusFactory)
        {
            _serviceBusFactory = serviceBusFactory;
        }

        public IBlockableDeviceLocator Get()
        {
            // Inside this namespace the name resolves to the domain locator, which marshals
            // notifications to the UI thread; each call returns a separate locator with its own
            // handler sequence.
            return new BlockableDeviceLocator(_serviceBusFactory, GetDeviceHandler());
        }

        /// <summary>
        /// No-op by default; only the factories that switch the tag writer add-in override it.
        /// </summary>
        public virtual void ActivateAddin()
        {
            
        }
    }

    public abstract class ActivatingBlockableDeviceLocatorFactory : BlockableDeviceLocatorFactory
    {
        protected ActivatingBlockableDeviceLocatorFactory(IServiceBusFactory serviceBusFactory) : base(serviceBusFactory)
        {
        }

        public override void ActivateAddin()
        {
            NLogManager.GetLogger(GetType()).Warn($"ActivateAddin for {GetType().Name} use {TagWriterDeviceType}");
            // Exceptions from the switch are logged as fatal and not rethrown; the warning above
            // is written before every attempt.
            try
            {
                TagWriterSwitchingService.SwitchTagWriterAddin(TagWriterDeviceType);
            }
            catch (System.Exception e)
            {
                NLogManager.GetLogger(GetType()).Fatal("SwitchTagWriterAddin: Exception {0}", e.Message);
            }
        }

        /// <summary>
        /// Subclasses set this to their tag writer kind; if it is not overridden, it returns the
        /// enum's default value.
        /// </summary>
        protected virtual DeviceTypes TagWriterDeviceType { get; }

        /// <summary>
        /// Static, so one switching service is shared by every activating factory; because it is
        /// internal, code in the same assembly can assign it, and the getter below then uses it as
        /// set without attaching ResponseReceived.
        /// </summary>
        internal static TagWriterSwitchingService tagWriterSwitchingService;
        /// <summary>
        /// Created on first access, with ActionFinished pointing at ResponseReceived.
        /// </summary>
        private static TagWriterSwitchingService TagWriterSwitchingService =>
            tagWriterSwitchingService ??
            (tagWriterSwitchingService = new TagWriterSwitchingService {ActionFinished = ResponseReceived});
        
        /// <summary>
        /// Only logs the response; nothing else happens when a switch finishes.
        /// </summary>
        private static void ResponseReceived(TagWriterActivate response)
        {
            NLogManager.GetLogger(typeof(ActivatingBlockableDeviceLocatorFactory)).Info(
                $"ProcessMessageSwitchTagWriterAddinResponse [{response}]");
        }
    }

    public class BlockableDeviceLocatorFactoryTagWriter : BlockableDeviceLocatorFactory
    {
        public BlockableDeviceLocatorFactoryTagWriter(IServiceBusFactory serviceBusFactory) : base(serviceBusFactory)
        {
        }

        public override IEnumerable<IBlockableDeviceHandler> GetDeviceHandler()
        {
            yield return new AlphaTagWriterHandler();
        }
    }
    /// <summary>
    /// Yields the same handler as the TagWriter factory and, like it, does no add-in switch.
    /// </summary>
    public class BlockableDeviceLocatorFactoryAlphaLink : BlockableDeviceLocatorFactory
    {
        public BlockableDeviceLocatorFactoryAlphaLink(IServiceBusFactory serviceBusFactory) : base(serviceBusFactory)
        {
        }

        public override IEnumerable<IBlockableDeviceHandler> GetDeviceHandler()
        {
            yield return new AlphaTagWriterHandler();
        }
    }


    public class BlockableDeviceLocatorFactorySls : ActivatingBlockableDeviceLocatorFactory
    {
        protected override DeviceTypes TagWriterDeviceType { get; } = DeviceTypes.SlsWriter;
        public BlockableDeviceLocatorFactorySls(IServiceBusFactory serviceBusFactory) : base(serviceBusFactory)
        {
        }

        public override IEnumerable<IBlockableDeviceHandler> GetDeviceHandler()
        {
            yield return new SlsWriterHandler();
        }
    }

    public class BlockableDeviceLocatorFactoryM1 : ActivatingBlockableDeviceLocatorFactory
    {
        protected override DeviceTypes TagWriterDeviceType { get; } = DeviceTypes.C900M1Writer;
        public BlockableDeviceLocatorFactoryM1(IServiceBusFactory serviceBusFactory) : base(serviceBusFactory)
        {
        }

        public override IEnumerable<IBlockableDeviceHandler> GetDeviceHandler()
        {
            yield return new M1WriterHandler();
        }
    }

    public class BlockableDeviceLocatorFactoryFirmwareUpdate : BlockableDeviceLocatorFactory
    {
        public BlockableDeviceLocatorFactoryFirmwareUpdate(IServiceBusFactory serviceBusFactory)
            : base(serviceBusFactory)
        {
        }

        public override IEnumerable<IBlockableDeviceHandler> GetDeviceHandler()
        {
            yield return new G1BluetoothModuleHandler();
        }
    }

    public class BlockableDeviceLocatorFactoryG1Tag : ActivatingBlockableDeviceLocatorFactory
    {
        protected override DeviceTypes TagWriterDeviceType { get; } = DeviceTypes.G1Writer;

        public BlockableDeviceLocatorFactoryG1Tag(IServiceBusFactory serviceBusFactory) : base(serviceBusFactory)
        {
        }

        public override IEnumerable<IBlockableDeviceHandler> GetDeviceHandler()
        {
            yield return new G1TagWriterHandler();
        }
    }

    public class BlockableDeviceLocatorFactoryG1BtModule : BlockableDeviceLocatorFactory
    {
        public BlockableDeviceLocatorFactoryG1BtModule(IServiceBusFactory serviceBusFactory) :
            base(serviceBusFactory)
        {
        }

        public override IEnumerable<IBlockableDeviceHandler> GetDeviceHandler()
        {
            yield return new G1BluetoothModuleHandler();
        }
    }

    public class BlockableDeviceLocatorFactoryM1BtModule : BlockableDeviceLocatorFactory
    {
        public BlockableDeviceLocatorFactoryM1BtModule(IServiceBusFactory serviceBusFactory) :
            base(serviceBusFactory)
        {
        }

        public override IEnumerable<IBlockableDeviceHandler> GetDeviceHandler()
        {
            yield return new M1BluetoothModuleHandler();
        }
    }
}

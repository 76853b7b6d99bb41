/*
 * Builds Bluetooth helpers for two device families, G1 and M1. Each factory resolves its family's
 * service bus factory from the injected locator, wraps it in that family's blockable device
 * locator factory, and passes it, along with the owner, logger and messenger, into a new helper.
 * Nothing is cached, so every call yields a fresh helper and locator factory.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.Library;
using NLog;

namespace Elronex.AlphaControl.Application.ViewModels
{
	public class G1BluetoothHelperFactory : IBluetoothHelperFactory
	{
		private readonly IServiceLocator _serviceLocator;

		public G1BluetoothHelperFactory(IServiceLocator serviceLocator)
		{
			this._serviceLocator = serviceLocator;
		}
		public IBluetoothHelper GetBluetoothHelper(IBluetoothOwner owner, Logger logger, IEventAggregator messenger)
		{
			// The service bus factory is resolved on each call rather than in the constructor, so
			// the locator's current registration is used every time a helper is requested.
			var g1ServiceBusFactory = _serviceLocator.Resolve<IG1ServiceBusFactory>();
			var g1BlockableDeviceLocatorFactory = new BlockableDeviceLocatorFactoryG1BtModule(g1ServiceBusFactory);

			return new G1BluetoothHelper(owner, g1BlockableDeviceLocatorFactory, logger, messenger);
		}
	}

	public class M1BluetoothHelperFactory : IBluetoothHelperFactory
	{
		private readonly IServiceLocator _serviceLocator;

		public M1BluetoothHelperFactory(IServiceLocator serviceLocator)
		{
			this._serviceLocator = serviceLocator;
		}
		public IBluetoothHelper GetBluetoothHelper(IBluetoothOwner owner, Logger logger, IEventAggregator messenger)
		{
			var m1ServiceBusFactory = _serviceLocator.Resolve<IM1ServiceBusFactory>();
			var m1BlockableDeviceLocatorFactory = new BlockableDeviceLocatorFactoryM1BtModule(m1ServiceBusFactory);

			return new M1BluetoothHelper(owner, m1BlockableDeviceLocatorFactory, logger, messenger);
		}
	}
}

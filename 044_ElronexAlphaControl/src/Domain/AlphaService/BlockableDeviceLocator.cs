/*
 * Wraps the infrastructure device locator so that found, lost and change notifications go through
 * Caliburn.Micro's Execute.OnUIThread, and the base handling, with whatever it raises, runs on the
 * UI thread. The factories in this folder construct this class, so their locators report through
 * it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using IServiceBusFactory = Elronex.AlphaService.Contracts.IServiceBusFactory;

namespace Elronex.AlphaControl.Domain.AlphaService
{
	public class BlockableDeviceLocator : Infrastructure.AlphaService.BlockableDeviceLocator
    {
        [ImportingConstructor]
        public BlockableDeviceLocator(IServiceBusFactory serviceBusFactory,
            IEnumerable<Infrastructure.AlphaService.IBlockableDeviceHandler> deviceHandler)
            : base(serviceBusFactory, deviceHandler)
        {
        }

		protected override void OnDevicesFound(IEnumerable<Infrastructure.AlphaService.IBlockableDevice> devices)
		{
            // Each override keeps the base behaviour and changes only the thread it runs on.
            Execute.OnUIThread(() => base.OnDevicesFound(devices));
        }

		protected override void OnDevicesLost(IEnumerable<Infrastructure.AlphaService.IBlockableDevice> devices)
		{
            Execute.OnUIThread(() => base.OnDevicesLost(devices));
        }

        protected override void OnDevicesChange(IEnumerable<Infrastructure.AlphaService.IBlockableDevice> devices)
        {
            Execute.OnUIThread(() => base.OnDevicesChange(devices));
        }
    }
}

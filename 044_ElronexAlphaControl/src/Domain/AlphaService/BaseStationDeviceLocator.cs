/*
 * Subclasses the infrastructure base-station locator so that found, lost and changed device
 * notifications are sent to the UI thread through Caliburn.Micro's Execute.OnUIThread before the
 * base handling runs. MEF exports it as IBaseStationDeviceLocator with a non-shared policy, so
 * each import gets its own instance built around the imported personal network service.
 */
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Infrastructure.AlphaService.BaseStation;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Domain.AlphaService
{
    [Export(typeof(IBaseStationDeviceLocator))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class BaseStationDeviceLocator : Infrastructure.AlphaService.BaseStation.BaseStationDeviceLocator
    {
        [ImportingConstructor]
        public BaseStationDeviceLocator([Import(typeof(IAlphaPersonalNetworkService))] IAlphaPersonalNetworkService alphaPersonalNetworkService)
            : base(alphaPersonalNetworkService)
        {
        }

        protected override void OnDevicesFound(IEnumerable<BaseStationDevice> devices)
        {
            // Execute.OnUIThread waits for the base handler to finish on the UI thread before
            // returning to the caller.
            Execute.OnUIThread(() => base.OnDevicesFound(devices));
        }

        protected override void OnDevicesLost(IEnumerable<BaseStationDevice> devices)
        {
            Execute.OnUIThread(() => base.OnDevicesLost(devices));
        }

        protected override void OnDevicesChange(IEnumerable<BaseStationDevice> devices)
        {
            Execute.OnUIThread(() => base.OnDevicesChange(devices));
        }
    }
}

/*
 * Cloud service locator exported to MEF as ICloudServiceLocator, with a new instance for each
 * import because the part is non-shared. It takes the personal network service from the container
 * and passes found, lost and change notifications to the base implementation through
 * Execute.OnUIThread, so that handling runs on the UI thread.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;

namespace Elronex.AlphaControl.Domain.AlphaService.Cloud
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ICloudServiceLocator))]
    public class CloudServiceLocator : Infrastructure.AlphaService.Cloud.CloudServiceLocator
    {
        [ImportingConstructor]
        public CloudServiceLocator([Import] IAlphaPersonalNetworkService alphaPersonalNetworkService)
            : base(alphaPersonalNetworkService)
        {
        }

        protected override void OnServicesFound(IEnumerable<CloudService> services)
        {
            Execute.OnUIThread(() => base.OnServicesFound(services));
        }

        protected override void OnServicesLost(IEnumerable<CloudService> services)
        {
            Execute.OnUIThread(() => base.OnServicesLost(services));
        }

        protected override void OnServicesChange(IEnumerable<CloudService> services)
        {
            Execute.OnUIThread(() => base.OnServicesChange(services));
        }
    }
}

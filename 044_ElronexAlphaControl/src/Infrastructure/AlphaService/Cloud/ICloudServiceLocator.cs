/*
 * Reports cloud services in batches through settable found, lost and changed callbacks. It is
 * controlled by Refresh, Start and Stop and exposes the KnownServices list.
 */
namespace Elronex.AlphaControl.Infrastructure.AlphaService.Cloud
{
    using System;
    using System.Collections.Generic;

    public interface ICloudServiceLocator : IDisposable
    {
        Action<IEnumerable<CloudService>> ServicesFound { get; set; }

        Action<IEnumerable<CloudService>> ServicesLost { get; set; }

        Action<IEnumerable<CloudService>> ServicesChange { get; set; }

        void Refresh();

        void Start();

        void Stop();

        IList<CloudService> KnownServices { get; }
    }
}

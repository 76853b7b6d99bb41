/*
 * Client-side factory for remotely received items, extending the remote factory. Attach binds the
 * injected client observer first, then adds the base observers. ICMs also get a new remaining-time
 * correction observer per item, not a shared cached one.
 */
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Observer;
using Elronex.AlphaService.Telemetry.Observer.IcmObserver;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Elronex.A2.Core.Telemetry
{
    /// <summary>
    ///     Factory used by the telemetry client to create observers.
    /// </summary>
    public class ObserverFactoryRemoteClient : ObserverFactoryRemote
    {
        /// <summary>
        /// Supplied by the caller and attached to every item passed to the public Attach.
        /// </summary>
        private readonly IObserver<INotifyPropertyChanged> _clientObserver;

        public ObserverFactoryRemoteClient(IBackgroundTimer backgroundTimer, IObserver<INotifyPropertyChanged> clientObserver)
            :base(backgroundTimer)
        {
            _clientObserver = clientObserver;
        }

        public override IEnumerable<IObserver> Attach(INotifyPropertyChanged item)
        {
            _clientObserver.Attach(item);
            return new[] { _clientObserver }.Concat(base.Attach(item));
        }

        protected override IEnumerable<IObserver> Attach(IIcm item)
        {
            // Copied into a list so the extra observer can be appended to what the base returned.
            var proc = base.Attach(item).ToList();
            if (item != null)
            {
                // Created fresh for each ICM, so two ICMs get two separate correction observers.
                var icmRemainingTimeCorrectionObserver = new IcmRemainingTimeCorrectionObserver(this._backgroundTimer);
                proc.Add(icmRemainingTimeCorrectionObserver);

                icmRemainingTimeCorrectionObserver.Attach(item);
            }
            return proc;
        }

    }
}

/*
 * Exposes the inherited device discovery as an add-in. It forwards each device state change to the
 * AlphaBase discovery service bus endpoint, with serial number, description, index and handle.
 * Dispose releases that bus once, and the finalizer calls the same Dispose.
 */
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.Ftdi;
using Elronex.ServiceBus;
using NLog;
using Elronex.Library;
using System;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    [AddinExport]
    public class Discovery : Device.AlphaBase.Discovery, IDiscovery
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(Discovery));

        private IServiceBus _serviceBus = new ServiceBus.ServiceBus(ServiceBusEndPointNames.AlphaBaseDiscovery);

        private bool _disposed;

        public Discovery(IFtdi ftdi)
            : base(ftdi)
        {
            // Each state change is sent as a message.
            DeviceStateChanged += (state, device) =>
            {
                _serviceBus.Send(new AlphaBaseDiscoveryStateChanged
                {
                    DeviceState = state,
                    SerialId = device.SerialNumber,
                    Description = device.Description,
                    Index = device.Index,
                    Handle = device.ftHandle
                });
            };
        }

        ~Discovery()
        {
            Dispose();
        }

        /// <summary>
        /// An explicit interface member, so IDiscovery callers reach the base Refresh.
        /// </summary>
        void IDiscovery.Refresh()
        {
            base.Refresh();
        }

        public void Dispose()
        {
            // The flag makes repeated calls do nothing, for example an explicit Dispose followed
            // by the finalizer.
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            Logger.Debug("Disposing");
            if (_serviceBus != null)
            {
                _serviceBus.Dispose();
                _serviceBus = null;
            }
        }
    }
}

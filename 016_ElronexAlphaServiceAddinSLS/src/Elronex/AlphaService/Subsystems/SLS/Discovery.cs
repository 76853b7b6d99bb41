/*
 * Republishes each device state change reported by the base SLS tag writer discovery as a
 * TagWriterDiscoveryStateChanged message on its own service bus endpoint, and exposes the base
 * Refresh through IDiscovery.
 */
using System;
using Elronex.AlphaService.Addin.SLS;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.Device.SLS.TagWriter;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;

[assembly: CLSCompliant(true)]

namespace Elronex.AlphaService.Subsystems.SLS
{
    [AddinExport]
    public class Discovery : Device.SLS.TagWriter.Discovery, IDiscovery, IDisposable
    {
        private bool _disposed;        
        private IServiceBus _serviceBus = new ServiceBus.ServiceBus(ServiceBusEndPointNames.SLSTagWriterDiscovery);
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(Discovery));

        public Discovery()
        {
            // Copies the port name, device and version string of the reported device into the
            // message.
            base.DeviceStateChanged +=  ( state, device) => _serviceBus.Send(new TagWriterDiscoveryStateChanged{ 
                DeviceState = state, PortName = device.PortName, Device = device.Device, VersionString = device.VersionString
            });
        }

        ~Discovery()
        {
            Dispose();
        }

        /// <summary>
        /// The _disposed flag makes the explicit call and the finalizer dispose the bus only once.
        /// </summary>
        public void Dispose()
        {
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


        /// <summary>
        /// This explicit interface member lets IDiscovery callers reach the base Refresh.
        /// </summary>
        void IDiscovery.Refresh()
        {
            base.Refresh();
        }
    }
}

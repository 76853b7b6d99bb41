/*
 * Extends the base tag-writer discovery, which works over an FTDI interface, and republishes each
 * device state change as a TagWriterDiscoveryStateChanged message on its own discovery bus
 * endpoint. Dispose closes that bus once.
 */
using Elronex.Device.TagWriter;
using System;
using Elronex.ServiceBus;
using NLog;
using Elronex.Library;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Addin.TagWriter;
using Elronex.Ftdi;

namespace Elronex.AlphaService.Subsystems.TagWriter
{
	[AddinExport]
	public class Discovery : Device.TagWriter.Discovery, IDiscovery, IDisposable
	{
		private static readonly Logger Logger = NLogManager.GetLogger(typeof(Discovery));
		private bool _disposed;
		private IServiceBus _serviceBus = new ServiceBus.ServiceBus(ServiceBusEndPointNames.TagWriterDiscovery);

		public Discovery(IFtdi ftdi)
			: base(ftdi)
		{
			DeviceStateChanged += (state, device) =>
			{
				_serviceBus.Send(new TagWriterDiscoveryStateChanged
									 {
										 DeviceState = state,
										 SerialId = device.SerialNumber,
										 Description = device.Description,
										 Index = device.Index,
										 Handle = device.ftHandle
									 });
			};
		}

		/// <summary>
		/// The finalizer calls the same Dispose, and the _disposed flag makes it do nothing if it
		/// has already run.
		/// </summary>
		~Discovery()
		{
			Dispose();
		}

		#region IDiscovery Members

		/// <summary>
		/// The explicit interface member forwards to the base class Refresh.
		/// </summary>
		void IDiscovery.Refresh()
		{
			Refresh();
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if (_disposed)
				return;
			_disposed = true;
			Logger.Debug("Disposing");
			if (_serviceBus != null)
			{
				_serviceBus.Dispose();
				_serviceBus = null;
			}
		}

		#endregion
	}
}

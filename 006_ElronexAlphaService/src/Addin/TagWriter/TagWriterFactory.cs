/*
 * Default factory that builds TagWriter and TagWriterDeviceServiceBus instances, passing every
 * argument through unchanged.
 */
using System;
using Elronex.Device.Contracts;
using Elronex.Device.TagWriter;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Addin.TagWriter
{
	public class TagWriterFactory : ITagWriterFactory
	{
		public ITagWriter Create(string serialNumber, int index, string description, IntPtr handle)
		{
			return new TagWriter(serialNumber, index, description, handle);
		}

		public ITagWriter Create(string serialNumber, int index, string description, IntPtr handle, IDevice device)
		{
			return new TagWriter(serialNumber, index, description, handle, device);
		}

		/// <summary>
		/// TagWriter's constructors resolve this factory and cast the returned bus to
		/// ITagWriterServiceBus, so the object returned here must implement that interface.
		/// </summary>
		public IServiceBus CreateDeviceServiceBus(string serialNumber, int index)
		{
			return new TagWriterDeviceServiceBus(serialNumber, index);
		}

		public IServiceBus CreateDeviceServiceBus(string serialNumber, int index, IDevice device)
		{
			return new TagWriterDeviceServiceBus(serialNumber, index, device);
		}
	}
}

/*
 * Extends the device-layer tag writer factory so it can build an add-in tag writer and a device
 * service bus for a port.
 */
using Elronex.Device.Contracts;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Addin.SLS
{
	public interface ITagWriterFactory : Device.SLS.TagWriter.ITagWriterFactory
	{
		ITagWriter Create(string portName, string versionString, IDevice device);
		IServiceBus CreateDeviceServiceBus(string portName, IDevice device);
	}
}

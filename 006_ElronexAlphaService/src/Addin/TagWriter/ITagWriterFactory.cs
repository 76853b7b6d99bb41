/*
 * Creates tag-writer wrappers and their device-side buses. Each method has an overload that also
 * takes an IDevice, used when a discovery message carries one.
 */
using Elronex.Device.Contracts;
using Elronex.ServiceBus;
using IntPtr = System.IntPtr;

namespace Elronex.AlphaService.Addin.TagWriter
{
	public interface ITagWriterFactory
	{
		ITagWriter Create(string serialNumber, int index, string description, IntPtr handle);
		ITagWriter Create(string serialNumber, int index, string description, IntPtr handle, IDevice device);
		IServiceBus CreateDeviceServiceBus(string serialNumber, int index);
		IServiceBus CreateDeviceServiceBus(string serialNumber, int index, IDevice device);
	}
}

/*
 * Describes one attached tag writer: its identity, port, version and current connected endpoint,
 * its buses, connecting a sender endpoint through a handler, sending to the device, and a timer
 * callback.
 */
using System;
using Elronex.Device.Contracts;
using Elronex.Device.SLS.TagWriter;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Addin.SLS
{
	public interface ITagWriter : IDisposable
	{
		Guid Id { get; }
		string PortName { get; }
		string VersionString { get; }
		string ConnectedEndPoint { get; }
		IServiceBus ServiceBus { get; }
		ITagWriterDeviceServiceBus Device { get; }

		void ConnectToEndpoint(string senderEndpoint, ITagWriterHandler handler);
		void SendToDevice(object message);
		void DoTimerTimeout(object state);
	}
}

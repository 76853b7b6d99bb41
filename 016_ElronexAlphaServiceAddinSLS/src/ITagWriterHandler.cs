/*
 * A handler is subscribed to a tag writer's bus, connected to a sender endpoint, and decides per
 * message through Process; SendMessageFromDevice carries device output with its message args.
 */
using System;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Addin.SLS
{
	public delegate void SendMessageFromDeviceEventHandler(IMessageArgs args, object message);

	public interface ITagWriterHandler : IDisposable
	{
		void SubscribeServiceBus(ITagWriter tagWriter);
		void Connect(string senderEndpoint);
		bool Process(IMessageArgs args, object message);
		event SendMessageFromDeviceEventHandler SendMessageFromDevice;
	}
}

/*
 * Service bus bound to a TCP connection: it connects and closes, reports connection state and the
 * remote endpoint, raises Disconnected, and subscribes message types to be written to the socket.
 */
using System;
using System.Net;

namespace Elronex.ServiceBus
{
    public interface ITcpServiceBus : IServiceBus
    {
        bool Connected { get; }

        EndPoint RemoteEndpoint { get; }

        EventHandler<EventArgsTcpServiceBusDisconnected> Disconnected { get; set; }

        void Connect(string hostname, int port);

        void Close();

        ITcpServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class;

        ITcpServiceBus Subscribe<TMessage>() where TMessage : class;
    }
}

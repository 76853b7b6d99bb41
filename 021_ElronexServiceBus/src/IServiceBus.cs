/*
 * Bus attached to a named message queue. It sends objects and replies, each returning an
 * IMessageQueueItem, and routes typed messages either to subscribed handlers or to another bus,
 * optionally filtered by sender endpoint. Subscribe overloads return a bus so calls can be
 * chained. UnSubscribe overloads remove subscriptions by type, by sender, by target bus, or all at
 * once.
 */
using System;

namespace Elronex.ServiceBus
{
    public interface IServiceBus : IMessageQueueSubscriber, IDisposable
    {
        IServiceBusMessage Message { get; }

        string AttachedMessageQueueName { get; }

        bool IsActive { get; set; }

        IMessageQueueItem Send(object message);

        IMessageQueueItem Send(object message, Priority priority);

        IMessageQueueItem Reply(object response);

        IServiceBus Subscribe<TMessage>(string senderEndpoint, Action<IMessageArgs, TMessage> handler) where TMessage : class;

        IServiceBus Subscribe<TMessage>(Action<IMessageArgs, TMessage> handler) where TMessage : class;

        IServiceBus Subscribe<TMessage>(string senderEndpoint, IServiceBus serviceBus) where TMessage : class;

        IServiceBus Subscribe<TMessage>(IServiceBus serviceBus) where TMessage : class;

        void UnSubscribe<TMessage>(string senderEndpoint) where TMessage : class;

        void UnSubscribe<TMessage>() where TMessage : class;

        void UnSubscribe<TMessage>(IServiceBus receiverServiceBus) where TMessage : class;

        void UnSubscribe();
    }
}

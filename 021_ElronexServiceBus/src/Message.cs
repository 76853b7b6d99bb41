/*
 * Builds one send as a chain of deferred actions. Routing calls (To, ToAll) and waiting calls
 * (EnsureProcessing, and the await actions from Await and AwaitFrom) each queue an action, and
 * Send runs those actions in order against the payload. An action either adds entries to a shared
 * outgoing list or flushes that list itself. Whatever is left in the list is sent afterwards, and
 * then all state is reset. Waiting actions attach their listener or trace before flushing, so a
 * fast processing event is not missed, and they pump the queue by hand when the caller is on the
 * queue's own thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Elronex.ServiceBus.Interfaces;
using Elronex.Library.Threading;

namespace Elronex.ServiceBus
{
    public class Message : IServiceBusMessage,
        IServiceBusMessageActions,
        IServiceBusMessageAwait,
        IServiceBusMessageTrace,
        IServiceBusMessageReceiver,
        IServiceBusMessageSend
    {
        #region Private members

        /// <summary>
        /// Deferred steps in the order they were added. Each one receives the payload when Send
        /// runs, and CleanUp clears them, so one instance describes one send at a time.
        /// </summary>
        private readonly List<Action<object>> _actions = new List<Action<object>>();
        /// <summary>
        /// Outgoing entries collected by the actions: raw payloads, or MessageQueueItem wrappers
        /// that carry a receiver endpoint.
        /// </summary>
        private readonly List<object> _messages = new List<object>();
        /// <summary>
        /// Reset before each action and set by SendMessageList, so after the loop it tells whether
        /// the final action already flushed the list.
        /// </summary>
        private bool _lastActionPerformedSending;
        #endregion

        #region Constructors

        internal Message(IServiceBus serviceBus)
        {
            ServiceBus = serviceBus;
        }

        #endregion

        #region IServiceBusMessage Members

        public IServiceBusMessage EnsureProcessing()
        {
            // no timeout: wait until message gets processed
            return EnsureProcessing(TimeSpan.MaxValue);
        }

        /// <summary>
        /// Only reached with TimeSpan.MaxValue from the public overload. That value maps to
        /// DateTime.MaxValue or Timeout.Infinite below, so the wait has no deadline.
        /// </summary>
        private IServiceBusMessage EnsureProcessing(TimeSpan timeout)
        {
            AddAction(message =>
            {
                var currentServiceBus = (ServiceBus)ServiceBus;
                using(var autoResetEvent = new AutoResetEvent(false))
                {
                    // A throwaway trace bus with a unique name on the same queue as the sending
                    // bus. It is created inactive so the handler is attached before any callback
                    // can arrive.
                    using(var trace = new PrivateTraceBus("trace_" + Guid.NewGuid(), currentServiceBus.AttachedMessageQueueName, false))
                    {
                        trace.OnProcessed += (sender, args) =>
                        {
                            // Reference comparison on the payload object, so only the processing
                            // of this exact instance releases the wait.
                            if (args.MessageQueueItem.Message == message)
                            {
                                autoResetEvent.Set();
                                trace.IsActive = false;
                            }
                        };
                        // Activated before the flush below, because the queue only calls Processed
                        // on trace notifications whose IsActive is true.
                        trace.IsActive = true;

                        // Adds the payload only if no routing action put entries in the list. The
                        // list is then sent and cleared, so later actions and Send do not send
                        // those entries again.
                        AppendDefaultMessage(message);
                        SendMessageList();
                        ClearMessageList();

                        if (currentServiceBus.IsMessageQueueContext())
                        {
                            // on local thread, we have to call ProccessMessages manually!
                            var timeoutTime = timeout == TimeSpan.MaxValue ? DateTime.MaxValue : DateTime.Now.Add(timeout);
                            // Waits 1 ms at a time and runs one ProcessMessages pass between
                            // waits, because on this thread nothing else would dequeue the
                            // message.
                            while (!WaitOne(autoResetEvent, 1))
                            {
                                if (timeoutTime <= DateTime.Now)
                                    return; // timeout

                                currentServiceBus.ProcessMessages();
                            }
                        }
                        else
                        {
                            WaitOne(autoResetEvent, timeout == TimeSpan.MaxValue ? Timeout.Infinite : (int)Math.Round(timeout.TotalMilliseconds)); // wait until message gets processed
                        }
                    }
                }
            });
            return this;
        }

        private bool WaitOne(AutoResetEvent autoResetEvent, int timeout)
        {
            return autoResetEvent.WaitOne(timeout, false);
        }

        /// <summary>
        /// Runs all queued actions, sends what remains and resets the instance. Example: after
        /// To("a").EnsureProcessing(), Send(p) works like this: the To action adds an item for a,
        /// the EnsureProcessing action sends it and clears the list, so the final SendMessageList
        /// finds nothing.
        /// </summary>
        public IServiceBusMessageActions Send(object message)
        {
            PrepareMessageList(message);
            SendMessageList();
            CleanUp();
            return this;
        }

        internal void PrepareMessageList(object message)
        {
            foreach (Action<object> a in _actions)
            {
                // Cleared before each action, so only a flush by the last action suppresses the
                // default payload.
                _lastActionPerformedSending = false;
                a(message);
            }

            // With no actions, or when the last action only added entries, the payload itself is
            // added, but only if the list is still empty.
            if (!_lastActionPerformedSending)
                AppendDefaultMessage(message);
        }

        internal void AppendDefaultMessage(object message)
        {
            // Entries added by To or ToAll take precedence; the payload is never added next to
            // them.
            if (_messages.Count == 0)
                _messages.Add(message);
        }

        internal void SendMessageList()
        {
            _lastActionPerformedSending = true;

            var properties = ServiceBus as ServiceBus;
            foreach (object m in _messages)
            {
                // Wrapped items go through the concrete ServiceBus overload that takes a
                // MessageQueueItem. Raw payloads, and any item when the bus is not a ServiceBus,
                // go through IServiceBus.Send.
                var messageQueueItem = m as MessageQueueItem;
                if (messageQueueItem != null && properties != null)
                {
                    properties.Send(messageQueueItem);
                }
                else
                {
                    ServiceBus.Send(m);
                }
            }
        }

        internal void ClearMessageList()
        {
            _messages.Clear();
        }

        /// <summary>
        /// Called after every Send, so actions added for one send are not reused for the next one.
        /// </summary>
        internal void CleanUp()
        {
            _actions.Clear();
            _messages.Clear();
            _lastActionPerformedSending = false;
        }

        internal IServiceBus ServiceBus { get; private set; }

        internal void AddAction(Action<object> action)
        {
            _actions.Add(action);
        }

        #endregion

        #region IServiceBusMessageAwait Members

        public IServiceBusMessageAwaitAction<TResponse> Await<TResponse>(TimeSpan timeout) where TResponse : class
        {
            return new ServiceBusMessageAwaitAction<TResponse>(this, timeout);
        }

        public IServiceBusMessageAwaitAction<TResponse> AwaitFrom<TResponse>(TimeSpan timeout, string expectedFrom, Func<string, string, bool> comparer) where TResponse : class
        {
            return new ServiceBusMessageAwaitAction<TResponse>(this, timeout, expectedFrom, comparer);
        }

        #endregion

        #region IServiceBusMessageReceiver Members

        public IServiceBusMessage To(string receiverName)
        {
            // Each call adds another item, so To("a").To("b") sends the payload twice, once per
            // receiver.
            _actions.Add(message => _messages.Add(new MessageQueueItem { Message = message, ReceiverEndpoint = receiverName }));
            return this;
        }

        public IServiceBusMessage ToAll()
        {
            // Adds the raw payload without a receiver. Because the list is then non-empty,
            // AppendDefaultMessage does not add the payload a second time.
            _actions.Add(message => _messages.Add(message));
            return this;
        }
        #endregion

        /// <summary>
        /// A ServiceBus that also acts as a trace notification. It turns the queue's Processing and
        /// Processed callbacks into events for EnsureProcessing.
        /// </summary>
        class PrivateTraceBus : ServiceBus, ITraceNotification
        {
            internal event EventHandler<MessageQueueItemEventArgs> OnProcessing;
            internal event EventHandler<MessageQueueItemEventArgs> OnProcessed;

            public PrivateTraceBus(string nameOfEndpoint)
                : base(nameOfEndpoint)
            {
            }

            public PrivateTraceBus(string nameOfEndpoint, bool isActive)
                : base(nameOfEndpoint, isActive)
            {
            }

            public PrivateTraceBus(string nameOfEndpoint, string nameOfMessageQueue)
                : base(nameOfEndpoint, nameOfMessageQueue)
            {
            }

            public PrivateTraceBus(string nameOfEndpoint, string nameOfMessageQueue, bool isActive)
                : base(nameOfEndpoint, nameOfMessageQueue, isActive)
            {
            }

            public PrivateTraceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory)
                : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory)
            {
            }

            public PrivateTraceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, bool isActive)
                : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, isActive)
            {
            }

            #region ITraceNotification Members

            public void Processing(IMessageQueueItem currentQueueItem, ref bool handled)
            {
                // Never sets handled, so this trace never stops an item from being delivered.
                if (OnProcessing != null)
                {
                    OnProcessing(this, new MessageQueueItemEventArgs(currentQueueItem));
                }
            }

            public void Processed(IMessageQueueItem currentQueueItem)
            {
                if (OnProcessed != null)
                {
                    OnProcessed(this, new MessageQueueItemEventArgs(currentQueueItem));
                }
            }
            #endregion

        }
    }
}

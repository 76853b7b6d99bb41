/*
 * Adds request/reply waiting to a Message. Both modes queue an action that subscribes a
 * prioritized handler for the response type and then flushes the message's pending entries, so the
 * handler is in place before the request leaves. ExecuteAsync returns at once and calls the
 * callback later, either with the reply or with nulls when a one-shot timer fires. Blocking waits
 * on the calling thread and stores the reply in a result object. BlockingWaitResult reports
 * failure whenever no response object was stored.
 */
using System;
using System.Threading;
using Elronex.ServiceBus.Interfaces;

namespace Elronex.ServiceBus
{
    public class BlockingWaitResult<TResponse> where TResponse : class
    {
        public IMessageArgs Arguments { get; set; }
        public TResponse Response { get; set; }

        public bool Succeeded
        {
            get { return !Failed; }
        }

        /// <summary>
        /// True whenever Response is null, which includes a timeout.
        /// </summary>
        public bool Failed
        {
            get { return Response == null; }
        }
    }

    public class ServiceBusMessageAwaitAction<TResponse> : IServiceBusMessageAwaitAction<TResponse> where TResponse : class
    {
        readonly Message _message;
        readonly TimeSpan _timeout;
        readonly string _expectedFrom;
        /// <summary>
        /// Stays DefaultCompare when no comparer, or a null one, is passed. DefaultCompare accepts
        /// every sender.
        /// </summary>
        readonly Func<string, string, bool> _comparer = DefaultCompare;

        public ServiceBusMessageAwaitAction(Message message, TimeSpan timeout)
        {
            _message = message;
            _timeout = timeout;
        }

        public ServiceBusMessageAwaitAction(Message message, TimeSpan timeout, string expectedFrom, Func<string, string, bool> comparer)
            : this(message, timeout)
        {
            _expectedFrom = expectedFrom;
            if (comparer != null)
                _comparer = comparer;
        }

        static bool DefaultCompare(string expectedFrom, string sentBy)
        {
            // sentBy is not needed to test in the default case;
            // other way of thinking: 'other implementations than SendTo have a point',
            // in these cases expectedFrom won't be set and sentBy is not used here
            return true;
        }

        public IServiceBusMessage ExecuteAsync(Action<IMessageArgs, TResponse> action)
        {
            // Runs when Send executes the message's actions, not when ExecuteAsync is called.
            _message.AddAction(message =>
            {
                Timer timer = null;
                var currentServiceBus = (ServiceBus)_message.ServiceBus;
                // Captured by both closures and read when they run, so they use the id assigned by
                // the subscription below.
                long messageHandlerId = 0;
                var innerAction = new Action<IMessageArgs, TResponse>((innerArgs, innerResponse) =>
                {
                    // A reply from an unexpected sender leaves the subscription and the timer in
                    // place, so the timeout still follows.
                    if (_comparer(_expectedFrom, innerArgs.Sender))
                    {
                        if (timer != null)
                            timer.Dispose();
                        currentServiceBus.UnsubscribePriorized<TResponse>(messageHandlerId);
                        action(innerArgs, innerResponse);
                    }
                });

                // Subscribed before the timer starts and before sending, so a fast reply is not
                // lost.
                messageHandlerId = currentServiceBus.SubscribePriorized(innerAction);

                TimerCallback timeoutAction = state =>
                {
                    if (timer != null)
                        timer.Dispose();

                    currentServiceBus.UnsubscribePriorized<TResponse>(messageHandlerId);
                    // On timeout the same callback is called, with null arguments and a null
                    // response.
                    action(null, null);
                };

                // One-shot timer: the due time is the timeout in whole milliseconds with the
                // fraction dropped (1.5 ms gives 1). Timeout.Infinite as the period means it never
                // repeats.
                timer = new Timer(timeoutAction, null, (int)_timeout.TotalMilliseconds, Timeout.Infinite);

                _message.AppendDefaultMessage(message);
                _message.SendMessageList();
                _message.ClearMessageList();
            });

            return _message;
        }

        /// <summary>
        /// The result object is handed out at once but filled only when Send runs this action, so
        /// read it after Send returns.
        /// </summary>
        public IServiceBusMessage Blocking(out BlockingWaitResult<TResponse> result)
        {
            result = new BlockingWaitResult<TResponse>();
            // C# lambdas cannot capture out parameters, so the closure fills this copy of the same
            // reference.
            var localCopy = result;

            _message.AddAction(message =>
            {
                using(var autoResetEvent = new AutoResetEvent(false))
                {
                    IMessageArgs messageArgs = null;
                    TResponse receivedResponse = null;

                    var currentServiceBus = (ServiceBus)_message.ServiceBus;

                    // Accepts a reply from any sender; no comparer is applied here.
                    long messageHandlerId = currentServiceBus.SubscribePriorized(new Action<IMessageArgs, TResponse>((innerArgs, innerResponse) =>
                    {
                        messageArgs = innerArgs;
                        receivedResponse = innerResponse;
                        autoResetEvent.Set();
                    }));

                    try
                    {
                        _message.AppendDefaultMessage(message);
                        _message.SendMessageList();
                        _message.ClearMessageList();

                        if (currentServiceBus.IsMessageQueueContext())
                        {
                            // on local thread, we have to call ProccessMessages manually!
                            var timeoutTime = DateTime.Now.Add(_timeout);
                            // Polls in 1 ms steps and runs one queue pass between them until the
                            // handler fires or the deadline passes.
                            while (!WaitOne(autoResetEvent, 1))
                            {
                                if (timeoutTime <= DateTime.Now)
                                    break; // timeout

                                currentServiceBus.ProcessMessages();
                            }
                        }
                        else
                        {
                            WaitOne(autoResetEvent, (int)Math.Round(_timeout.TotalMilliseconds));
                        }

                        // Both values stay null on timeout, so the result reports Failed.
                        localCopy.Arguments = messageArgs;
                        localCopy.Response = receivedResponse;
                    }
                    finally
                    {
                        // Unsubscribed in finally, so a reply that arrives after the wait, or
                        // after an error, is no longer recorded.
                        currentServiceBus.UnsubscribePriorized<TResponse>(messageHandlerId);
                    }
                }
            });

            return _message;
        }

        private bool WaitOne(AutoResetEvent autoResetEvent, int timeout)
        {
            // keep this method. If we use autoResetEvent.WaitOne directly in Blocking above, the macro pattern matching has a problem!
            return autoResetEvent.WaitOne(timeout, false);
        }
    }
}

// Stand-in for Caliburn.Micro 1.x (WPF; not served): the event aggregator, publishing messages synchronously
// to every subscriber that handles their type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Caliburn.Micro
{
    /// <summary>Marks a subscriber.</summary>
    public interface IHandle
    {
    }

    /// <summary>A subscriber gets every published message that is a TMessage.</summary>
    public interface IHandle<TMessage> : IHandle
    {
        void Handle(TMessage message);
    }

    public interface IEventAggregator
    {
        /// <summary>Adds an object that implements one or more IHandle&lt;T&gt;; it is held weakly.</summary>
        void Subscribe(object subscriber);

        void Unsubscribe(object subscriber);

        /// <summary>Delivers the message to the subscribers on the UI thread; returns when all handled it.</summary>
        void Publish(object message);
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public virtual void Subscribe(object subscriber)
        {
            if (subscriber == null)
            {
                throw new ArgumentNullException(nameof(subscriber));
            }

            lock (_subscriptions)
            {
                if (_subscriptions.Any(s => s.Matches(subscriber)))
                {
                    return;
                }

                _subscriptions.Add(new Subscription(subscriber));
            }
        }

        public virtual void Unsubscribe(object subscriber)
        {
            if (subscriber == null)
            {
                throw new ArgumentNullException(nameof(subscriber));
            }

            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Matches(subscriber));
            }
        }

        public virtual void Publish(object message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            Subscription[] toNotify;
            lock (_subscriptions)
            {
                toNotify = _subscriptions.ToArray();
            }

            Execute.OnUIThread(() =>
            {
                var messageType = message.GetType();
                var dead = toNotify.Where(subscription => !subscription.Handle(messageType, message)).ToList();

                if (dead.Count > 0)
                {
                    lock (_subscriptions)
                    {
                        dead.ForEach(subscription => _subscriptions.Remove(subscription));
                    }
                }
            });
        }

        private class Subscription
        {
            private readonly WeakReference _reference;

            private readonly Dictionary<Type, System.Reflection.MethodInfo> _handlers;

            public Subscription(object subscriber)
            {
                _reference = new WeakReference(subscriber);
                _handlers = subscriber.GetType().GetInterfaces()
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IHandle<>))
                    .ToDictionary(i => i.GetGenericArguments()[0], i => i.GetMethod("Handle"));
            }

            public bool Matches(object subscriber)
            {
                return ReferenceEquals(_reference.Target, subscriber);
            }

            /// <summary>Calls each Handle whose message type the message is; false once the subscriber is gone.</summary>
            public bool Handle(Type messageType, object message)
            {
                var target = _reference.Target;
                if (target == null)
                {
                    return false;
                }

                foreach (var handler in _handlers)
                {
                    if (handler.Key.IsAssignableFrom(messageType))
                    {
                        try
                        {
                            handler.Value.Invoke(target, new[] { message });
                        }
                        catch (System.Reflection.TargetInvocationException ex)
                        {
                            // The handler's own exception is rethrown with its stack trace.
                            // Caliburn.Micro 1.x calls Handle through reflection without this
                            // step, so there the exception arrives wrapped in a
                            // TargetInvocationException.
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                        }
                    }
                }

                return true;
            }
        }
    }
}

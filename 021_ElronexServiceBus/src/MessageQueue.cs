/*
 * Holds one named in-memory queue of message items and delivers them one at a time to registered
 * subscribers. Producers call Enqueue or Prepend, which first let preprocessors inspect the live
 * list and possibly drop the item. Each ProcessMessages pass takes the front item, lets active
 * trace notifications veto it, hands it to a snapshot of item processors, reports it as processed
 * and then notifies idle listeners. A background process drives the passes when a factory was
 * given; otherwise the caller drives them. The list object itself guards the items, and syncObj
 * guards the registration lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using NLog;

namespace Elronex.ServiceBus
{
    public class MessageQueue : IMessageQueue, IDisposable
    {
        #region Private members
        /// <summary>
        /// Returned by ToString when the queue has no name.
        /// </summary>
        private const string GlobalQueueName = "<global>";
        /// <summary>
        /// Pause after each background pass so an empty queue does not spin.
        /// </summary>
        private const int SLEEP_THROTTLE_IN_MSEC = 1;

        protected bool allowParallelProcessing = true;
        private readonly object syncObj = new object();
        private readonly Logger _logger;
        /// <summary>
        /// Null when no factory was given. IsCurrentContext then reports true for every caller.
        /// </summary>
        private IBackgroundProcess _backgroundProcess;
        /// <summary>
        /// Registration lists, each filled according to the interfaces a subscriber implements. One
        /// object can sit in several of them.
        /// </summary>
        private readonly List<IItemProcessor> _registeredSubscriber = new List<IItemProcessor>();
        private readonly List<IIdleNotification> _registeredIdleNotifications = new List<IIdleNotification>();
        private readonly List<ITraceNotification> _registeredTraceNotifications = new List<ITraceNotification>();
        private readonly List<IItemPreprocessor> _registeredItemPreprocessors = new List<IItemPreprocessor>();
        /// <summary>
        /// The front item is the next one to process. Enqueue keeps the items in priority order,
        /// and the list itself serves as the lock for them.
        /// </summary>
        private readonly IList<IMessageQueueItem> _messageQueue = new List<IMessageQueueItem>();
        private bool _disposed;
        #endregion

        #region Constructor/Destructor

        public MessageQueue(string name, Logger logger, IBackgroundFactory backgroundFactory)
        {
            Name = name;
            _logger = logger;
            _logger.Debug("Message queue created: {0}", ToString());

            // Without a factory the queue never processes by itself, and the owner must call
            // ProcessMessages, as MessageQueueSync does.
            if (backgroundFactory != null)
                _backgroundProcess = backgroundFactory.CreateBackgroundAction(Execute, true);
        }

        /// <summary>
        /// The finalizer runs the same Dispose, so the background process is stopped even if
        /// Dispose was never called. _disposed turns a second call into a no-op.
        /// </summary>
        ~MessageQueue()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            ReleasePublisherThread();
            TypeExtensions.SafeDispose(ref _backgroundProcess);
        }
        #endregion

        #region Properties

        public string Name { get; private set; }

        public int RegisteredSubscriberCount
        {
            get
            {
                lock (syncObj)
                {
                    return _registeredSubscriber.Count;
                }
            }
        }

        public int Length
        {
            get
            {
                lock (_messageQueue)
                {
                    return _messageQueue.Count();
                }
            }
        }

        /// <summary>
        /// Returns a copy taken under the item lock, so callers can iterate it while the queue
        /// changes.
        /// </summary>
        public IList<IMessageQueueItem> GetItems
        {
            get
            {
                lock (_messageQueue)
                {
                    return new List<IMessageQueueItem>(_messageQueue);
                }
            }
        }

        public sealed override string ToString()
        {
            if (!string.IsNullOrEmpty(Name))
                return Name;

            return GlobalQueueName;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// True when there is no background process or the caller runs on it. In that case, waiting
        /// for the processor from this thread would block the only thread that could do the work.
        /// </summary>
        public bool IsCurrentContext()
        {
            return (_backgroundProcess == null) ||
                _backgroundProcess.IsCurrentContext();
        }

        /// <summary>
        /// Handles at most one item per call, then always runs the idle notifications, even when
        /// the queue was empty. Errors from either step are logged and swallowed so a failing item
        /// does not stop the caller. Thread aborts are logged and rethrown.
        /// </summary>
        internal void ProcessMessages()
        {
            try
            {
                var queueItem = GetNextQueueItem();
                if (queueItem != null)
                {
                    // If a trace notification sets handled, the item is dropped: it is not
                    // delivered and OnProcessed is not raised.
                    if (!OnProcessing(queueItem))
                    {
                        try
                        {
                            ProcessQueueItem(queueItem);
                        }
                        finally
                        {
                            // In finally so traces learn of the item even when processing threw.
                            // EnsureProcessing relies on this to stop waiting.
                            OnProcessed(queueItem);
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                _logger.Debug("Message queue {0}: Publisher thread terminating", ToString());
                throw;
            }
            catch (Exception ex)
            {
                _logger.FatalException(string.Format("Message queue {0}: Error in publisher thread (ProcessQueueItem)", ToString()), ex);
            }

            try
            {
                OnIdle();
            }
            catch (ThreadAbortException)
            {
                _logger.Debug("Message queue {0}: Publisher thread terminating", ToString());
                throw;
            }
            catch (Exception ex)
            {
                _logger.FatalException(string.Format("Message queue {0}: Error in publisher thread (OnIdle)", ToString()), ex);
            }
        }

        /// <summary>
        /// Duplicates are not checked, so registering an object twice delivers each item to it
        /// twice. Every registration starts the publisher if it is not running.
        /// </summary>
        public void Register(IMessageQueueSubscriber bus)
        {
            lock (syncObj)
            {
                var asItemProcessor = bus as IItemProcessor;
                if (asItemProcessor != null)
                {
                    _registeredSubscriber.Add(asItemProcessor);
                    _logger.Debug("Message queue {0}: new Endpoint added ({1})", ToString(), bus.Endpoint);
                }

                var asIdleNotification = bus as IIdleNotification;
                if (asIdleNotification != null)
                {
                    _registeredIdleNotifications.Add(asIdleNotification);
                    _logger.Debug("Message queue {0}: new idle notification added ({1})", ToString(), bus.Endpoint);
                }

                var asTraceNotification = bus as ITraceNotification;
                if (asTraceNotification != null)
                {
                    _registeredTraceNotifications.Add(asTraceNotification);
                    _logger.Debug("Message queue {0}: new trace notification added ({1})", ToString(), bus.Endpoint);
                }

                var asPreprocessNotification = bus as IItemPreprocessor;
                if (asPreprocessNotification != null)
                {
                    _registeredItemPreprocessors.Add(asPreprocessNotification);
                    _logger.Debug("Message queue {0}: new preprocess notification added ({1})", ToString(), bus.Endpoint);
                }

                CreatePublisherThread();
            }
        }

        public void Unregister(IMessageQueueSubscriber bus)
        {
            lock (syncObj)
            {
                var asItemProcessor = bus as IItemProcessor;
                if (asItemProcessor != null && _registeredSubscriber.Contains(asItemProcessor))
                {
                    _registeredSubscriber.Remove(asItemProcessor);
                    _logger.Debug("Message queue {0}: Endpoint removed ({1})", ToString(), bus.Endpoint);
                }

                var asIdleNotification = bus as IIdleNotification;
                if (asIdleNotification != null && _registeredIdleNotifications.Contains(asIdleNotification))
                {
                    _registeredIdleNotifications.Remove(asIdleNotification);
                    _logger.Debug("Message queue {0}: idle notification removed ({1})", ToString(), bus.Endpoint);
                }

                var asTraceNotification = bus as ITraceNotification;
                if (asTraceNotification != null && _registeredTraceNotifications.Contains(asTraceNotification))
                {
                    _registeredTraceNotifications.Remove(asTraceNotification);
                    _logger.Debug("Message queue {0}: trace notification removed ({1})", ToString(), bus.Endpoint);
                }

                var asPreprocessNotification = bus as IItemPreprocessor;
                if (asPreprocessNotification != null && _registeredItemPreprocessors.Contains(asPreprocessNotification))
                {
                    _registeredItemPreprocessors.Remove(asPreprocessNotification);
                    _logger.Debug("Message queue {0}: preprocess notification removed ({1})", ToString(), bus.Endpoint);
                }
            }

            // Checked after the first lock is released. The processor is stopped once no item
            // processor is left, and started again if another registration came in meanwhile.
            if (RegisteredSubscriberCount == 0)
            {
                ReleasePublisherThread();
                lock (syncObj)
                {
                    if (_registeredSubscriber.Count > 0)
                        CreatePublisherThread();
                }
            }
        }

        /// <summary>
        /// Example: with the queue [High, High, Normal], a new High item counts 2 High items and is
        /// inserted at index 2. It ends up behind the existing High items but before Normal. Any
        /// other priority, or an empty queue, appends at the end.
        /// </summary>
        public virtual void Enqueue(IMessageQueueItem item)
        {
            // Preprocessors run first. If one of them asks to ignore the item, it is dropped
            // without an append log.
            if (PreprocessMessage(item))
                return;

            if (string.IsNullOrEmpty(item.ReceiverEndpoint))
            {
                // The text is built inside a lambda, so NLog only formats it when trace logging is
                // enabled.
                _logger.Trace(() => string.Format("Message queue {0}: endpoint {1} appends new item with priority {2} ({3})", ToString(), item.SenderEndpoint, item.Priority, item.Message));
            }
            else
            {
                _logger.Trace(() => string.Format("Message queue {0}: endpoint {1} appends new item with priority {2} for receiver {3} ({4})", ToString(), item.SenderEndpoint, item.Priority, item.ReceiverEndpoint, item.Message));
            }
            lock (_messageQueue)
            {
                if (item.Priority.Equals(Priority.High) && _messageQueue.Any())
                {
                    var firstNonHighPriorityIndex = _messageQueue.Count(itm => itm.Priority.Equals(Priority.High));
                        _messageQueue.Insert(firstNonHighPriorityIndex, item);
                        return;
                }
                
                _messageQueue.Add(item);
            }
        }

        /// <summary>
        /// Puts the item at the front regardless of priority, so it is taken next, even ahead of
        /// High items.
        /// </summary>
        public virtual void Prepend(IMessageQueueItem item)
        {
            if (PreprocessMessage(item))
                return;

            if (string.IsNullOrEmpty(item.ReceiverEndpoint))
            {
                _logger.Trace(() => string.Format("Message queue {0}: endpoint {1} prepends new item ({2})", ToString(), item.SenderEndpoint, item.Message));
            }
            else
            {
                _logger.Trace(() => string.Format("Message queue {0}: endpoint {1} prepends new item for receiver {2} ({3})", ToString(), item.SenderEndpoint, item.ReceiverEndpoint, item.Message));
            }
            lock (_messageQueue)
            {
                if (_messageQueue.Any())
                    _messageQueue.Insert(0, item);
                else
                    _messageQueue.Add(item);
            }
        }
        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Subscribers are copied under syncObj and called outside the lock. A subscriber can
        /// therefore register or unregister during delivery without blocking on the lock or
        /// changing this pass.
        /// </summary>
        protected virtual void ProcessQueueItem(IMessageQueueItem currentQueueItem)
        {
            if (currentQueueItem == null)
                return;

            IItemProcessor[] subscribers;
            lock (syncObj)
            {
                subscribers = _registeredSubscriber.ToArray();
            }

            for (int i = 0; i < subscribers.Count(); i++)
            {
                ProcessQueueItem(subscribers[i], currentQueueItem);
            }
        }

        /// <summary>
        /// Catches and logs per subscriber, so one failing subscriber does not keep the item from
        /// the subscribers after it.
        /// </summary>
        protected virtual void ProcessQueueItem(IItemProcessor processor, IMessageQueueItem currentQueueItem)
        {
            try
            {
                processor.ProcessQueueItem(currentQueueItem);
            }
            catch (Exception ex)
            {
                _logger.FatalException(
                    string.Format(
                        "Message queue {0}: Error in publisher thread (ProcessQueueItem) [ServiceBus: {1} - Message: {2}]: {3} - {4}",
                        ToString(), processor.Endpoint, currentQueueItem.Message, ex.GetType(), ex.Message), ex);
            }
        }

        protected virtual void OnIdle()
        {
            IIdleNotification[] listener;
            lock (syncObj)
            {
                listener = _registeredIdleNotifications.ToArray();
            }

            for (int i = 0; i < listener.Count(); i++)
            {
                listener[i].OnIdle();
            }
        }

        /// <summary>
        /// Only trace notifications with IsActive set take part. handled is passed by reference
        /// through all of them in order, so a later one sees, and can change, what an earlier one
        /// set. The final value decides whether the item is skipped.
        /// </summary>
        protected virtual bool OnProcessing(IMessageQueueItem currentQueueItem)
        {
            if (currentQueueItem == null)
                return false;

            ITraceNotification[] listener;
            lock (syncObj)
            {
                listener = _registeredTraceNotifications.Where(item => item.IsActive).ToArray();
            }

            var handled = false;
            if (listener.Length == 1)
            {
                // no need to create LINQ expression for faster delivery (okay, if both subscribers are active there is a minor impact);
                listener[0].Processing(currentQueueItem, ref handled);
            }
            else
            {
                for (int i = 0; i < listener.Count(); i++)
                {
                    listener[i].Processing(currentQueueItem, ref handled);
                }
            }

            return handled;
        }

        protected virtual void OnProcessed(IMessageQueueItem currentQueueItem)
        {
            if (currentQueueItem == null)
                return;

            ITraceNotification[] listener;
            lock (syncObj)
            {
                listener = _registeredTraceNotifications.Where(item => item.IsActive).ToArray();
            }

            if (listener.Length == 1)
            {
                // no need to create LINQ expression for faster delivery (okay, if both subscribers are active there is a minor impact);
                listener[0].Processed(currentQueueItem);
            }
            else
            {
                for (int i = 0; i < listener.Count(); i++)
                {
                    listener[i].Processed(currentQueueItem);
                }
            }
        }

        /// <summary>
        /// Starts the background process only when it exists and is not already running. Its thread
        /// name is "mq " plus the queue name.
        /// </summary>
        protected virtual void CreatePublisherThread()
        {
            if ((_backgroundProcess != null) &&
                (_backgroundProcess.State != BackgroundProcessState.Running))
            {
                _backgroundProcess.Start("mq " + Name);
                _logger.Debug("Message queue {0}: Publisher thread started", Name);
            }
        }

        /// <summary>
        /// Used by Dispose and when the last item processor unregisters.
        /// </summary>
        protected virtual void ReleasePublisherThread()
        {
            if (_backgroundProcess != null)
            {
                _backgroundProcess.Stop();
                _logger.Debug("Message queue {0}: Publisher thread terminated", Name);
            }
        }
        #endregion Protected methods

        #region Private methods

        /// <summary>
        /// Body handed to the background process: one pass, then a short sleep. A thread abort
        /// rethrown by ProcessMessages ends here after logging.
        /// </summary>
        private void Execute()
        {
            try
            {
                ProcessMessages();
            }
            catch (ThreadAbortException)
            {
                _logger.Debug("Message queue {0}: Publisher thread terminating", ToString());
            }
            finally
            {
                Thread.Sleep(SLEEP_THROTTLE_IN_MSEC);
            }
        }

        /// <summary>
        /// Removes and returns the front item under the item lock, or null when the queue is empty.
        /// </summary>
        private IMessageQueueItem GetNextQueueItem()
        {
            IMessageQueueItem queueItem = null;

            lock (_messageQueue)
            {
                if (_messageQueue.Count > 0)
                {
                    queueItem = _messageQueue[0];
                    _messageQueue.RemoveAt(0);
                }
            }

            return queueItem;
        }

        /// <summary>
        /// Locks the item list first, then syncObj; new code that needs both locks must take them
        /// in this order to avoid deadlock. Each preprocessor gets the live list and may change it.
        /// All preprocessors run, even after one has asked to ignore the item.
        /// </summary>
        private bool PreprocessMessage(IMessageQueueItem item)
        {
            bool ignore = false;
            lock (_messageQueue)
            {
                lock (syncObj)
                {
                    _registeredItemPreprocessors.ForEach(p =>
                    {
                        if (p.Execute(item, _messageQueue))
                            ignore = true;
                    });
                }
            }

            if (ignore)
                _logger.Trace(() => string.Format("Message queue {0}: Ignoring message from endpoint {1} ({2})", ToString(), item.SenderEndpoint, item.Message));

            return ignore;
        }
        #endregion Private methods
    }
}

/*
 * Connects one named endpoint to a named in-process message queue and dispatches queued messages
 * to typed handlers. All instances share one static dictionary of queues: each instance looks up
 * or creates its queue by name and registers itself with it. Send and Reply wrap payloads into
 * queue items stamped with this endpoint. ProcessQueueItem, the IItemProcessor entry point,
 * filters each item by activity, receiver and origin, then runs the first matching handler while
 * the item sits on a stack that Reply reads. Routing subscriptions forward matching messages to
 * another bus and carry the chain of passed endpoints so replies can retrace it. Disposal
 * unregisters the bus and disposes the queue once it has no subscribers left.
 */
namespace Elronex.ServiceBus
{
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using Extensions;
  using Elronex.Library.Extensions;
  using Elronex.ServiceBus.Interface;
  using NLog;

  public class ServiceBus : IServiceBus, IItemProcessor
  {
    private static readonly NLog.Logger Logger = Elronex.Library.NLogManager.GetLogger(typeof(ServiceBus));
    /// <summary>
    /// Shared by every ServiceBus in the process and keyed by queue name, with a null name stored
    /// under the empty string. It is also locked explicitly, because look-up-then-add and
    /// unregister-then-remove must each happen as one step.
    /// </summary>
    private static readonly IDictionary<string, IMessageQueue> MessageQueues = new ConcurrentDictionary<string, IMessageQueue>();
    /// <summary>
    /// Guards _isActive and _waitForHandlers. _messageHandlers is guarded by locking on the list
    /// itself.
    /// </summary>
    private readonly object _localLockableObject = new object();
    /// <summary>
    /// Holds the items currently being handled by this bus. ProcessQueueItem pushes before calling
    /// a handler and pops afterwards, so nested processing sees its own item and Reply always
    /// answers the innermost one.
    /// </summary>
    private readonly Stack<IMessageQueueItem> _currentItems = new Stack<IMessageQueueItem>();
    private readonly List<MessageHandlerItem> _messageHandlers = new List<MessageHandlerItem>();

    /// <summary>
    /// Handlers added through SubscribePriorized. GetMessageHandlers checks them before any
    /// ordinary subscription, whatever the sender.
    /// </summary>
    private readonly List<MessageHandlerItemPriorized> _waitForHandlers =
      new List<MessageHandlerItemPriorized>();

    private IMessageQueue _messageQueue;
    private bool _isActive = true;
    private bool _disposed; // To detect redundant calls

    /// <summary>
    /// An empty queue name selects the queue stored under the empty-string key, which is shared by
    /// all buses created without a name.
    /// </summary>
    public ServiceBus(string nameOfEndpoint)
      : this(nameOfEndpoint, string.Empty)
    {
    }

    public ServiceBus(string nameOfEndpoint, bool isActive)
      : this(nameOfEndpoint, string.Empty, isActive)
    {
    }

    public ServiceBus(string nameOfEndpoint, string nameOfMessageQueue)
      : this(nameOfEndpoint, nameOfMessageQueue, new MessageQueueFactory(new Library.Threading.BackgroundFactory()))
    {
    }

    public ServiceBus(string nameOfEndpoint, string nameOfMessageQueue, bool isActive)
      : this(nameOfEndpoint, nameOfMessageQueue, new MessageQueueFactory(new Library.Threading.BackgroundFactory()), isActive)
    {
    }

    public ServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory)
      : this(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, true)
    {
    }

    /// <summary>
    /// IgnoreOwnedMessages starts as true, so by default a bus does not handle broadcasts it sent
    /// or forwarded itself.
    /// </summary>
    public ServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, bool isActive)
    {
      IsActive = isActive;
      IgnoreOwnedMessages = true;
      Endpoint = nameOfEndpoint;
      // Holding the dictionary lock across lookup and Register keeps a concurrent Dispose from
      // removing and disposing the queue between those two calls.
      lock (MessageQueues)
      {
        _messageQueue = GetMessageQueueByName(messageQueueFactory, nameOfMessageQueue);
        _messageQueue.Register(this);
      }
    }

    /// <summary>
    /// The finalizer takes the same path as Dispose, so an undisposed bus is still unregistered
    /// from its queue when collected.
    /// </summary>
    ~ServiceBus() {
      Dispose(false);
    }

    public IMessageQueue MessageQueue
    {
      get { return _messageQueue; }
    }

    public string AttachedMessageQueueName
    {
      get { return MessageQueue.Name; }
    }

    public bool IsActive
    {
      get
      {
        lock (_localLockableObject)
        {
          return _isActive;
        }
      }
      set
      {
        lock (_localLockableObject)
        {
          _isActive = value;
        }
      }
    }

    public bool IgnoreOwnedMessages { get; protected set; }

    public string Endpoint { get; private set; }

    /// <summary>
    /// Builds a new Message wrapper around this bus on every access.
    /// </summary>
    public IServiceBusMessage Message
    {
      get { return new Message(this); }
    }

    /// <summary>
    /// StackFrame(1) is the caller's frame. A call from a method of MyApp.Worker therefore creates
    /// a bus whose endpoint is "MyApp.Worker", on the default queue.
    /// </summary>
    public static IServiceBus GetCurrentClassServiceBus() {
      return new ServiceBus(new StackFrame(1, false).GetMethod().DeclaringType.FullName);
    }

    public static IServiceBus GetCurrentClassServiceBus(string nameOfMessageQueue) {
      return new ServiceBus(new StackFrame(1, false).GetMethod().DeclaringType.FullName, nameOfMessageQueue);
    }

    public override string ToString()
    {
      return string.Format("{0} @ {1}", Endpoint, AttachedMessageQueueName);
    }

    public IMessageQueueItem Send(object message)
    {
      return Send(message, Priority.Default);
    }

    /// <summary>
    /// A MessageQueueItem passed as the message is sent as it is, keeping its own sender, receiver
    /// and priority. Any other object is wrapped, and only then is the priority argument applied.
    /// </summary>
    public IMessageQueueItem Send(object message, Priority priority)
    {
      var item
        = message as MessageQueueItem
          ??
          new MessageQueueItem
            {
              SenderEndpoint = Endpoint,
              Message = message,
              Priority = priority
            };
      Send(item, priority);
      return item;
    }

    /// <summary>
    /// Only meaningful inside a handler: the target is the sender of the item on top of
    /// _currentItems. A null response sends nothing and returns null.
    /// </summary>
    public IMessageQueueItem Reply(object response)
    {
      if (response == null)
        return null;
      if (!_currentItems.Any())
        throw new NullReferenceException("Unknown receiver of reply message");

      IMessageQueueItem receivedItem = _currentItems.Peek();
      var multipleRoutingMessageQueueItem = receivedItem as MessageQueueItem;
      MessageQueueItem item;
      // If the received item passed through more than one sending endpoint, the reply carries all
      // of them except the last as RoutingEndpoints. For example, three passed endpoints keep the
      // first two, and each routing hop then peels one off on the way back.
      if (multipleRoutingMessageQueueItem == null ||
          multipleRoutingMessageQueueItem.PassedSendingEndpoints.Count() <= 1)
      {
        item = new MessageQueueItem
               {
                 SenderEndpoint = Endpoint,
                 Message = response,
                 ReceiverEndpoint = receivedItem.SenderEndpoint
               };
      }
      else
      {
        item = new MessageQueueItemRouting
               {
                 SenderEndpoint = Endpoint,
                 Message = response,
                 ReceiverEndpoint = receivedItem.SenderEndpoint,
                 RoutingEndpoints = multipleRoutingMessageQueueItem.PassedSendingEndpoints.Take(
                   multipleRoutingMessageQueueItem.PassedSendingEndpoints.Count() - 1)
               };
      }
      // Goes through Send(object), which recognises the item as a MessageQueueItem and does not
      // wrap it again.
      Send(item);
      return item;
    }

    /// <summary>
    /// Keeps one entry per message type and sender. Subscribing again for the same pair replaces
    /// the action instead of adding a second one. The sender may contain '*' wildcards, which are
    /// resolved by IsMatchingEndpoint.
    /// </summary>
    public IServiceBus Subscribe<TMessage>(string senderEndpoint, Action<IMessageArgs, TMessage> handler)
      where TMessage : class
    {
      if (string.IsNullOrEmpty(senderEndpoint))
        throw new ArgumentNullException("senderEndpoint");
      if (handler == null)
        throw new ArgumentNullException("handler");

      lock (_messageHandlers)
      {
        MessageHandlerItem existingItem = _messageHandlers.FirstOrDefault(item => (item.MessageType == typeof(TMessage))
                                                                                  && (item.SenderEndpoint == senderEndpoint));
        if (existingItem == null)
        {
          existingItem = new MessageHandlerItem { MessageType = typeof(TMessage), SenderEndpoint = senderEndpoint};
          _messageHandlers.Add(existingItem);
        }
        // The cast cannot fail during dispatch, because GetMessageHandlers only returns handlers
        // whose MessageType the message is an instance of.
        existingItem.Action = (args, x) => handler(args, (TMessage) x);
      }
      Logger.Trace("Endpoint {0} subscribes message {1} from sender {2}", Endpoint, typeof(TMessage), senderEndpoint);
      return this;
    }

    /// <summary>
    /// Stores the handler with a null SenderEndpoint, meaning any sender. Such entries are ordered
    /// after sender-specific matches during dispatch.
    /// </summary>
    public IServiceBus Subscribe<TMessage>(Action<IMessageArgs, TMessage> handler)
      where TMessage : class
    {
      if (handler == null)
        throw new ArgumentNullException("handler");

      lock (_messageHandlers)
      {
        MessageHandlerItem existingItem = _messageHandlers.FirstOrDefault(item => (item.MessageType == typeof(TMessage))
                                                                                  && (item.SenderEndpoint == null));
        if (existingItem == null)
        {
          existingItem = new MessageHandlerItem { MessageType = typeof(TMessage) };
          _messageHandlers.Add(existingItem);
        }
        existingItem.Action = (args, x) => handler(args, (TMessage)x);
      }
      Logger.Trace("Endpoint {0} subscribes message {1}", Endpoint, typeof(TMessage));
      return this;
    }

    /// <summary>
    /// A routing subscription: matching messages are not handled here but re-sent through
    /// receiverServiceBus. Only a subscription to this same instance is rejected.
    /// </summary>
    public IServiceBus Subscribe<TMessage>(string senderEndpoint, IServiceBus receiverServiceBus)
      where TMessage : class
    {
      if (string.IsNullOrEmpty(senderEndpoint))
        throw new ArgumentNullException("senderEndpoint");
      if (receiverServiceBus == null)
        throw new ArgumentNullException("receiverServiceBus");
      if (receiverServiceBus == this)
        throw new ArgumentException("cyclic subscription not allowed");
          
      lock (_messageHandlers)
      {
        // Only routing entries are searched, so a plain handler for the same type and sender is a
        // separate entry; dispatch uses whichever comes first.
        MessageHandlerItemRouting existingItem = _messageHandlers
          .OfType<MessageHandlerItemRouting>()
          .FirstOrDefault(
            item => item.Receiver == receiverServiceBus && item.MessageType == typeof(TMessage)
                    && (item.SenderEndpoint == senderEndpoint));
        if (existingItem == null)
        {
          var item = new MessageHandlerItemRouting
                       {MessageType = typeof(TMessage), Receiver = receiverServiceBus, SenderEndpoint = senderEndpoint};
          _messageHandlers.Add(item);
          existingItem = item;
        }
        // Builds a new item for the receiver that carries this message's passed endpoints. With
        // routing args, the last routing endpoint becomes the receiver and the rest are kept. For
        // example, [A, B, C] gives receiver C with routing [A, B], and [A] gives a plain item
        // addressed to A.
        existingItem.Action = (args, x) =>
                              {
                                var multipleRoutingMessageArgsRouting = args as MessageArgsRouting;
                                MessageQueueItem item;
                                if (multipleRoutingMessageArgsRouting == null)
                                {
                                  // Without routing args no receiver is set, so the forwarded item
                                  // is a broadcast on the receiver's queue.
                                  item = new MessageQueueItem(true, ((MessageArgs)args).PassedSendingEndpoints);
                                }
                                else
                                {
                                  if (multipleRoutingMessageArgsRouting.RoutingEndpoints.Count() > 1)
                                  {
                                    item = new MessageQueueItemRouting(true, ((MessageArgs)args).PassedSendingEndpoints)
                                           {
                                             ReceiverEndpoint =
                                               multipleRoutingMessageArgsRouting.RoutingEndpoints.LastOrDefault(),
                                             RoutingEndpoints =
                                               multipleRoutingMessageArgsRouting.RoutingEndpoints.Take(
                                                 multipleRoutingMessageArgsRouting.RoutingEndpoints.Count() - 1)
                                           };
                                  }
                                  else
                                  {
                                    item = new MessageQueueItem(true, ((MessageArgs)args).PassedSendingEndpoints)
                                           {
                                             ReceiverEndpoint =
                                               multipleRoutingMessageArgsRouting.RoutingEndpoints.FirstOrDefault()
                                           };
                                  }
                                }
                                // Id, timestamp and source are copied so the forwarded item keeps
                                // the identity of the original message.
                                item.Id = args.Id;
                                item.TimestampUtc = args.TimestampUtc;
                                item.Message = x;
                                item.SourceEndpoint = args.Source;
                                // The sender becomes the receiving bus's endpoint, so a Reply to
                                // the forwarded item is addressed back through that bus.
                                item.SenderEndpoint = existingItem.Receiver.Endpoint;
                                existingItem.Receiver.Send(item);
                              };
      }
      Logger.Trace("Endpoint {0} subscribes message {1} for routing ({2} -> {3})", Endpoint, typeof(TMessage),
                   senderEndpoint, receiverServiceBus.Endpoint);
      return this;
    }

    /// <summary>
    /// Same forwarding as the sender-specific overload, for messages from any sender. This variant
    /// also copies the priority and sends with it.
    /// </summary>
    public IServiceBus Subscribe<TMessage>(IServiceBus receiverServiceBus)
      where TMessage : class
    {
      if (receiverServiceBus == null)
        throw new ArgumentNullException("receiverServiceBus");
      if (receiverServiceBus == this)
        throw new ArgumentException("cyclic subscription not allowed");
      
      lock (_messageHandlers)
      {
        MessageHandlerItemRouting existingItem = _messageHandlers
          .OfType<MessageHandlerItemRouting>()
          .FirstOrDefault(
            item => item.Receiver == receiverServiceBus && (item.MessageType == typeof(TMessage)
                                                                                       && (item.SenderEndpoint == null)));
        if (existingItem == null)
        {
          var item = new MessageHandlerItemRouting { MessageType = typeof(TMessage), Receiver = receiverServiceBus };
          _messageHandlers.Add(item);
          existingItem = item;
        }
        existingItem.Action = (args, x) =>
        {
          var multipleRoutingMessageArgsRouting = args as MessageArgsRouting;
          MessageQueueItem item;
          if (multipleRoutingMessageArgsRouting == null)
          {
            item = new MessageQueueItem(true, ((MessageArgs)args).PassedSendingEndpoints);
          }
          else
          {
            if (multipleRoutingMessageArgsRouting.RoutingEndpoints.Count() > 1)
            {
              item = new MessageQueueItemRouting(true, ((MessageArgs)args).PassedSendingEndpoints)
              {
                ReceiverEndpoint =
                  multipleRoutingMessageArgsRouting.RoutingEndpoints.LastOrDefault(),
                RoutingEndpoints =
                  multipleRoutingMessageArgsRouting.RoutingEndpoints.Take(
                    multipleRoutingMessageArgsRouting.RoutingEndpoints.Count() - 1)
              };
            }
            else
            {
              item = new MessageQueueItem(true, ((MessageArgs)args).PassedSendingEndpoints)
              {
                ReceiverEndpoint =
                  multipleRoutingMessageArgsRouting.RoutingEndpoints.FirstOrDefault()
              };
            }
          }
          item.Id = args.Id;
          item.TimestampUtc = args.TimestampUtc;
          item.Message = x;
          item.SourceEndpoint = args.Source;
          item.SenderEndpoint = existingItem.Receiver.Endpoint;
          item.Priority = args.Priority;
          existingItem.Receiver.Send(item, item.Priority);
        };
      }
      Logger.Trace("Endpoint {0} subscribes message {1} for routing (-> {2})", Endpoint, typeof(TMessage),
                   receiverServiceBus.Endpoint);
      return this;
    }

    /// <summary>
    /// Removes plain and routing entries alike, but only where the sender string is exactly equal,
    /// so a wildcard subscription is removed only by passing the same pattern. ToList copies the
    /// matches first so the list can be modified inside the loop.
    /// </summary>
    public void UnSubscribe<TMessage>(string senderEndpoint) 
      where TMessage : class
    {
      lock (_messageHandlers)
      {
        foreach (MessageHandlerItem item in _messageHandlers.Where(item => item.SenderEndpoint == senderEndpoint
                                                                           && item.MessageType == typeof(TMessage))
          .ToList())
        {
          Logger.Trace("Endpoint {0} unsubscribes message {1} from sender {2}", Endpoint, item.MessageType,
            senderEndpoint);
          _messageHandlers.Remove(item);
        }
      }
    }

    /// <summary>
    /// Removes every entry of this type regardless of sender or routing receiver. Priorized
    /// handlers are not affected.
    /// </summary>
    public void UnSubscribe<TMessage>() 
      where TMessage : class
    {
      lock (_messageHandlers)
      {
        foreach (MessageHandlerItem item in _messageHandlers.Where(item => item.MessageType == typeof (TMessage)).ToList())
        {
          Logger.Trace("Endpoint {0} unsubscribes message {1}", Endpoint, typeof(TMessage));
          _messageHandlers.Remove(item);
        }
      }
    }

    /// <summary>
    /// Clears ordinary and routing subscriptions. Handlers in _waitForHandlers stay registered.
    /// </summary>
    public void UnSubscribe()
    {
      lock (_messageHandlers)
      {
        Logger.Trace("Endpoint {0} unsubscribes all messages (count:{1})", Endpoint, _messageHandlers.Count);
        _messageHandlers.Clear();
      }
    }

    /// <summary>
    /// Removes routing entries to this receiver for the type, whatever sender they were bound to.
    /// </summary>
    public void UnSubscribe<TMessage>(IServiceBus receiverServiceBus) 
      where TMessage : class
    {
      lock (_messageHandlers)
      {
        foreach (MessageHandlerItemRouting item in _messageHandlers
          .OfType<MessageHandlerItemRouting>()
          .Where(item => item.Receiver == receiverServiceBus && item.MessageType == typeof(TMessage))
          .ToList())
        {
          Logger.Trace("Endpoint {0} unsubscribes message {1} for routing (-> {2})", Endpoint, item.MessageType,
            receiverServiceBus.Endpoint);
          _messageHandlers.Remove(item);
        }
      }
    }

    /// <summary>
    /// Returns true only if a handler ran. An inactive bus, an item addressed to another endpoint,
    /// or an ignored own message all return false without touching the stack.
    /// </summary>
    public bool ProcessQueueItem(IMessageQueueItem currentQueueItem)
    {
      bool processed = false;
      if (!IsActive)
        return processed;  
      if (!IsProcessableReceiver(currentQueueItem.ReceiverEndpoint))
        return processed;
      // Example: bus "A" broadcasts, so ReceiverEndpoint is null. The queue offers the item back
      // to A, IsSameEndpoint is true, and null differs from "A", so the item is skipped. An item
      // explicitly addressed to "A" is still handled.
      if (IgnoreOwnedMessages && IsSameEndpoint(currentQueueItem) && (currentQueueItem.ReceiverEndpoint != Endpoint))
        return processed;

      IEnumerable<MessageHandlerItem> messageHandlers = GetMessageHandlers(currentQueueItem);

      // Pushed before the handler runs so Reply can find the item. Popping in finally keeps a
      // throwing handler from leaving a stale entry behind.
      _currentItems.Push(currentQueueItem);
      try
      {
        // Only the first handler runs, in the order built by GetMessageHandlers: priorized, then
        // sender-matched, then any-sender.
        MessageHandlerItem messageHandler = messageHandlers.FirstOrDefault();
        if (messageHandler != null)
        {
          IMessageArgs args = CreateMessageArgs(currentQueueItem);
          processed = true;
          Logger.Trace("Endpoint {0} invokes handler [{1}] for message {2}", Endpoint, messageHandler,
            currentQueueItem.Message);
          messageHandler.Action(args, currentQueueItem.Message);
          // If the args implement IMessageHandling, the handler may have asked for the item to be
          // queued again; see PostProcessMessageHandlingArgs.
          PostProcessMessageHandlingArgs(args as IMessageHandling, currentQueueItem);
        }
      }
      finally
      {
        _currentItems.Pop();
      }
      return processed;
    }

    public virtual void Dispose()
    {
      Dispose(true);
    }

    /// <summary>
    /// An inactive bus drops the item with a warning instead of queuing it.
    /// </summary>
    internal void Send(MessageQueueItem itemToSend, Priority priority)
    {
      if (!IsActive)
      {
        Logger.Warn("Sending rejected - service bus not active. Dropping message: {0}", itemToSend.Message);
        return;
      }
      // Items with LockedProperties, such as forwarded ones, keep their sender and source.
      // Otherwise the sender comes from RedirectSenderEndpointName, and the source falls back to
      // that sender when unset.
      if (!itemToSend.LockedProperties)
      {
        itemToSend.SenderEndpoint = RedirectSenderEndpointName(itemToSend);
        itemToSend.SourceEndpoint = itemToSend.SourceEndpoint ?? itemToSend.SenderEndpoint;
      }
      // Each bus that sends an item appends its endpoint. IsSameEndpoint, Reply routing and
      // SkipCurrentSubscriber all rely on this list.
      itemToSend.AddSendingEndpoint(Endpoint);
      // After Dispose, _messageQueue is null and the item is not enqueued.
      if (_messageQueue != null)
        _messageQueue.Enqueue(itemToSend);
    }

    internal bool IsMessageQueueContext()
    {
      return _messageQueue.IsCurrentContext();
    }

    /// <summary>
    /// Only the concrete MessageQueue type supports this; for other IMessageQueue implementations
    /// the call does nothing.
    /// </summary>
    internal void ProcessMessages() {
      
      var messageQueue = _messageQueue as MessageQueue;
      if (messageQueue != null)
        messageQueue.ProcessMessages();
    }

    /// <summary>
    /// The returned Id is the key for UnsubscribePriorized. Several priorized handlers for one type
    /// may coexist; the earliest added matching one wins.
    /// </summary>
    internal long SubscribePriorized<TMessage>(Action<IMessageArgs, TMessage> handler) where TMessage : class
    {
      if (handler == null)
        throw new ArgumentNullException("handler");

      var messageHandlerItemPriorized = new MessageHandlerItemPriorized
                                      {
                                        MessageType = typeof(TMessage), 
                                        Action = (args, x) => handler(args, (TMessage)x)
                                      };
      lock (_localLockableObject)
      {
        _waitForHandlers.Add(messageHandlerItemPriorized);
      }
      Logger.Trace("Endpoint {0} priorizes message {1}", Endpoint, typeof(TMessage));
      return messageHandlerItemPriorized.Id;
    }

    /// <summary>
    /// TMessage appears only in log output; removal is by Id alone, and an unknown Id is only
    /// logged as a warning.
    /// </summary>
    internal void UnsubscribePriorized<TMessage>(long messageHandlerId)
    {
      lock (_localLockableObject)
      {
        MessageHandlerItemPriorized handlerItem = _waitForHandlers.FirstOrDefault(i => i.Id.Equals(messageHandlerId));
        if (handlerItem != null)
        {
          _waitForHandlers.Remove(handlerItem);
          Logger.Trace("Endpoint {0} unpriorizes message [Id:{1} / Type:{2}]", Endpoint, messageHandlerId, typeof(TMessage));
        }
        else
        {
          Logger.Warn("Endpoint {0} unable to unpriorizes message (id not found) [Id:{1} / Type:{2}]", Endpoint, messageHandlerId, typeof(TMessage));
        }
      }
    }

    /// <summary>
    /// IsFor becomes Me when the item is addressed to this endpoint, Other for another non-empty
    /// receiver, and All for a broadcast. With the base IsProcessableReceiver, Other is never
    /// reached, because such items are filtered out first.
    /// </summary>
    protected virtual IMessageArgs CreateMessageArgs(IMessageQueueItem currentQueueItem)
    {
      MessageArgs args = currentQueueItem is MessageQueueItemRouting
                           ? new MessageArgsRouting
                               {
                                 RoutingEndpoints = ((MessageQueueItemRouting) currentQueueItem).RoutingEndpoints
                               }
                           : new MessageArgs();
      args.Id = currentQueueItem.Id;
      args.TimestampUtc = currentQueueItem.TimestampUtc;
      args.Source = currentQueueItem.SourceEndpoint;
      args.Sender = currentQueueItem.SenderEndpoint;
      args.Receiver = currentQueueItem.ReceiverEndpoint;
      // Items that are not MessageQueueItem have no passed-endpoint history, so an empty sequence
      // is used.
      args.PassedSendingEndpoints = currentQueueItem is MessageQueueItem
                                      ? ((MessageQueueItem) currentQueueItem).PassedSendingEndpoints
                                      : Enumerable.Empty<string>();
      args.Priority = currentQueueItem.Priority;
      if (currentQueueItem.ReceiverEndpoint == Endpoint)
      {
        args.IsFor = Receiver.Me;
      }
      else if (!string.IsNullOrEmpty(currentQueueItem.ReceiverEndpoint))
      {
        args.IsFor = Receiver.Other;
      }
      else
      {
        args.IsFor = Receiver.All;
      }
      return args;
    }

    /// <summary>
    /// For a MessageQueueItem, the passed-endpoint list replaces the source/sender test rather than
    /// adding to it. An item whose source is this endpoint but whose list lacks it counts as not
    /// our own.
    /// </summary>
    protected virtual bool IsSameEndpoint(IMessageQueueItem item)
    {
      bool isSameEndpoint = Endpoint.Equals(item.SourceEndpoint) || Endpoint.Equals(item.SenderEndpoint);
      var queueItemMultipleRouting = item as MessageQueueItem;
      if (queueItemMultipleRouting != null)
        isSameEndpoint = queueItemMultipleRouting.PassedSendingEndpoints.Contains(Endpoint);
      return isSameEndpoint;
    }

    protected virtual bool IsProcessableReceiver(string receiverEndpoint)
    {
      // A null or empty receiver means broadcast, so every bus on the queue may handle it.
      return string.IsNullOrEmpty(receiverEndpoint) || receiverEndpoint.Equals(Endpoint);
    }

    /// <summary>
    /// Hook for subclasses to set the sender name. The base version always stamps this bus's own
    /// endpoint.
    /// </summary>
    protected virtual string RedirectSenderEndpointName(IMessageQueueItem item)
    {
      return Endpoint;
    }

    /// <summary>
    /// Setting _disposed first makes repeated calls, including one from the finalizer after an
    /// explicit Dispose, do nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (_disposed)
        return;

      _disposed = true;
      Logger.Debug("Disposing endpoint: {0}", Endpoint);

      // Same lock as the constructor, so unregistering, the subscriber count check and removal
      // from the shared dictionary form one step. The next bus asking for this name then creates a
      // fresh queue.
      lock (MessageQueues)
      if (_messageQueue != null)
      {
        _messageQueue.Unregister(this);
        if (_messageQueue.RegisteredSubscriberCount == 0)
        {
          MessageQueues.Remove(_messageQueue.Name ?? string.Empty);
          Logger.Debug("Disposing message queue: {0}", _messageQueue);
          _messageQueue.Dispose();
        }
        _messageQueue = null;
      }
    }

    /// <summary>
    /// Turns a handler typed on TDerived into one typed on TBase. Identical types compile as they
    /// are; otherwise the compiled lambda converts the message to TDerived and invokes the source
    /// expression.
    /// </summary>
    private static Action<IMessageArgs, TBase> CastArgumentx<TBase, TDerived>(
      System.Linq.Expressions.Expression<Action<IMessageArgs, TDerived>> source) where TDerived : TBase
    {
      if (typeof(TDerived) == typeof(TBase))
      {
        return (Action<IMessageArgs, TBase>)(Delegate)source.Compile();
      }

      var args = System.Linq.Expressions.Expression.Parameter(typeof(IMessageArgs), "args");
      var messageInstance = System.Linq.Expressions.Expression.Parameter(typeof(TBase), "message");
      var newSource = System.Linq.Expressions.Expression.Lambda<Action<IMessageArgs, TBase>>(System.Linq.Expressions.Expression.Invoke(source, args, System.Linq.Expressions.Expression.Convert(messageInstance, typeof(TDerived))), args, messageInstance);
      return newSource.Compile();
    }

    /// <summary>
    /// A null handling object, or ReEnqueueAt.Dispose, leaves the item consumed. Any value other
    /// than Bottom or Top falls through with no re-enqueue when the queue is a MessageQueue.
    /// </summary>
    private void PostProcessMessageHandlingArgs(IMessageHandling messageHandling, IMessageQueueItem currentQueueItem)
    {
      if (messageHandling == null || messageHandling.ReEnqueueAt == ReEnqueueAt.Dispose)
        return;

      // Adding this endpoint to the passed list makes IsSameEndpoint true for this bus, so with
      // IgnoreOwnedMessages set it skips the re-queued broadcast and lets other subscribers take
      // it.
      if (messageHandling.SkipCurrentSubscriber)
      {
        var item = currentQueueItem as MessageQueueItem;
        if ((item != null) && (!item.PassedSendingEndpoints.Contains(Endpoint)))
          item.AddSendingEndpoint(Endpoint);
      }

      var messageQueue = _messageQueue as MessageQueue;
      // Prepend exists only on the concrete MessageQueue, so any other queue implementation always
      // appends at the end.
      if (null == messageQueue || (messageHandling.ReEnqueueAt == ReEnqueueAt.Bottom))
      {
        _messageQueue.Enqueue(currentQueueItem);
        return;
      }
      if (messageHandling.ReEnqueueAt == ReEnqueueAt.Top)
      {
        messageQueue.Prepend(currentQueueItem);
        return;
      }
    }

    /// <summary>
    /// The lock is re-entrant, so calling this from the constructor, which already holds it, is
    /// allowed. The factory receives the name as given, possibly null, while the dictionary key
    /// uses "" instead.
    /// </summary>
    private IMessageQueue GetMessageQueueByName(IMessageQueueFactory messageQueueFactory, string nameOfMessageQueue)
    {
      lock (MessageQueues)
      {
        IMessageQueue messageQueue;
        if (!MessageQueues.TryGetValue(nameOfMessageQueue ?? string.Empty, out messageQueue))
        {
          MessageQueues.Add(nameOfMessageQueue ?? string.Empty,
            (messageQueue = messageQueueFactory.CreateMessageQueue(nameOfMessageQueue, Logger)));
        }
        return messageQueue;
      }
    }

    private IEnumerable<MessageHandlerItem> GetMessageHandlers(IMessageQueueItem currentQueueItem)
    {
      lock (_localLockableObject)
      {
        // A priorized handler whose type the message is an instance of wins outright and is
        // returned alone.
        if (_waitForHandlers.Any(i => i.MessageType.IsInstanceOfType(currentQueueItem.Message)))
          return new List<MessageHandlerItem> { _waitForHandlers.First(i => i.MessageType.IsInstanceOfType(currentQueueItem.Message)) };
      }

      lock (_messageHandlers)
      {
        // Candidate types run in this order: the exact type, its interfaces, then the types from
        // BaseTypes(). Join keeps that outer order. For a Foo implementing IBar, a Foo handler
        // therefore comes before an IBar handler.
        Type messageType = currentQueueItem.Message.GetType();
        // ReSharper disable once AccessToModifiedClosure
        var messageHandlerList = new[] {messageType}.Concat(messageType.GetInterfaces()).Concat(messageType.BaseTypes())
          .Join(_messageHandlers, type => type, handler => handler.MessageType, (type, handler) => new {type, handler})
          .Where(i => i.handler.MessageType.IsInstanceOfType(currentQueueItem.Message))
          .Select(i => i.handler).ToList();
        // Handlers whose sender matches come before any-sender ones. A null-sender handler can
        // appear in both parts when the item's sender is also null; only the first element is
        // used.
        return
          messageHandlerList.Where(item => IsMatchingEndpoint(item, currentQueueItem))
            .Concat(messageHandlerList.Where(item => string.IsNullOrEmpty(item.SenderEndpoint)))
            .ToList();
      }
    }

    /// <summary>
    /// Exact equality, including both null, matches first. After that, a null on either side never
    /// matches.
    /// </summary>
    private static bool IsMatchingEndpoint(MessageHandlerItem item, IMessageQueueItem currentQueueItem)
    {
      if (item.SenderEndpoint == currentQueueItem.SenderEndpoint)
        return true;
      if (item.SenderEndpoint == null)
        return false;
      if (currentQueueItem.SenderEndpoint == null)
        return false;
      // "*x*" means contains x. A lone "*" yields an empty middle (Take(-1) is empty), so it
      // matches any non-null sender.
      if (item.SenderEndpoint.StartsWith("*") && item.SenderEndpoint.EndsWith("*"))
      {
        return currentQueueItem.SenderEndpoint.Contains(new string(item.SenderEndpoint.Skip(1).Take(item.SenderEndpoint.Length - 2).ToArray()));

      }
      // "*Worker" matches any sender ending in "Worker", such as "App.Worker".
      if (item.SenderEndpoint.StartsWith("*"))
      {
        return currentQueueItem.SenderEndpoint.EndsWith(new string(item.SenderEndpoint.Skip(1).ToArray()));
      }
      // "App.*" matches any sender starting with "App.".
      if (item.SenderEndpoint.EndsWith("*"))
      {
        return currentQueueItem.SenderEndpoint.StartsWith(new string(item.SenderEndpoint.Take(item.SenderEndpoint.Length - 1).ToArray()));
      }
      // Only the first and last segments are checked. "App.*.Svc" needs the prefix "App." and the
      // suffix ".Svc"; any middle segments of a pattern like "a*b*c" are ignored.
      if (item.SenderEndpoint.Contains("*"))
      {
        var split = item.SenderEndpoint.Split('*');
        return currentQueueItem.SenderEndpoint.StartsWith(split[0]) && currentQueueItem.SenderEndpoint.EndsWith(split[split.Count() - 1]);
      }
      return false;
    }

    private class MessageHandlerItem
    {
      public Type MessageType { get; set; }
      
      public string SenderEndpoint { get; set; }

      /// <summary>
      /// Receives the message as object. Subscribe wraps the typed handler in a cast to TMessage.
      /// </summary>
      public Action<IMessageArgs, object> Action { get; set; }

      public override string ToString()
      {
        return SenderEndpoint != null
                ? string.Format("{0}@{1}", MessageType, SenderEndpoint)
                : MessageType.ToString();
      }
    }

    private class MessageHandlerItemPriorized : MessageHandlerItem
    {
      /// <summary>
      /// One counter shared by all instances, starting at 0, so Ids do not repeat within one bus
      /// either.
      /// </summary>
      private static long _idGenerator;

      public MessageHandlerItemPriorized()
      {
        Id = _idGenerator++;
      }

      public long Id { get; private set; }
    }

    private class MessageHandlerItemRouting : MessageHandlerItem
    {
      /// <summary>
      /// The bus that matching messages are re-sent to.
      /// </summary>
      public IServiceBus Receiver { get; set; }
    }
  }
}

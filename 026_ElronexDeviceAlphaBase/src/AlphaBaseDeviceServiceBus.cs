/*
 * Pairs a hardware-facing AlphaBaseServiceBus with a second ServiceBus attached to the same
 * message queue, and presents both as one IAlphaBaseServiceBus. Caller subscriptions, sends and
 * replies go to the handler bus. The AlphaBase-specific Subscribe calls register message types on
 * the device bus, which queues them for the hardware. Initialize registers IAlphaBaseMessage on
 * the device bus for every instance. All member access except Send and Reply runs under one lock.
 * After Dispose both buses are null, so no member may be called.
 */
using Elronex.Device.AlphaBase.Messages;
using Elronex.ServiceBus;

using System;

namespace Elronex.Device.AlphaBase
{
  public class AlphaBaseDeviceServiceBus : IAlphaBaseServiceBus
  {
    private IAlphaBaseServiceBus _deviceBus;

    private IServiceBus _serviceBus;

    private readonly object _syncObj = new object();

    public AlphaBaseDeviceServiceBus(string serial, int index)
    {
      // A fresh GUID gives each wrapper its own queue name, and the handler bus then attaches to
      // the queue the device bus reports.
      string nameOfMessageQueue = Guid.NewGuid().ToString();
      _deviceBus = new AlphaBaseServiceBus("alphaService.device.alphaBase." + serial, nameOfMessageQueue, serial, index);
      Initialize(serial, _deviceBus);
    }

    public AlphaBaseDeviceServiceBus(string serial, int index, Contracts.IDevice device)
    {
      string nameOfMessageQueue = Guid.NewGuid().ToString();
      _deviceBus = new AlphaBaseServiceBus("alphaService.device.alphaBase." + serial, nameOfMessageQueue, serial, index, device);
      Initialize(serial, _deviceBus);
    }

    /// <summary>
    /// The supplied bus is owned from here on: Dispose disposes it together with the handler bus.
    /// </summary>
    public AlphaBaseDeviceServiceBus(string serial, IAlphaBaseServiceBus deviceServiceBus)
    {
      _deviceBus = deviceServiceBus;
      Initialize(serial, deviceServiceBus);
    }

    public void Dispose()
    {
      lock (_syncObj)
      {
        // The null checks make a second Dispose call a no-op.
        if (_deviceBus != null)
        {
          _deviceBus.Dispose();
          _deviceBus = null;
        }

        if (_serviceBus != null)
        {
          _serviceBus.Dispose();
          _serviceBus = null;
        }
      }
    }

    public string Endpoint
    {
      get
      {
        lock (_syncObj)
        {
          return _deviceBus.Endpoint;
        }
      }
    }

    public IServiceBusMessage Message
    {
      get
      {
        lock (_syncObj)
        {
          return _serviceBus.Message;
        }
      }
    }

    public string AttachedMessageQueueName
    {
      get
      {
        lock (_syncObj)
        {
          return _serviceBus.AttachedMessageQueueName;
        }
      }
    }

    public bool IsActive
    {
      get
      {
        lock (_syncObj)
        {
          return _deviceBus.IsActive;
        }
      }
      // Sets both buses so the handler bus and the device bus switch together, while the getter
      // reports only the device bus.
      set
      {
        lock (_syncObj)
        {
          _serviceBus.IsActive = value;
          _deviceBus.IsActive = value;
        }
      }
    }

    public IMessageQueueItem Send(object message)
    {
      return _serviceBus.Send(message);
    }
    #region IMessageQueueSubscriber Members

    public IMessageQueueItem Send(object message, Priority priority)
    {
      return _serviceBus.Send(message, priority);
    }

    public IMessageQueueItem Reply(object response)
    {
      return _serviceBus.Reply(response);
    }

    public IServiceBus Subscribe<TMessage>(string senderEndpoint, Action<IMessageArgs, TMessage> handler)
      where TMessage : class
    {
      lock (_syncObj)
      {
        _serviceBus.Subscribe(senderEndpoint, handler);
      }
      // Returns the wrapper rather than the inner bus, so chained calls stay on it.
      return this;
    }

    public IServiceBus Subscribe<TMessage>(Action<IMessageArgs, TMessage> handler) where TMessage : class
    {
      lock (_syncObj)
      {
        _serviceBus.Subscribe(handler);
      }
      return this;
    }

    public IServiceBus Subscribe<TMessage>(string senderEndpoint, IServiceBus serviceBus) where TMessage : class
    {
      lock (_syncObj)
      {
        _serviceBus.Subscribe<TMessage>(senderEndpoint, serviceBus);
      }
      return this;
    }

    public IServiceBus Subscribe<TMessage>(IServiceBus serviceBus) where TMessage : class
    {
      lock (_syncObj)
      {
        _serviceBus.Subscribe<TMessage>(serviceBus);
      }
      return this;
    }

    public void UnSubscribe<TMessage>(string senderEndpoint) where TMessage : class
    {
      lock (_syncObj)
      {
        // Removes the type from both buses; the receiverServiceBus overload below clears only the
        // handler bus.
        _serviceBus.UnSubscribe<TMessage>(senderEndpoint);
        ((IServiceBus)_deviceBus).UnSubscribe<TMessage>(senderEndpoint);
      }
    }

    public void UnSubscribe<TMessage>() where TMessage : class
    {
      lock (_syncObj)
      {
        _serviceBus.UnSubscribe<TMessage>();
        ((IServiceBus)_deviceBus).UnSubscribe<TMessage>();
      }
    }

    public void UnSubscribe()
    {
      lock (_syncObj)
      {
        _serviceBus.UnSubscribe();
        ((IServiceBus)_deviceBus).UnSubscribe();
      }
    }

    public void UnSubscribe<TMessage>(IServiceBus receiverServiceBus) where TMessage : class
    {
      lock (_syncObj)
      {
        _serviceBus.UnSubscribe<TMessage>(receiverServiceBus);
      }
    }

    #endregion

    #region IAlphaBaseServiceBus Members

    public IAlphaBaseServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class
    {
      lock (_syncObj)
      {
        // The device bus handler enqueues each received object of this type as an outgoing frame.
        _deviceBus.Subscribe<TMessage>(senderEndpoint);
      }
      return this;
    }

    public IAlphaBaseServiceBus Subscribe<TMessage>() where TMessage : class
    {
      lock (_syncObj)
      {
        _deviceBus.Subscribe<TMessage>();
      }
      return this;
    }

    private void Initialize(string serial, IServiceBus deviceServiceBus)
    {
      // Attaching to the device bus's queue name links the two buses. Initialize must therefore
      // run only after _deviceBus is set, and the Subscribe call below also needs it.
      _serviceBus = new ServiceBus.ServiceBus(
        "AlphaBasehandler_" + serial,
        deviceServiceBus.AttachedMessageQueueName);

      // Resolves to this class's IAlphaBaseServiceBus overload, so it registers on the device bus,
      // not on the handler bus.
      Subscribe<IAlphaBaseMessage>();
    }

    #endregion
  }
}

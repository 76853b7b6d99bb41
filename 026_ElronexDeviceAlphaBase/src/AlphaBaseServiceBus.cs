/*
 * Bridges the service bus to an AlphaBase box over a serial device, driven entirely by repeated
 * OnIdle calls. Subscribed message types are wrapped and queued. Each active poll sends an alive
 * frame every three seconds, then at most one queued frame once 100 ms have passed since the last
 * send, then receives one compound message and publishes its objects on the bus. Constructors
 * without a device create their own FTDI and AlphaBaseDevice and dispose them later; a supplied
 * device is opened but not disposed by this class directly. The serializer and deserializer share
 * one surrogate table that uses a CRC-16-CCITT checksum.
 */
using Elronex.Device.AlphaBase.Messages;
using Elronex.Device.Contracts;
using Elronex.Ftdi;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;

using NLog;

using System;
using System.Collections.Generic;

namespace Elronex.Device.AlphaBase
{
  public class AlphaBaseServiceBus : ServiceBus.ServiceBus, IIdleNotification, IMessageQueueSubscriber,
                                     IAlphaBaseServiceBus
  {
    #region constants
    private const int SLEEP_THROTTLE_IN_MSEC = 100;
    #endregion

    #region members
    private static readonly Logger Logger = NLogManager.GetLogger(typeof(AlphaBaseServiceBus));

    /// <summary>
    /// The same instance goes to both the serializer and the deserializer, so both directions use
    /// identical surrogates.
    /// </summary>
    private readonly SurrogateDictionary _surrogates = new SurrogateDictionary(new ChecksumCrc16Ccitt());

    protected ICommunication Communication { get; private set; }

    private IFtdi _ownFtdi;
    private IDevice _ownDevice;

    private readonly Queue<AlphaBaseMessage> _outgoingMessageQueue = new Queue<AlphaBaseMessage>();

    private readonly TimeSpan _outgoingMessageInterval = TimeSpan.FromMilliseconds(SLEEP_THROTTLE_IN_MSEC);

    /// <summary>
    /// Also set when an alive frame goes out, so the throttle counts alive frames as sends.
    /// </summary>
    private DateTime _lastOutgoingMessageSentAt;

    private readonly TimeSpan _aliveMessageInterval = TimeSpan.FromSeconds(3);

    private DateTime _lastAliveMessageSentAt;

    /// <summary>
    /// Tracks a radio-module power loss report until a recovery notice has been published; see
    /// HandlePowerLossState.
    /// </summary>
    private PowerLossSequence _powerLossState;
    #endregion

    #region construction
    public AlphaBaseServiceBus(string nameOfEndpoint, string serialId, int index) : base(nameOfEndpoint)
    {
      Initialize(serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, string serialId, int index, IDevice device)
      : base(nameOfEndpoint)
    {
      Initialize(device, serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, bool isActive, string serialId, int index)
      : base(nameOfEndpoint, isActive)
    {
      Initialize(serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, bool isActive, string serialId, int index, IDevice device)
      : base(nameOfEndpoint, isActive)
    {
      Initialize(device, serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, string serialId, int index)
      : base(nameOfEndpoint, nameOfMessageQueue)
    {
      Initialize(serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, string serialId, int index, 
      IDevice device) : base(nameOfEndpoint, nameOfMessageQueue)
    {
      Initialize(device, serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, bool isActive, string serialId, 
      int index) : base(nameOfEndpoint, nameOfMessageQueue, isActive)
    {
      Initialize(serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, bool isActive, string serialId, 
      int index, IDevice device) : base(nameOfEndpoint, nameOfMessageQueue, isActive)
    {
      Initialize(device, serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, 
      IMessageQueueFactory messageQueueFactory, string serialId, int index) : base(nameOfEndpoint, nameOfMessageQueue, 
        messageQueueFactory)
    {
      Initialize(serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, string serialId, int index, 
      IDevice device) : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory)
    {
      Initialize(device, serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, bool isActive,
      string serialId, int index) : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, isActive)
    {
      Initialize(serialId, index);
    }

    public AlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, bool isActive,
      string serialId, int index, IDevice device) : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, isActive)
    {
      Initialize(device, serialId, index);
    }
    #endregion

    #region methods

    public virtual void OnIdle()
    {
      if (!IsActive) return;
      
      if (Communication != null)
      {
          // Any failure during one poll is logged and not rethrown so the next idle call tries
          // again; a message dequeued before a failed send is lost.
          try
          {
              // The alive step runs first so that, when it fires, the throttle it just reset holds
              // back the queued frame in the same poll.
              SendAliveMessage();
              SendNextOutgoingMessageToDevice();
              ReceiveIncomingMessagesFromDevice();
          }
          catch (Exception ex)
          {
              Logger.Error("AlphaBase idle poll failed: " + ex);
          }
      }
    }

    public new IAlphaBaseServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class
    {
      // Unlike the base overloads, this handler does not dispatch locally: every matching message
      // becomes a single-object AlphaBaseMessage in the outgoing queue, which is drained one per
      // poll.
      base.Subscribe<TMessage>(senderEndpoint, (args, message) =>
      {
        _outgoingMessageQueue.Enqueue(new AlphaBaseMessage(message));
      });
      return this;
    }

    public new IAlphaBaseServiceBus Subscribe<TMessage>() where TMessage : class
    {
      base.Subscribe<TMessage>((args, message) =>
      {
        _outgoingMessageQueue.Enqueue(new AlphaBaseMessage(message));
      });
      return this;
    }
    
    protected override void Dispose(bool disposing)
    {
      // Releases in dependency order: the communication, then the device it uses, then the FTDI
      // instance the owned device was built on, and only then the base bus.
      if (Communication != null)
      {
        Communication.Dispose();
        Communication = null;
      }
      if (_ownDevice != null)
      {
        _ownDevice.Dispose();
        _ownDevice = null;
      }
      if (_ownFtdi != null)
      {
        _ownFtdi.Dispose();
        _ownFtdi = null;
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Overridable so a derived bus can supply a different communication stack for the same device
    /// and surrogates.
    /// </summary>
    protected virtual ICommunication CreateCommunication(IDevice device, SurrogateDictionary surrogates)
    {
      return new AlphaBaseCommunication(
        device,
        new Serializer(surrogates),
        new Deserializer(surrogates),
        new AlphaBaseBuffer());
    }

    private void Initialize(string serialId, int index)
    {
      // Only this path stores the objects in the own fields, which is what lets Dispose release
      // them.
      _ownFtdi = new FTDI();
      _ownDevice = new AlphaBaseDevice(_ownFtdi, serialId, index);
      Initialize(_ownDevice, serialId, index);
    }

    private void Initialize(IDevice device, string serialId, int index)
    {
      Communication = CreateCommunication(device, _surrogates);
      device.Open();
    }

    private void SendAliveMessage()
    {
      if (_lastAliveMessageSentAt.IsOlderThan(_aliveMessageInterval))
      {
        // The alive frame bypasses the outgoing queue and is sent directly.
        Communication.Send(new AlphaBaseMessage(new AlphaBaseAlive()));
        _lastAliveMessageSentAt = DateTime.Now;
        _lastOutgoingMessageSentAt = _lastAliveMessageSentAt;
        HandlePowerLossState();
      }
    }

    private void SendNextOutgoingMessageToDevice()
    {
      if (_lastOutgoingMessageSentAt.IsOlderThan(_outgoingMessageInterval) && _outgoingMessageQueue.Count > 0)
      {
        var message = _outgoingMessageQueue.Dequeue();
        Communication.Send(message);
        _lastOutgoingMessageSentAt = DateTime.Now;
      }
    }

    private void ReceiveIncomingMessagesFromDevice()
    {
      if (Communication != null)
      {
        var message = Communication.Receive();
        if (message != null)
        {
          // The cast relies on AlphaBaseCommunication returning an AlphaBaseMessage. Every object
          // is published, and a not-powered report also starts the power loss sequence.
          foreach (var obj in ((AlphaBaseMessage)message).Objects)
          {
            Send(new MessageQueueItem {Message = obj});
            if (obj is AlphaBaseRadiomoduleNotPowered)
              _powerLossState = PowerLossSequence.PowerLossReceived;
          }
        }
      }
    }

    /// <summary>
    /// Advances once per alive frame. Example: a not-powered report sets PowerLossReceived. The
    /// next alive moves the state to AliveAfterPowerLossSent and returns early. The alive after
    /// that publishes a not-powered object with power_lost false and settles on AliveSent. With a
    /// three-second alive interval, the recovery notice follows the report by two alive cycles, and
    /// a new report in between restarts the sequence.
    /// </summary>
    private void HandlePowerLossState()
    {
      if (_powerLossState == PowerLossSequence.PowerLossReceived)
      {
        _powerLossState = PowerLossSequence.AliveAfterPowerLossSent;
        return;
      }
      else
      {
        if (_powerLossState == PowerLossSequence.AliveAfterPowerLossSent)
          Send(new MessageQueueItem
               {
                 Message = new AlphaBaseRadiomoduleNotPowered
                           {
                             power_lost = false
                           }
               });
      }
      _powerLossState = PowerLossSequence.AliveSent;
    }
    #endregion
  }
}

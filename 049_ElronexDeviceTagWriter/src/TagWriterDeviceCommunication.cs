/*
 * Extends the base communication with special messages. When a handler is registered for an
 * outgoing message's type, Send queues that handler instead of transmitting. Each later Receive
 * advances the first queued handler whose response is not ready: it sends that handler's next
 * unsent message, feeds it the reply, and returns the response of the first ready handler. A
 * handler is dequeued once it reports completion. With an empty queue, Receive behaves like the
 * base. One lock guards the shared queue.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.Base;
using Elronex.Device.Contracts;
using Elronex.Device.TagWriter.Messages;
using Elronex.Device.TagWriter.SpecialMessages;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.TagWriter
{
  public class TagWriterDeviceCommunication : DeviceCommunication
  {
    private static readonly Logger Logger = Elronex.Library.NLogManager.GetLogger(typeof (TagWriterDeviceCommunication));
    /// <summary>
    /// Received bytes are only offered for deserialization once they contain an STX or ETX byte.
    /// </summary>
    private static readonly byte[] BytesToTriggerMessageDeserialization = new[] { MessageHelper.STX, MessageHelper.ETX };
    private readonly SpecialMessageDictionary _specialMessages = new SpecialMessageDictionary();
    private readonly IList<ISpecialMessage> specialMessageHandler = new List<ISpecialMessage>();
    private readonly object _syncObj = new object();

    public TagWriterDeviceCommunication( IDevice device, IMessageSerializer serializer, IMessageDeserializer deserializer, Library.IByteBuffer receiveBuffer ) : base( device, serializer,
      deserializer, receiveBuffer )
    {

      Logger.Debug( "Started" );

      Device = TargetDevice.AlphaScout;
    }

    /// <summary>
    /// Gets the type of the device to which the messages get sent
    /// </summary>
    public TargetDevice Device { get; set; }

    public override void Send( IMessage message )
    {
      var tagWriterMsg = ((TagWriterMessage) message).Object as ITagWriterMessage;
      if (tagWriterMsg != null)
      {
        var newMessage = _specialMessages.FindMessage( tagWriterMsg );
        if (newMessage != null)
        {
          Logger.Trace("Special message: {0}", message.GetType().ToString());
          var alphaScoutMessage = newMessage as IAlphaScoutMessageSurrogate;
          if (alphaScoutMessage != null)
          {
            // The target is copied when the handler is queued, so a later change to Device does
            // not affect handlers already queued.
            alphaScoutMessage.Device = Device;
          }
          lock (_syncObj)
          {
            specialMessageHandler.Add( newMessage );
          }
          // Nothing is transmitted here. The handler's messages go out on later Receive calls.
          return;
        }
      }

      base.Send( message );
    }

    public override IMessage Receive( int timeoutInMilliseconds )
    {
      lock (_syncObj)
      {
        // The lock is released before the work below, so another thread may add or clear handlers
        // in between.
        if (specialMessageHandler.Count == 0)
        {
          return base.Receive( timeoutInMilliseconds );
        }
      }

      ISpecialMessage specialMessage;
      lock (_syncObj)
      {
        // If every handler already has a response, this is null and the send and receive steps do
        // nothing.
        specialMessage = specialMessageHandler.FirstOrDefault( handler => handler.IsResponseReady() == false );
      }
      SendSpecialMessage( specialMessage );

      ReceiveSpecialMessage( specialMessage, timeoutInMilliseconds );

      // Returns null when no handler has a ready response yet.
      return ReplyToCompletedSpecialMessage();
    }

    public void ClearSpecialMessageHandler()
    {
      lock (_syncObj)
      {
        specialMessageHandler.Clear();
      }
    }

    protected override bool CanTryDeserializeMessage( byte[] receivedBytes )
    {
      return base.CanTryDeserializeMessage( receivedBytes ) && receivedBytes.ContainsAny( BytesToTriggerMessageDeserialization );
    }

    private void SendSpecialMessage( ISpecialMessage specialMessage )
    {
      if (specialMessage == null)
      {
        return;
      }

      var message = specialMessage.GetFirstUnsentMessage();
      if (message != null)
      {
        Logger.Trace( "Sending message: {0}", message.GetType() );

        base.Send( new TagWriterMessage { Object = message } );
      }
    }

    private void ReceiveSpecialMessage( ISpecialMessage specialMessage, int timeoutInMilliseconds )
    {
      if (specialMessage == null)
      {
        return;
      }

      // The byte arrays are compared by reference, so the handler is updated only when the
      // property returns a different array after the receive.
      var receivedBytes = ReceivedBytes; // store for comparison after receiving

      var recvMessage = base.Receive( timeoutInMilliseconds ) as TagWriterMessage;

      if (receivedBytes != ReceivedBytes)
      {
        specialMessage.UpdateReceivedBytes( ReceivedBytes );
      }

      if (recvMessage != null)
      {
        Logger.Trace( "Receiving message: {0}", recvMessage.Object.GetType().ToString() );

        specialMessage.SetResponse( recvMessage.Object );
      }
    }

    private IMessage ReplyToCompletedSpecialMessage()
    {
      ISpecialMessage completedSpecialMessage = null;
      lock (_syncObj)
      {
        completedSpecialMessage = specialMessageHandler.FirstOrDefault( item => item.IsResponseReady() );
      }

      if (completedSpecialMessage != null)
      {
        var message = new TagWriterMessage { Object = completedSpecialMessage.GetResponse() };
        if (Logger.IsTraceEnabled) Logger.Trace("Sending special message response: {0}", message.GetType().ToString());

        // A ready but incomplete handler stays queued.
        if (completedSpecialMessage.IsCompleted())
        {
          lock (_syncObj)
          {
            specialMessageHandler.Remove( completedSpecialMessage );
          }
        }

        return message;
      }

      return null;
    }
  }
}

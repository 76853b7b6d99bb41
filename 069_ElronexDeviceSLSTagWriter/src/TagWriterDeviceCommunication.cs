/*
 * Outgoing reader messages that have a special message are queued here instead of being sent. Each
 * Receive call then advances the first queued special message that is not ready: it sends that
 * message's next step if one is due, reads one reply with the deserializer told which type to
 * expect, and hands the reply over. The first queued special message that reports ready is
 * removed, and its combined reply is returned. Otherwise Receive returns the progress state, or
 * null. The queue is read and changed only under _syncObj.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.Base;
using Elronex.Device.Contracts;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Device.SLS.TagWriter.SpecialMessages;
using Elronex.Library;
using NLog;

namespace Elronex.Device.SLS.TagWriter
{
    /// <summary>
    /// Requests with a special message run as a sequence of reader exchanges, one step per
    /// Receive; the combined reply is returned once the sequence is done. Other messages go to
    /// the reader as they are.
    /// </summary>
    public class TagWriterDeviceCommunication : DeviceCommunication
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(TagWriterDeviceCommunication));
        /// <summary>
        /// FindMessage returns the special message for a request, or null when the request goes to
        /// the reader unchanged.
        /// </summary>
        private readonly SpecialMessageDictionary _specialMessages = new SpecialMessageDictionary();
        /// <summary>
        /// Holds special messages in the order Send added them; Receive works on the first one not
        /// ready, and ReplyToCompletedSpecialMessage takes out the first one that is ready.
        /// </summary>
        private readonly IList<ISpecialMessage> _specialMessageHandler = new List<ISpecialMessage>();
        private readonly Deserializer _deserializer;
        private readonly object _syncObj = new object();

        public TagWriterDeviceCommunication(IDevice device, Serializer serializer, Deserializer deserializer, IByteBuffer receiveBuffer)
            : base(device, serializer, deserializer, receiveBuffer)
        {
            // Kept so Receive can set ExpectedMessageType around each read of a step reply.
            _deserializer = deserializer;
        }

        public override void Send(IMessage message)
        {
            // Every message sent here is cast to TagWriterMessage; an object that is not an
            // ITWN4Message skips the lookup and goes straight to the reader.
            if (((TagWriterMessage)message).Object is ITWN4Message twn4Message)
            {
                var specialMessage = _specialMessages.FindMessage(twn4Message);
                if (specialMessage != null)
                {
                    Logger.Trace("Special message: {0}", twn4Message.GetType());
                    lock (_syncObj)
                    {
                        _specialMessageHandler.Add(specialMessage);
                    }
                    // Nothing reaches the reader yet; the first step is sent by a later Receive.
                    return;
                }
            }

            base.Send(message);
        }

        public override IMessage Receive(int timeoutInMilliseconds)
        {
            ISpecialMessage specialMessage;
            lock (_syncObj)
            {
                // With nothing queued, Receive behaves exactly like the base class.
                if (_specialMessageHandler.Count == 0)
                {
                    return base.Receive(timeoutInMilliseconds);
                }

                specialMessage = _specialMessageHandler.FirstOrDefault(handler => !handler.IsResponseReady());
            }

            if (specialMessage != null)
            {
                // Null while the current step still waits for its reply; in that case this call
                // only reads.
                var request = specialMessage.GetFirstUnsentMessage();
                if (request != null)
                {
                    Logger.Trace("Sending message: {0}", request.GetType());
                    base.Send(new TagWriterMessage { Object = request });
                }

                // Most reader replies start alike; the step decides how the reply is read.
                _deserializer.ExpectedMessageType = specialMessage.GetExpectedResponseType();
                var reply = base.Receive(timeoutInMilliseconds) as TagWriterMessage;
                // Cleared so that plain messages read later are not forced to a type.
                _deserializer.ExpectedMessageType = null;
                if (ReceivedBytes > 0)
                {
                    specialMessage.UpdateReceivedBytes(ReceivedBytes);
                }

                if (reply != null)
                {
                    Logger.Trace("Receiving message: {0}", reply.Object.GetType());
                    // With SpecialMessage.SetResponse, a reply that no requested step expects sets
                    // ErrorOccurred, and that makes IsResponseReady true, so the failed request is
                    // handed back next.
                    specialMessage.SetResponse(reply.Object);
                }
            }

            // This is checked even when this call sent and read nothing; it may return a different
            // queued message than the one just advanced.
            var completed = ReplyToCompletedSpecialMessage();
            if (completed != null)
            {
                return completed;
            }

            // When there is no progress state, the caller gets nothing this round.
            var progress = specialMessage?.GetProgressState();
            return progress != null ? new TagWriterMessage { Object = progress } : null;
        }

        public void ClearSpecialMessageHandler()
        {
            lock (_syncObj)
            {
                // Drops every queued special message without replying;
                // TagWriterServiceBus.ResetMessageQueue calls this.
                _specialMessageHandler.Clear();
            }
        }

        private IMessage ReplyToCompletedSpecialMessage()
        {
            ISpecialMessage completedSpecialMessage;
            lock (_syncObj)
            {
                completedSpecialMessage = _specialMessageHandler.FirstOrDefault(item => item.IsResponseReady());
                if (completedSpecialMessage == null)
                {
                    return null;
                }
                _specialMessageHandler.Remove(completedSpecialMessage);
            }

            // The message is removed under the lock first, so only one caller can return it;
            // GetResponse runs outside the lock.
            return new TagWriterMessage { Object = completedSpecialMessage.GetResponse() };
        }
    }
}

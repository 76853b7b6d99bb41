using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    /// <summary>
    /// A request that the reader answers in several steps. Each SpecialMessageItem is one reader
    /// request and reply, sent one at a time in list order, and GetResponse combines the replies.
    /// </summary>
    internal abstract class SpecialMessage : ISpecialMessage
    {
        protected SpecialMessage(ITWN4Message message)
        {
            OriginMessage = message;
            ErrorOccurred = false;
            SpecialMessages = new List<SpecialMessageItem>();
        }

        public Type RequestType => OriginMessage.GetType();
        public bool ErrorOccurred { get; set; }
        public ITWN4Message OriginMessage { get; set; }
        protected DateTime ReceivedBytesAt { get; set; }

        protected List<SpecialMessageItem> SpecialMessages { get; }

        /// <summary>
        /// Returns null while the first step that is not yet complete waits for its reply, so a
        /// step is sent only after the one before it has completed.
        /// </summary>
        public virtual ITWN4Message GetFirstUnsentMessage()
        {
            var item = SpecialMessages.FirstOrDefault(i => i.State != SpecialMessageItemState.Completed);
            if (item == null || item.State != SpecialMessageItemState.Pending) return null;

            item.State = SpecialMessageItemState.Requested;
            return item.RequestMessage();
        }

        /// <summary>
        /// The reply completes the first requested step waiting for its type; any other reply
        /// ends the request as failed.
        /// </summary>
        public virtual void SetResponse(object message)
        {
            var specialMessage = SpecialMessages.FirstOrDefault(item => item.State == SpecialMessageItemState.Requested &&
                                                                        item.Response == message.GetType());
            if (specialMessage == null)
            {
                ErrorOccurred = true;
                return;
            }

            specialMessage.ResponseMessage = message;
            specialMessage.State = SpecialMessageItemState.Completed;
        }

        /// <summary>
        /// The reply type of the step that was sent last, or null when no step waits for a reply.
        /// </summary>
        public Type GetExpectedResponseType()
        {
            return SpecialMessages.FirstOrDefault(item => item.State == SpecialMessageItemState.Requested)?.Response;
        }

        public abstract object GetResponse();

        public virtual object GetProgressState()
        {
            return null;
        }

        /// <summary>
        /// A request that yields no steps is sent to the reader as it is.
        /// </summary>
        public virtual bool CanProcess(ITWN4Message msg)
        {
            return msg != null && SpecialMessages.Count > 0;
        }

        public virtual bool IsResponseReady()
        {
            return IsCompleted();
        }

        public virtual bool IsCompleted()
        {
            if (ErrorOccurred) return true;

            return SpecialMessages.All(item => item.State == SpecialMessageItemState.Completed);
        }

        public virtual void UpdateReceivedBytes(int bytesReceived)
        {
            ReceivedBytesAt = DateTime.Now;
        }
    }

    /// <summary>
    /// One step of a special message. State moves from Pending to Requested to Completed;
    /// ResponseMessage is set only when the step completes.
    /// </summary>
    public class SpecialMessageItem
    {
        public Type Request { get; set; }
        public Type Response { get; set; }

        public object ResponseMessage { get; set; }
        public Func<ITWN4Message> RequestMessage { get; set; }

        public SpecialMessageItemState State { get; set; }
    }
}

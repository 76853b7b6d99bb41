/*
 * Answers one caller message (OriginMessage) by sending a list of sub-requests to the device one
 * at a time, matching each reply back to its item, and then building one combined reply.
 * Subclasses fill SpecialMessages in their constructor and implement GetResponse. The caller
 * loops: GetFirstUnsentMessage gives the next request to send, SetResponse stores each reply that
 * arrives, and IsResponseReady or IsCompleted says when every item is done or an error has ended
 * the exchange. Only after that should GetResponse be called.
 */
using Elronex.Device.TagWriter.Messages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elronex.Device.TagWriter.SpecialMessages
{
    internal abstract class SpecialMessage : ISpecialMessage
    {
        private readonly List<SpecialMessageItem> _list;

        protected SpecialMessage(Messages.ITagWriterMessage message)
        {
            OriginMessage = message;
            ErrorOccurred = false;

            _list = new List<SpecialMessageItem>();
        }

        public Type RequestType => OriginMessage.GetType();
        public bool ErrorOccurred { get; set; }
        public object ErrorResponse { get; set; }
        protected DateTime ReceivedBytesAt { get; set; }

        protected List<SpecialMessageItem> SpecialMessages => _list;

        public ITagWriterMessage OriginMessage { get; set; }

        public virtual ITagWriterMessage GetFirstUnsentMessage()
        {
            // Finds the first item that is not Completed. If that item is already Requested, the
            // method returns null, so at most one sub-request is outstanding at a time. For
            // example, with [Completed, Requested, NotRequested] the second item is found and
            // nothing is sent. An empty or fully completed list also gives null.
            var item = _list.FirstOrDefault(i => i.State != SpecialMessageItemState.Completed);
            if (item == null || item.State != SpecialMessageItemState.NotRequested) return null;

            // The state is set before the factory runs, so the item is marked as sent even if
            // building the request throws.
            item.State = SpecialMessageItemState.Requested;
            return item.RequestMessage();
        }

        public virtual void SetResponse(object message)
        {
            // Replies are matched only by type, to the first item whose Response type equals it,
            // whatever that item's state. Two items expecting the same reply type could not both
            // be filled.
            var specialMessage = SpecialMessages.FirstOrDefault(item => item.Response == message.GetType());
            if (specialMessage != null)
            {
                specialMessage.ResponseMessage = (ITagWriterMessage)message;
                specialMessage.State = SpecialMessageItemState.Completed;
            }
            else
            {
                // An unmatched TagWriterDeviceResponse whose code is NONE is ignored. Any other
                // code is kept as the error. An unmatched reply of any other type becomes a
                // MsgNotExpected error.
                if (message is TagWriterDeviceResponse response)
                {
                    if (response.error_code != TagWriterDeviceResponse.ErrorCode.NONE)
                    {
                        ErrorOccurred = true;
                        ErrorResponse = response;
                    }
                }
                else
                {
                    ErrorOccurred = true;
                    ErrorResponse = new TagWriterDeviceResponse { error_code = TagWriterDeviceResponse.ErrorCode.MsgNotExpected };
                }
            }
        }

        public virtual bool IsResponseReady()
        {
            // An error counts as ready so the caller stops waiting and fetches ErrorResponse. With
            // no items, All is true and the reply is ready at once.
            if (ErrorOccurred) return true;

            return _list.All(item => item.State == SpecialMessageItemState.Completed);
        }

        public virtual bool IsCompleted()
        {
            if (ErrorOccurred) return true;

            return _list.All(item => item.State == SpecialMessageItemState.Completed);
        }

        public abstract object GetResponse();

        public virtual void UpdateReceivedBytes(int bytesReceived)
        {
            // Only the local time of the latest received bytes is kept here; subclasses can read
            // it through ReceivedBytesAt.
            ReceivedBytesAt = DateTime.Now;
        }
    }

    /// <summary>
    /// One sub-exchange: the request and reply types, a factory called at send time (so it can read
    /// state current then), the stored reply, and a state that GetFirstUnsentMessage and
    /// SetResponse move to Requested and then to Completed.
    /// </summary>
    public class SpecialMessageItem
    {
        public System.Type Request { get; set; }
        public System.Type Response { get; set; }

        public ITagWriterMessage ResponseMessage { get; set; }
        public Func<ITagWriterMessage> RequestMessage { get; set; }

        public SpecialMessageItemState State { get; set; }
    }
}

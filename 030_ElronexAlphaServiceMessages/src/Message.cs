using System;

namespace Elronex.AlphaService.Messages
{
    /// <summary>
    /// Used to wrap messages functions to ensure lowest common data types among not listed messages
    /// </summary>
    public class Message<TPayload> : IMessage<TPayload>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public Message()
        {
        }

        /// <summary>
        /// With true, the message gets a fresh Id and a UTC timestamp. Without it, both stay at
        /// their default values.
        /// </summary>
        public Message(bool generate) : this()
        {
            if (generate)
                Generate();
        }

        #region Overrides

        public string Id { get; set; }

        public DateTime TimestampUtc { get; set; }

        public string Source { get; set; }

        public string Sender { get; set; }

        public string Receiver { get; set; }

        public string MessageType { get; set; }

        public TPayload Payload { get; set; }

        public ServiceBus.Priority Priority { get; set; }

        /// <summary>
        /// For reference types this is only a null check. Subclasses may tighten it, as RawMessage
        /// does.
        /// </summary>
        public virtual bool HasPayload => Payload != null;

        #endregion

        #region Virtual methods

        /// <summary>
        /// Default generation
        /// </summary>
        protected virtual void Generate()
        {
            // The serializer encodes Id and Sender as UTF-8 without a null check, so a message
            // that is sent needs both to be set.
            Id = Guid.NewGuid().ToString();
            TimestampUtc = DateTime.UtcNow;
        }

        #endregion
    }
}

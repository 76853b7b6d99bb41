/*
 * Envelope for one queued message: payload, priority, endpoint names and the sending endpoints it
 * passed. Every constructor stamps the UTC creation time and a new Guid. Any given endpoint list
 * is copied, so later changes to the source do not affect the item.
 */
using System;
using System.Collections.Generic;

namespace Elronex.ServiceBus
{
    public class MessageQueueItem : IMessageQueueItem
    {
        public MessageQueueItem()
            : this(false)
        { }

        internal MessageQueueItem(bool lockedProperties)
            : this(lockedProperties, null)
        { }

        /// <summary>
        /// Field initializers run before any constructor body, so this list exists when the
        /// constructor copies into it.
        /// </summary>
        IList<string> _passedSendingEndpoints = new List<string>();

        internal MessageQueueItem(
            bool lockedProperties,
            IEnumerable<string> passedSendingEndpoints)
        {
            TimestampUtc = DateTime.UtcNow;
            Id = Guid.NewGuid();

            LockedProperties = lockedProperties;
            if (passedSendingEndpoints != null)
                foreach (var item in passedSendingEndpoints)
                    _passedSendingEndpoints.Add(item);
        }

        internal bool LockedProperties { get; set; }

        #region IMessageQueueItem Members

        public Guid Id { get; set; }
        public DateTime TimestampUtc { get; set; }
        internal IEnumerable<string> PassedSendingEndpoints { get { return _passedSendingEndpoints; } }
        public string SourceEndpoint { get; set; }
        public string SenderEndpoint { get; set; }
        public string ReceiverEndpoint { get; set; }
        public object Message { get; set; }
        public Priority Priority { get; set; }

        /// <summary>
        /// Appends at the end, so the first entry stays the first endpoint ever added.
        /// </summary>
        internal void AddSendingEndpoint(string endpointName)
        {
            _passedSendingEndpoints.Add(endpointName);
        }
        #endregion
    }
}

/*
 * Queue item variant that also carries a list of routing endpoints.
 */
using System.Collections.Generic;

namespace Elronex.ServiceBus
{
    public class MessageQueueItemRouting : MessageQueueItem
    {
        #region Constructors
        /// <summary>
        /// Runs the base parameterless constructor, so the item is unlocked.
        /// </summary>
        internal MessageQueueItemRouting()
        { }

        internal MessageQueueItemRouting(bool lockedProperties)
            : base(lockedProperties)
        { }

        internal MessageQueueItemRouting(
            bool lockedProperties,
            IEnumerable<string> passedSendingEndpoints)
            : base(lockedProperties, passedSendingEndpoints)
        { }
        #endregion

        #region Properties
        IList<string> _routingEndpoints = new List<string>();
        internal IEnumerable<string> RoutingEndpoints
        {
            get { return _routingEndpoints; }
            // Copies into a new list, so later changes to the caller's sequence do not reach the
            // item. A null value throws, because the List constructor rejects null.
            set { _routingEndpoints = new List<string>(value); }
        }
        #endregion
    }
}

/*
 * Carries the metadata handed to message handlers next to the payload: identity, time, priority,
 * origin and the endpoints the message passed, plus settable flags for re-enqueueing and for
 * skipping the current subscriber. Network locality is derived from these values. A message counts
 * as coming from the cloud connection when the first passed endpoint name contains "Mqtt". It
 * counts as coming from the local network when its source name contains both square brackets and
 * the cloud test is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.ServiceBus.Interfaces;

namespace Elronex.ServiceBus
{
    public class MessageArgs : IMessageArgs, IMessageHandling
    {
        #region Constructors
        public MessageArgs()
        { }
        #endregion

        #region Properties

        public Priority Priority { get; internal set; }
        public Guid Id { get; internal set; }
        public DateTime TimestampUtc { get; internal set; }
        public string Source { get; internal set; }
        public string Sender { get; internal set; }

        public string Receiver { get; internal set; }
        public Receiver IsFor { get; internal set; }

        public ReEnqueueAt ReEnqueueAt { get; set; }
        public bool SkipCurrentSubscriber { get; set; }
        internal IEnumerable<string> PassedSendingEndpoints { get; set; }

        #region Network Locality
        public bool IsFromLocalNetwork
        {
            get
            {
                return IsRoutedThroughLocalNetwork();
            }
        }

        public bool IsFromCloudConnection
        {
            get
            {
                return IsFrom("Mqtt");
            }
        }

        /// <summary>
        /// Case-sensitive substring check on the first passed endpoint only. A null or empty list
        /// gives false.
        /// </summary>
        private bool IsFrom(string partOfReceiverEndpointName)
        {
            return (PassedSendingEndpoints != null) &&
                PassedSendingEndpoints.Any() &&
                PassedSendingEndpoints.First().Contains(partOfReceiverEndpointName);
        }

        private bool IsRoutedThroughLocalNetwork()
        {
            // "[" and "]" needed for "tcpserver[(null)].";
            // not contained for "cloudconnection_090901a8e412.";
            return ((Source != null) &&
                Source.Contains("[") &&
                Source.Contains("]")) &&
                ! IsFromCloudConnection;
        }
        #endregion Network Locality
        #endregion Properties
    }

    /// <summary>
    /// Same arguments, with the routing endpoint list added for routed messages.
    /// </summary>
    public class MessageArgsRouting : MessageArgs
    {
        #region Constructors
        public MessageArgsRouting()
        { }
        #endregion
        #region Properties
        internal IEnumerable<string> RoutingEndpoints { get; set; }
        #endregion
    }
}

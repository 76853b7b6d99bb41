/*
 * Defines the priority and addressee enums, and the read-only metadata that subscription handlers
 * receive with each message.
 */
using System;

namespace Elronex.ServiceBus
{
    public enum Priority
    { 
        Default,
        High,
        /// <summary>
        /// Normal is an alias of Default, so the two compare equal; only High differs.
        /// </summary>
        Normal = Default
    }

    public enum Receiver
    { 
        Me,
        Other,
        All
    }

    public interface IMessageArgs
    {
        Priority Priority { get; }
        Guid Id { get; }
        DateTime TimestampUtc { get; }
        string Source { get; }
        string Sender { get; }
        string Receiver { get; }
        Receiver IsFor { get; }
        bool IsFromLocalNetwork { get; } 
        bool IsFromCloudConnection { get; }
    }
}

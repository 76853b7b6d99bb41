/*
 * Envelope contract: identity, timing and routing metadata plus a service-bus Priority around a
 * payload of any type; ISerializer works on byte-array payloads.
 */
namespace Elronex.AlphaService.Messages
{
    using System;
    using Elronex.ServiceBus;
    
    public interface IMessage<TPayload>
    {
        string Id { get; set; }
        DateTime TimestampUtc { get; set; }
        string Source { get; set; }
        string Sender { get; set; }
        string Receiver { get; set; }
        string MessageType { get; }
        TPayload Payload { get; set; }
        Priority Priority { get; set; }
        bool HasPayload { get; }
    }
}

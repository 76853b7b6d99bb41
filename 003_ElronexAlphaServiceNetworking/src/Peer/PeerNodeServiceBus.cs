/*
 * Extends the service bus so that endpoint names nested under this bus's endpoint count as its
 * own. A name is nested when it starts with Endpoint followed by the naming delimiter. For
 * example, with endpoint "E", the receiver "E" + delimiter + "A" is processable here. PeerNode
 * sets Naming from outside, and the overrides use it.
 */
namespace Elronex.AlphaService.Networking.Peer
{
  using ServiceBus;
  public class PeerNodeServiceBus : ServiceBus
  {
    public PeerNodeServiceBus(string nameOfEndpoint) : base(nameOfEndpoint)
    {
    }

    public PeerNodeServiceBus(string nameOfEndpoint, bool isActive) : base(nameOfEndpoint, isActive)
    {
    }

    public PeerNodeServiceBus(string nameOfEndpoint, string nameOfMessageQueue) : base(nameOfEndpoint, nameOfMessageQueue)
    {
    }

    public PeerNodeServiceBus(string nameOfEndpoint, string nameOfMessageQueue, bool isActive) : base(nameOfEndpoint, nameOfMessageQueue, isActive)
    {
    }

    public PeerNodeServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory) : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory)
    {
    }

    public PeerNodeServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, bool isActive) : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, isActive)
    {
    }

    public IPeerNaming Naming { get; set; }

    protected override bool IsSameEndpoint(IMessageQueueItem item)
    {
      // Without a naming, nothing counts as the same endpoint, not even what the base check would
      // accept.
      if (Naming == null)
        return false;
      return base.IsSameEndpoint(item)
             || HasSameEndpointName(item.SenderEndpoint)
             || HasSameEndpointName(item.SourceEndpoint);
    }

    private bool HasSameEndpointName(string endpointName)
    {
      if (Naming == null)
        return false;
      return !string.IsNullOrWhiteSpace(endpointName)
             && endpointName.StartsWith(Endpoint + Naming.Delimiter);
    }

    protected override bool IsProcessableReceiver(string receiverEndpoint)
    {
      // && binds tighter than ||, so the prefix test is a single alternative to the base check.
      return base.IsProcessableReceiver(receiverEndpoint)
             || !string.IsNullOrWhiteSpace(receiverEndpoint)
             && receiverEndpoint.StartsWith(Endpoint + Naming.Delimiter);
    }

    protected override string RedirectSenderEndpointName(IMessageQueueItem item)
    {
      // When the item carries a source endpoint, it is appended to the base sender name using the
      // naming's join.
      if (!string.IsNullOrWhiteSpace(item.SourceEndpoint))
      {
        return Naming.JoinNames(base.RedirectSenderEndpointName(item), item.SourceEndpoint);
      }
      return base.RedirectSenderEndpointName(item);
    }
  }
}

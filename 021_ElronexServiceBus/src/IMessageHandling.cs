namespace Elronex.ServiceBus
{
    /// <summary>
    /// Where a handled item goes back into the queue; None means it is not requeued.
    /// </summary>
    public enum ReEnqueueAt
    { 
        None,
        Top,
        Bottom
    }

    public interface IMessageHandling
    {
        ReEnqueueAt ReEnqueueAt { get; set; }

        bool SkipCurrentSubscriber { get; set; }
    }
}

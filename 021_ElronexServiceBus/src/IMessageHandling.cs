namespace Elronex.ServiceBus
{
    /// <summary>
    /// Where a handled item goes back into the queue; None (also named Dispose) means it is not
    /// requeued. Head is Top.
    /// </summary>
    public enum ReEnqueueAt
    { 
        None,
        Top,
        Bottom,
        Dispose = None,
        Head = Top
    }

    public interface IMessageHandling
    {
        ReEnqueueAt ReEnqueueAt { get; set; }

        bool SkipCurrentSubscriber { get; set; }
    }
}

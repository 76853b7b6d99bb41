namespace Elronex.ServiceBus
{
    /// <summary>
    /// Combines the receive, await, trace and send roles in one type and adds no members of its
    /// own.
    /// </summary>
    public interface IServiceBusMessage : IServiceBusMessageReceiver,
        IServiceBusMessageAwait,
        IServiceBusMessageTrace,
        IServiceBusMessageSend
    {
    }
}

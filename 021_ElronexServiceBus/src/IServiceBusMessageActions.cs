namespace Elronex.ServiceBus
{
    /// <summary>
    /// What Send returns; callers use none of its members.
    /// </summary>
    public interface IServiceBusMessageActions
    {
    }
}

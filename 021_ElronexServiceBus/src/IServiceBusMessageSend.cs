/*
 * Fluent step that takes the message object and returns the follow-up actions.
 */
namespace Elronex.ServiceBus
{
    public interface IServiceBusMessageSend
    {
        IServiceBusMessageActions Send(object message);
    }
}

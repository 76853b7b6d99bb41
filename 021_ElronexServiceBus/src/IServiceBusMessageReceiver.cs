/*
 * Fluent step that picks the addressee: one named receiver, or every receiver.
 */
namespace Elronex.ServiceBus
{
    public interface IServiceBusMessageReceiver
    {
        IServiceBusMessage To(string receiverName);

        IServiceBusMessage ToAll();
    }
}

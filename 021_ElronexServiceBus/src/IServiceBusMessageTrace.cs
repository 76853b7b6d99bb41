/*
 * Fluent step, EnsureProcessing, that returns the message builder for further chaining.
 */
namespace Elronex.ServiceBus
{
    public interface IServiceBusMessageTrace
    {
        IServiceBusMessage EnsureProcessing();
    }
}

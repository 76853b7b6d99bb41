/*
 * Declares the OnIdle callback for a queue subscriber; TcpServiceBus implements it to poll its
 * socket.
 */
namespace Elronex.ServiceBus
{
    public interface IIdleNotification : IMessageQueueSubscriber
    {
        void OnIdle();
    }
}

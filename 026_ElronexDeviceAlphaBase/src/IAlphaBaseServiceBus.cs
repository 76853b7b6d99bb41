using Elronex.ServiceBus;

namespace Elronex.Device.AlphaBase
{
    /// <summary>
    /// Implements an alpha base message service bus.
    /// </summary>
    public interface IAlphaBaseServiceBus : IServiceBus
    {
        /// <summary>
        /// <para><b>Register to receive a specific alpha base message from the sender endpoint.</b>.</para>
        /// <para>Call Start() on the event subscriber to being processing the managed backlog of pending messages. All other subscribers will receive messages immediately.</para>
        /// </summary>
        /// <typeparam name="TMessage">Message type derived from AlphaBaseMessage.</typeparam>
        /// <param name="senderEndpoint">Sender endpoint.</param>
        /// <returns>This instance to enable method chaining.</returns>
        /// <remarks>
        /// If a sender endpoint filter is registered, only those message from the allowed sender endpoint are propagated.
        /// </remarks>
        IAlphaBaseServiceBus Subscribe<TMessage>(string senderEndpoint)
            where TMessage : class;

        /// <summary>
        /// <para>Register to receive a specific alpha base message for any sender endpoint.</para>
        /// <para>Call Start() on the event subscriber to being processing the managed backlog of pending messages. All other subscribers will receive messages immediately.</para>
        /// </summary>
        /// <typeparam name="TMessage">Message type derived from AlphaBaseMessage.</typeparam>
        /// <returns>This instance to enable method chaining.</returns>
        IAlphaBaseServiceBus Subscribe<TMessage>()
            where TMessage : class;
    }
}

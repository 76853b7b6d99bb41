using System;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// interface for the database service bus.
    /// </summary>
    public interface IDatabaseServiceBus : IServiceBus, IMessageQueueSubscriber, IDisposable,IIdleNotification
    {
        /// <summary>
        /// Same name as the AliveNode setting in IDatabaseSettings.
        /// </summary>
        int AliveNode { get; set; }
        Guid LocalNode { get; set; }
    }
}

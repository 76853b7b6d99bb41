/*
 * Queue item built by TcpSerializer.DeserializeMessage; it adds the incoming frame's message id,
 * whose setter is internal to this assembly.
 */
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Messages
{
    public class TcpMessageQueueItem : MessageQueueItem, ITcpMessageQueueItem
    {
        /// <summary>
        /// Default constructor for serializing
        /// </summary>
        public TcpMessageQueueItem()
        {
        }

        #region Implementation of ITcpMessageQueueItem

        public string Id { get; internal set; }

        #endregion
    }
}

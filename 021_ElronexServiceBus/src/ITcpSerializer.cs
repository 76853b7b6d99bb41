/*
 * Turns messages into bytes and back, and pulls one framed message at a time out of a receive
 * stream it may replace through the ref parameter.
 */
using System.IO;

namespace Elronex.ServiceBus
{
    public interface ITcpSerializer
    {
        byte[] SerializeMessage(object message);

        IMessageQueueItem DeserializeMessage(byte[] bytes);

        byte[] ExtractNextMessage(ref MemoryStream buffer, bool removeBytesRead);
    }
}

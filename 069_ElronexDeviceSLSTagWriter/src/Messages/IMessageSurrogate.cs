/*
 * Per-message serializer contract: WriteToStream encodes a message's fields into a stream and
 * ReadFromStream fills an existing message from one.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    internal interface IMessageSurrogate<TMessage> where TMessage : class
    {
        void WriteToStream(TMessage messageData, Stream stream);
        void ReadFromStream(TMessage messageData, Stream stream);
    }
}

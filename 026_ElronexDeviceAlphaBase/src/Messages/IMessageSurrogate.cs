using System.IO;

namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Each implementation covers the content of one message type; Write and Read must use the same
    /// byte layout.
    /// </summary>
    internal interface IMessageSurrogate<TMessage>
        where TMessage : class
    {
        /// <summary>
        /// Serialize the message data into the provided stream.
        /// </summary>
        /// <param name="messageData">Message instance.</param>
        /// <param name="stream">Stream to Write to.</param>
        void WriteToStream(TMessage messageData, Stream stream);

        /// <summary>
        /// Deserialize the message data from the provided stream into the provided message instance.
        /// </summary>
        /// <param name="messageData">Message instance.</param>
        /// <param name="stream">Stream to read from.</param>
        void ReadFromStream(TMessage messageData, Stream stream);
    }
}

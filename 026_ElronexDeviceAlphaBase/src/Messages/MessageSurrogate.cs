/*
 * Generic layer that casts the untyped message object to TMessage and forwards Write and Read to
 * WriteToStream and ReadFromStream, which concrete surrogates implement; a wrong message type
 * fails at the cast.
 */
using System;
using System.IO;

namespace Elronex.Device.AlphaBase.Messages
{
    internal abstract class MessageSurrogate<TMessage>
        : AbstractMessageSurrogate, IMessageSurrogate<TMessage> where TMessage : class
    {
        protected MessageSurrogate(IChecksum checksum)
				: base(checksum)
        {
        }

        override internal void Write(Object messageData, Stream stream)
        {
            WriteToStream((TMessage)messageData, stream);
        }

        override internal void Read(Object messageData, Stream stream)
        {
            ReadFromStream((TMessage)messageData, stream);
        }

        public abstract void WriteToStream(TMessage messageData, Stream stream);
        public abstract void ReadFromStream(TMessage messageData, Stream stream);
    }
}

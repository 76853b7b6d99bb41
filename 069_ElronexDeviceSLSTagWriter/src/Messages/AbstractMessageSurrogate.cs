/*
 * Bridges untyped surrogate calls to typed ones. The abstract base offers object-based Write, Read
 * and ContainedInStream, plus a logger named after the concrete type. MessageSurrogate<TMessage>
 * casts the object to TMessage and then calls the typed WriteToStream or ReadFromStream.
 */
using System.IO;
using NLog;
using Elronex.Library;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    internal abstract class AbstractMessageSurrogate
    {
        protected Logger Logger { get; private set; }

        public AbstractMessageSurrogate()
        {
            Logger = NLogManager.GetLogger(GetType());
        }
        internal abstract void Write(object messageData, Stream stream);
        internal abstract void Read(object messageData, Stream stream);
        internal abstract bool ContainedInStream(byte[] bytes);
    }

    internal abstract class MessageSurrogate<TMessage> : AbstractMessageSurrogate, IMessageSurrogate<TMessage>
        where TMessage : class
    {
        public abstract void WriteToStream(TMessage messageData, Stream stream);
        public abstract void ReadFromStream(TMessage messageData, Stream stream);

        /// <summary>
        /// Passing an object of any other type throws InvalidCastException, here or in Read.
        /// </summary>
        internal override void Write(object messageData, System.IO.Stream stream)
        {
            WriteToStream((TMessage)messageData, stream);
        }

        internal override void Read(object messageData, System.IO.Stream stream)
        {
            ReadFromStream((TMessage)messageData, stream);
        }
    }

}

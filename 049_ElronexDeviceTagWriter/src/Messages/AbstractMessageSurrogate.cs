/*
 * Provides a non-generic base so callers can serialize or deserialize any message through
 * object-typed Write and Read, plus a raw-byte match test and an error code.
 * MessageSurrogate<TMessage> forwards those calls to typed WriteToStream and ReadFromStream by
 * casting, so passing an object of another type throws InvalidCastException. The constructor calls
 * GetType on the instance, so each surrogate gets a logger named after its concrete class rather
 * than this base.
 */
using Elronex.Device.Base;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    #region base class

    internal abstract class AbstractMessageSurrogate
    {
        internal abstract byte RawErrorCode { get; set; }

        internal abstract void Write(object messageData, Stream stream);

        internal abstract void Read(object messageData, Stream stream);

        internal abstract bool ContainedInStream(byte[] bytes);

        protected Logger Logger { get; private set; }

        public AbstractMessageSurrogate()
        {
            Logger = NLogManager.GetLogger(GetType());
        }
    }

    #endregion base class

    #region support implementation

    internal abstract class MessageSurrogate<TMessage> : AbstractMessageSurrogate, IMessageSurrogate<TMessage> where TMessage : class
    {
        public abstract void WriteToStream(TMessage messageData, Stream stream);

        public abstract void ReadFromStream(TMessage messageData, Stream stream);

        internal override void Write(object messageData, Stream stream)
        {
            WriteToStream((TMessage)messageData, stream);
        }

        internal override void Read(object messageData, Stream stream)
        {
            ReadFromStream((TMessage)messageData, stream);
        }
    }

    #endregion support implementation
}

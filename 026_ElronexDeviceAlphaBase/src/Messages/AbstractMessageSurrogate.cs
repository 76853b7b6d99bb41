/*
 * Non-generic base for message surrogates: holds a logger named after the concrete runtime type
 * and the given checksum, and declares write, read and byte-recognition operations for subclasses.
 */
using System.IO;
using Elronex.Library;
using NLog;

namespace Elronex.Device.AlphaBase.Messages
{
    internal abstract class AbstractMessageSurrogate
    {
        protected Logger Logger { get; private set; }
        protected IChecksum Checksum { get; private set; }

        protected AbstractMessageSurrogate(IChecksum checksum)
        {
            Logger = NLogManager.GetLogger(GetType());
            Checksum = checksum;
        }
        abstract internal void Write(object messageData, Stream stream);
        abstract internal void Read(object messageData, Stream stream);
        abstract internal bool ContainedInStream(byte[] bytes);
    }
}

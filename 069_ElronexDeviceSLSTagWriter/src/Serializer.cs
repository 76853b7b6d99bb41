/*
 * Turns a TagWriterMessage into bytes. The runtime type of its wrapped object selects a surrogate
 * from the shared SurrogateDictionary, which writes the object to a memory stream whose contents
 * are returned.
 */
using System;
using System.IO;
using Elronex.Device.Contracts;
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.Device.SLS.TagWriter
{
    public class Serializer : IMessageSerializer
    {
        private readonly SurrogateDictionary _surrogates;

        public Serializer(SurrogateDictionary surrogates)
        {
            _surrogates = surrogates;
        }

        #region Implementation of IMessageSerializer

        public Byte[] ToArray(IMessage message)
        {
            // Unregistered object types get the raw-data fallback surrogate.
            SurrogateDictionary.SurrogateItem surrogateItem = _surrogates.FindSurrogate(((TagWriterMessage)message).Object);

            using (var stream = new MemoryStream())
            {
                surrogateItem.Surrogate.Write(((TagWriterMessage)message).Object, stream);
                return stream.ToArray();
            }
        }

        #endregion
    }
}

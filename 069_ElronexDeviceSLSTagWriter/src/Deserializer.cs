/*
 * Turns received byte arrays into message objects. It picks a surrogate from the shared
 * SurrogateDictionary, either from a one-shot expected type or by letting surrogates inspect the
 * bytes. That surrogate then fills a fresh instance, which is wrapped in a TagWriterMessage.
 */
using System;
using System.IO;
using Elronex.Device.Contracts;
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.Device.SLS.TagWriter
{
    public class Deserializer : IMessageDeserializer
    {
        private readonly SurrogateDictionary _surrogates;

        public Deserializer(SurrogateDictionary surrogates)
        {
            _surrogates = surrogates;
        }

        public Type ExpectedMessageType { get; set; }

        #region Implementation of IMessageDeserializer

        public IMessage FromArray(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }

            SurrogateDictionary.SurrogateItem surrogateItem = ExpectedMessageType != null ?
                _surrogates.FindSurrogate(ExpectedMessageType) :
                _surrogates.FindSurrogate(bytes);

            // The hint applies to one call only. Later calls fall back to detection from the bytes
            // unless the hint is set again.
            ExpectedMessageType = null;

            var message = Activator.CreateInstance(surrogateItem.MessageType);
            using (var stream = new MemoryStream(bytes))
            {
                surrogateItem.Surrogate.Read(message, stream);
            }

            return new TagWriterMessage { Object = message };
        }

        #endregion
    }
}

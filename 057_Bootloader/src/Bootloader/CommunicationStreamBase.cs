/*
 * Base for communication streams, holding the translator that turns received bytes into reply
 * objects.
 */
using System;
using Bootloader.Exceptions;
using Bootloader.Translator;
using Bootloader.WireTypes;
using MessageHandling;

namespace Bootloader
{
    public class CommunicationStreamBase
    {
        protected ITranslator Translator;

        public CommunicationStreamBase(ITranslator translator)
        {
            Translator = translator;
        }

        /// <summary>
        /// An IndexOutOfRangeException becomes a TranslationErrorObject carrying the bytes, which
        /// the checks reject at once. Any other failure becomes a TimeoutObject and counts as a
        /// retry. A state that is not a byte array is passed on as null.
        /// </summary>
        protected object Translate(object state)
        {
            try
            {
                return Translator.Translate(state as byte[]);
            }
            catch(IndexOutOfRangeException)
            {
                return new TranslationErrorObject(state as byte[]);
            }
            catch
            {
                return new TimeoutObject();
            }
        }

        protected bool ValidatePacket(byte[] packet, bool throwException)
        {
            return Translator.ValidatePacket(packet, throwException);
        }
    }
}

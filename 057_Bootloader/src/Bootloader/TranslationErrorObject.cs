/*
 * Holds reply bytes the translator could not decode; ErrorBytes renders them as hex for error
 * messages.
 */
using Elronex.Extensions;

namespace Bootloader
{
    internal class TranslationErrorObject
    {
        public byte[] Bytes { get; set; }     

        public TranslationErrorObject(byte[] bytes)
        {
            Bytes = bytes;
        }

        public string ErrorBytes()
        {
            return Bytes.ToHex(); 
        }
    }
}

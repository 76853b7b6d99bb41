/*
 * Wraps one response-factor index byte and serializes it as a one-byte array.
 */
using Elronex.Serialization;

namespace Elronex.Stellar.Data
{
    public class ResponseFactorIndexParameter : IStellarSerializable
    {
        public ResponseFactorIndexParameter( byte index )
        {
            this.index = index;
        }

        public byte[] ToByte()
        {
            return new byte[] { index };
        }

        readonly byte index;
    }
}

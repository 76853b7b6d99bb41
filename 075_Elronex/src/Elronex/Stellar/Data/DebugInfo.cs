/*
 * Abstract base whose subclasses implement Validate to accept or reject a byte array.
 */
namespace Elronex.Stellar.Data
{
    public abstract class DebugInfo
    {
        public abstract bool Validate(byte[] b);
    }
}

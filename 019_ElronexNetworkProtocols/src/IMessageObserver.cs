/*
 * Receives each complete frame that a protocol parser has assembled, as raw bytes.
 */
namespace Elronex.NetworkProtocols
{
    public interface IMessageObserver
    {
        void Notify( byte[] message );
    }
}

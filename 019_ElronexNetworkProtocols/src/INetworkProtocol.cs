/*
 * A frame parser that is fed one byte at a time and reports complete frames to a settable
 * observer.
 */
namespace Elronex.NetworkProtocols
{
    public interface INetworkProtocol
    {
        void Parse( byte singleByte );
        void SetObserver( IMessageObserver messageObserver );
    }
}

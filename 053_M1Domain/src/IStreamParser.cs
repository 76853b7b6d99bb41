/*
 * Turns a received byte stream into whole frames, fed one byte or many at a time, and passes each
 * completed frame to the observer.
 */
namespace M1.Domain
{
    using Elronex.NetworkProtocols;

    public interface IStreamParser
    {
        void Parse(byte data);

        void Parse(byte[] data);

        void Reset();

        void SetObserver(IMessageObserver observer);
    }
}

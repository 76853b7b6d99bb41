/*
 * Contract for frame parsers fed by a byte stream that report complete frames to a replaceable
 * observer.
 */
using Elronex.NetworkProtocols;

namespace MIVANOR.Domain
{
    public interface IStreamParser
    {
        void Parse(byte data);
        void Parse(byte[] data);
        void SetObserver(IMessageObserver observer);
        void Reset();
    }
}

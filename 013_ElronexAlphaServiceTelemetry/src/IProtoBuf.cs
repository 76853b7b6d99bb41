/*
 * Pairs a type with a protobuf-net IExtensible message, giving conversion in both directions.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry
{
    public interface IProtoBuf<T> where T : IExtensible
    {
        T ToProtoBuf();
        void FromProtoBuf(T protoBuf);
    }
}

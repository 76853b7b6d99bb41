/*
 * Carries a payload as protobuf bytes together with its runtime type name; HasPayload also
 * requires at least one byte.
 */
namespace Elronex.AlphaService.Messages
{
    public class RawMessage : Message<byte[]>
    {
        public RawMessage()
        {
        }

        public RawMessage(object payload)
        {
            MessageType = payload.GetType().ToString();
            Payload = Serializer.Instance.SerializePayload(payload.GetType(), payload);
        }

        public override bool HasPayload => base.HasPayload && Payload.Length > 0;
    }
}

using ProtoBuf;

namespace Elronex.AlphaService.Messages
{
    /// <summary>
    /// The envelope every message crosses a TCP peer link in: Serializer writes it with a Base128
    /// length prefix and puts the protobuf bytes of the payload type named by message_type in
    /// payload. The byte[] fields hold UTF-8 text; source and receiver stay null when unset.
    /// </summary>
    [ProtoContract(Name = "MessageFrame")]
    public class MessageFrame
    {
        [ProtoMember(1, Name = "id")]
        public byte[] id { get; set; }

        [ProtoMember(2, Name = "timestamp_utc")]
        public long timestamp_utc { get; set; }

        [ProtoMember(3, Name = "source")]
        public byte[] source { get; set; }

        [ProtoMember(4, Name = "sender")]
        public byte[] sender { get; set; }

        [ProtoMember(5, Name = "receiver")]
        public byte[] receiver { get; set; }

        [ProtoMember(6, Name = "message_type")]
        public string message_type { get; set; }

        [ProtoMember(7, Name = "payload")]
        public byte[] payload { get; set; }

        [ProtoMember(8, Name = "priority")]
        public Priority priority { get; set; }

        [ProtoContract(Name = "Priority")]
        public enum Priority
        {
            [ProtoEnum(Name = "DEFAULT", Value = 0)]
            DEFAULT = 0,

            [ProtoEnum(Name = "HIGH", Value = 1)]
            HIGH = 1
        }
    }
}

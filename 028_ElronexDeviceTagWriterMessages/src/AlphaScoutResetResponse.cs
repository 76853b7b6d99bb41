/*
 * Carries an instrument id and an integer ack as protobuf-net fields 1 and 2. It has the same
 * layout, equality and hashing as AlphaScoutRedundantAlarmResponse but is a separate type, so an
 * instance never equals one of that type.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages {
  [ProtoContract(Name=@"AlphaScoutResetResponse")]
  public class AlphaScoutResetResponse : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage
    , IExtensible
    {
    private int _instrument_id;
    private int _ack;
    private IExtension extensionObject;

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != typeof (AlphaScoutResetResponse)) return false;
      // The exact GetType check is what makes instances with equal fields but different message
      // types unequal.
      return Equals((AlphaScoutResetResponse) obj);
    }

    public bool Equals(AlphaScoutResetResponse other) {
      if (ReferenceEquals(null, other)) return false;
      if (ReferenceEquals(this, other)) return true;
      return other._instrument_id == _instrument_id && other._ack == _ack && Equals(other.extensionObject, extensionObject);
    }

    public override int GetHashCode() {
      unchecked {
        var result = _instrument_id;
        // For example, instrument_id 2 and ack 3 give 794 ^ 3 = 793 before the extension store is
        // mixed in.
        result = (result*397) ^ _ack;
        result = (result*397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaScoutResetResponse left, AlphaScoutResetResponse right) {
      return Equals(left, right);
    }

    public static bool operator !=(AlphaScoutResetResponse left, AlphaScoutResetResponse right) {
      return !Equals(left, right);
    }

    public AlphaScoutResetResponse() {
    }

    [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int instrument_id
    { get { return _instrument_id; } set { _instrument_id = value; } }

    /// <summary>
    /// Negative acks encode as ten-byte varints under TwosComplement, while 0 is omitted.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"ack", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ack
    { get { return _ack; } set { _ack = value; } }
    /// <summary>
    /// Keeps fields outside 1–2 that arrive on the wire.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

/*
 * Carries an instrument id and an integer reset value as protobuf-net fields 1 and 2, with value
 * equality and hashing over both ints and the extension store. The == and != operators go through
 * object.Equals, which handles null operands and then calls the typed Equals through the override.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages {
  [ProtoContract(Name=@"AlphaScoutResetRequest")]
  public class AlphaScoutResetRequest : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage
    , IExtensible
    {
    private int _instrument_id;
    private int _reset;
    private IExtension extensionObject;

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != typeof (AlphaScoutResetRequest)) return false;
      return Equals((AlphaScoutResetRequest) obj);
    }

    public bool Equals(AlphaScoutResetRequest other) {
      if (ReferenceEquals(null, other)) return false;
      if (ReferenceEquals(this, other)) return true;
      // Ids are compared before reset values. Both must match, along with the extension stores.
      return other._instrument_id == _instrument_id && other._reset == _reset && Equals(other.extensionObject, extensionObject);
    }

    public override int GetHashCode() {
      unchecked {
        var result = _instrument_id;
        // With id 5 and reset 0, the running hash is 5*397 ^ 0 = 1985 before the extension store
        // is mixed in.
        result = (result*397) ^ _reset;
        result = (result*397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaScoutResetRequest left, AlphaScoutResetRequest right) {
      return Equals(left, right);
    }

    public static bool operator !=(AlphaScoutResetRequest left, AlphaScoutResetRequest right) {
      return !Equals(left, right);
    }

    public AlphaScoutResetRequest() {
    }

    [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int instrument_id
    { get { return _instrument_id; } set { _instrument_id = value; } }

    /// <summary>
    /// A reset of 0 is never written. An encoded request with reset 0 carries only its id, or
    /// nothing at all if the id is 0 too.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"reset", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reset
    { get { return _reset; } set { _reset = value; } }
    /// <summary>
    /// Keeps fields outside 1–2 read from the wire, so re-encoding writes them back.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

/*
 * Pairs an instrument_id with an alpha_mitter_id in a protobuf-net message whose equality and hash
 * cover both ints and the extension store. Serialization goes through the two properties on wire
 * fields 1 and 2. Fields the contract does not know are kept in extensionObject through the
 * explicit IExtensible method.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages {
  [ProtoContract(Name=@"AlphaScoutPairedAlphaMitterResponse")]
  public class AlphaScoutPairedAlphaMitterResponse : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage
    , IExtensible
    {
    private int _instrument_id;
    private int _alpha_mitter_id;
    private IExtension extensionObject;

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != typeof (AlphaScoutPairedAlphaMitterResponse)) return false;
      return Equals((AlphaScoutPairedAlphaMitterResponse) obj);
    }

    public bool Equals(AlphaScoutPairedAlphaMitterResponse other) {
      if (ReferenceEquals(null, other)) return false;
      if (ReferenceEquals(this, other)) return true;
      return other._instrument_id == _instrument_id && other._alpha_mitter_id == _alpha_mitter_id && Equals(other.extensionObject, extensionObject);
    }

    public override int GetHashCode() {
      unchecked {
        var result = _instrument_id;
        // Each field is folded in order, so swapping the two ids changes the hash. Ids 1 and 2
        // give a running value of (1*397)^2 = 399, while ids 2 and 1 give 794^1 = 795.
        result = (result*397) ^ _alpha_mitter_id;
        result = (result*397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaScoutPairedAlphaMitterResponse left, AlphaScoutPairedAlphaMitterResponse right) {
      return Equals(left, right);
    }

    public static bool operator !=(AlphaScoutPairedAlphaMitterResponse left, AlphaScoutPairedAlphaMitterResponse right) {
      return !Equals(left, right);
    }

    public AlphaScoutPairedAlphaMitterResponse() {
    }

    [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int instrument_id
    { get { return _instrument_id; } set { _instrument_id = value; } }

    /// <summary>
    /// Field number 2 is the wire identity. Renaming the property leaves the encoding alone, but
    /// changing the number 2 breaks compatibility with messages already encoded.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"alpha_mitter_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int alpha_mitter_id
    { get { return _alpha_mitter_id; } set { _alpha_mitter_id = value; } }
    /// <summary>
    /// protobuf-net calls this. With createIfMissing true it allocates the store on first need;
    /// with false it returns null when no store exists yet.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

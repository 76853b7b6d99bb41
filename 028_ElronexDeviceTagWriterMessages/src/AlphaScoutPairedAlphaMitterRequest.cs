/*
 * Carries one integer, instrument_id, as a protobuf-net message with value equality, and marks
 * itself as a tag writer AlphaScout message through three interfaces. protobuf-net writes and
 * reads wire field 1 through the instrument_id property. Fields the contract does not know are
 * kept in extensionObject, and that store also takes part in equality and hashing.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages {
  [ProtoContract(Name=@"AlphaScoutPairedAlphaMitterRequest")]
  public class AlphaScoutPairedAlphaMitterRequest : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage
    , IExtensible
    {
    private int _instrument_id;
    private IExtension extensionObject;

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      // The exact type check means a derived instance never equals this type, which keeps Equals
      // symmetric.
      if (obj.GetType() != typeof (AlphaScoutPairedAlphaMitterRequest)) return false;
      return Equals((AlphaScoutPairedAlphaMitterRequest) obj);
    }

    public bool Equals(AlphaScoutPairedAlphaMitterRequest other) {
      if (ReferenceEquals(null, other)) return false;
      if (ReferenceEquals(this, other)) return true;
      return other._instrument_id == _instrument_id && Equals(other.extensionObject, extensionObject);
    }

    public override int GetHashCode() {
      unchecked {
        var result = _instrument_id;
        // Example: instrument_id 3 with no extension gives 3*397 ^ 0 = 1191. unchecked lets large
        // ids wrap instead of throwing.
        result = (result*397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaScoutPairedAlphaMitterRequest left, AlphaScoutPairedAlphaMitterRequest right) {
      return Equals(left, right);
    }

    public static bool operator !=(AlphaScoutPairedAlphaMitterRequest left, AlphaScoutPairedAlphaMitterRequest right) {
      return !Equals(left, right);
    }

    public AlphaScoutPairedAlphaMitterRequest() {
    }

    /// <summary>
    /// With IsRequired false and a default of 0, protobuf-net skips writing a zero id.
    /// TwosComplement encodes the id as a plain varint.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int instrument_id
    { get { return _instrument_id; } set { _instrument_id = value; } }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

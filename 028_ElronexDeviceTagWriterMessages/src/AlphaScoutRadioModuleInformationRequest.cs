/*
 * Wraps a single instrument_id in a protobuf-net message whose type alone sets it apart from the
 * other single-id messages. Its equality and hashing follow the same pattern as theirs, and
 * unknown wire fields are kept in extensionObject.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages {
  [ProtoContract(Name=@"AlphaScoutRadioModuleInformationRequest")]
  public class AlphaScoutRadioModuleInformationRequest : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage
    , IExtensible
    {
    private int _instrument_id;
    private IExtension extensionObject;

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != typeof (AlphaScoutRadioModuleInformationRequest)) return false;
      return Equals((AlphaScoutRadioModuleInformationRequest) obj);
    }

    public bool Equals(AlphaScoutRadioModuleInformationRequest other) {
      if (ReferenceEquals(null, other)) return false;
      if (ReferenceEquals(this, other)) return true;
      // Two instances are equal only when their ids match and their extension stores are equal.
      // Two fresh instances both hold null there, so they compare equal.
      return other._instrument_id == _instrument_id && Equals(other.extensionObject, extensionObject);
    }

    public override int GetHashCode() {
      unchecked {
        var result = _instrument_id;
        result = (result*397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaScoutRadioModuleInformationRequest left, AlphaScoutRadioModuleInformationRequest right) {
      return Equals(left, right);
    }

    public static bool operator !=(AlphaScoutRadioModuleInformationRequest left, AlphaScoutRadioModuleInformationRequest right) {
      return !Equals(left, right);
    }

    public AlphaScoutRadioModuleInformationRequest() {
    }

    /// <summary>
    /// An id of 0 is not written to the wire, so a reader cannot tell an explicit 0 from an absent
    /// field; both decode to 0.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int instrument_id
    { get { return _instrument_id; } set { _instrument_id = value; } }
    /// <summary>
    /// Gives protobuf-net the store for fields other than 1 so they survive re-encoding.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

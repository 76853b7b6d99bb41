/*
 * Describes a radio module through five ints carried as protobuf-net fields 1 to 5: instrument id,
 * module serial, firmware release and build, and preferred basestation id. Equals and GetHashCode
 * walk the same five fields in the same order, plus the extension store. Any field added to the
 * contract must therefore be added to both, so that equal objects keep hashing alike. Unknown
 * fields read from the wire sit in extensionObject and are compared too.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages {
  [ProtoContract(Name=@"AlphaScoutRadioModuleInformationResponse")]
  public class AlphaScoutRadioModuleInformationResponse : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage
    , IExtensible
    {
    private int _instrument_id;
    private int _radiomodule_serial_id;
    private int _radiomodule_firmware_release;
    private int _radiomodule_firmware_build;
    private int _preferred_basestation_id;
    private IExtension extensionObject;

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != typeof (AlphaScoutRadioModuleInformationResponse)) return false;
      return Equals((AlphaScoutRadioModuleInformationResponse) obj);
    }

    public bool Equals(AlphaScoutRadioModuleInformationResponse other) {
      if (ReferenceEquals(null, other)) return false;
      if (ReferenceEquals(this, other)) return true;
      // Comparison stops at the first field that differs, checking the ids before the firmware
      // numbers and the extension store last.
      return other._instrument_id == _instrument_id && other._radiomodule_serial_id == _radiomodule_serial_id && other._radiomodule_firmware_release == _radiomodule_firmware_release && other._radiomodule_firmware_build == _radiomodule_firmware_build && other._preferred_basestation_id == _preferred_basestation_id && Equals(other.extensionObject, extensionObject);
    }

    public override int GetHashCode() {
      unchecked {
        // Starting from instrument_id and multiplying by 397 before each XOR spreads earlier
        // fields into higher bits. For example, fields 1, 0, 0, 0, 0 give 397 after the second
        // step and keep multiplying from there, with wraparound allowed by unchecked.
        var result = _instrument_id;
        result = (result*397) ^ _radiomodule_serial_id;
        result = (result*397) ^ _radiomodule_firmware_release;
        result = (result*397) ^ _radiomodule_firmware_build;
        result = (result*397) ^ _preferred_basestation_id;
        result = (result*397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaScoutRadioModuleInformationResponse left, AlphaScoutRadioModuleInformationResponse right) {
      return Equals(left, right);
    }

    public static bool operator !=(AlphaScoutRadioModuleInformationResponse left, AlphaScoutRadioModuleInformationResponse right) {
      return !Equals(left, right);
    }

    public AlphaScoutRadioModuleInformationResponse() {
    }

    [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int instrument_id
    { get { return _instrument_id; } set { _instrument_id = value; } }

    [ProtoMember(2, IsRequired = false, Name=@"radiomodule_serial_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int radiomodule_serial_id
    { get { return _radiomodule_serial_id; } set { _radiomodule_serial_id = value; } }

    /// <summary>
    /// Release and build are separate varints, so release 3 with build 12 travels as two fields,
    /// and each is omitted when it is 0.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"radiomodule_firmware_release", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int radiomodule_firmware_release
    { get { return _radiomodule_firmware_release; } set { _radiomodule_firmware_release = value; } }

    [ProtoMember(4, IsRequired = false, Name=@"radiomodule_firmware_build", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int radiomodule_firmware_build
    { get { return _radiomodule_firmware_build; } set { _radiomodule_firmware_build = value; } }

    /// <summary>
    /// Field 5 is the highest number in use here. A new field needs a number not already taken by
    /// fields 1 to 5.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name=@"preferred_basestation_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int preferred_basestation_id
    { get { return _preferred_basestation_id; } set { _preferred_basestation_id = value; } }
    /// <summary>
    /// Lets protobuf-net keep fields outside 1–5, so that re-serializing this object writes them
    /// back.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

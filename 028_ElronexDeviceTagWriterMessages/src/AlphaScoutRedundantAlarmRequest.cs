/*
 * Carries an instrument id and three enum settings (auto-sleep, default display and pairing mode)
 * as protobuf-net fields 1 to 4. The nested enums give the wire values each setting may take. Each
 * enum field starts at the value its DefaultValue attribute names. A setting left at that value is
 * not written, and a reader that finds it absent keeps the same value.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages {
  [ProtoContract(Name=@"AlphaScoutRedundantAlarmRequest")]
  public class AlphaScoutRedundantAlarmRequest : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage
    , IExtensible
    {
    private int _instrument_id;
    private IExtension extensionObject;

    protected bool Equals(AlphaScoutRedundantAlarmRequest other) {
      return _instrument_id == other._instrument_id && _autosleep.Equals(other._autosleep) && _display.Equals(other._display) && _pairing.Equals(other._pairing) && Equals(extensionObject, other.extensionObject);
    }

    public override int GetHashCode() {
      unchecked {
        var hashCode = _instrument_id;
        hashCode = (hashCode*397) ^ _autosleep.GetHashCode();
        hashCode = (hashCode*397) ^ _display.GetHashCode();
        hashCode = (hashCode*397) ^ _pairing.GetHashCode();
        hashCode = (hashCode*397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return hashCode;
      }
    }

    public static bool operator ==(AlphaScoutRedundantAlarmRequest left, AlphaScoutRedundantAlarmRequest right) {
      return Equals(left, right);
    }

    public static bool operator !=(AlphaScoutRedundantAlarmRequest left, AlphaScoutRedundantAlarmRequest right) {
      return !Equals(left, right);
    }

    public override bool Equals(object obj) {
      return base.Equals(obj);
    }

    /// <summary>
    /// Pairing values 1 and 2 are the numbers written to the wire, so changing them breaks
    /// compatibility with messages already encoded.
    /// </summary>
    [ProtoContract(Name=@"Pairing")]
    public enum Pairing
    {
      
      [ProtoEnum(Name=@"OpenParing", Value=1)]
      OpenParing = 1,
            
      [ProtoEnum(Name=@"TagRequired", Value=2)]
      TagRequired = 2,
    }
      
    [ProtoContract(Name=@"AutoSleep")]
    public enum AutoSleep
    {
      
      /// <summary>
      /// 0 is not a member of AutoSleep, so an instance's starting value comes from the field
      /// initializer rather than from the enum's zero.
      /// </summary>
      [ProtoEnum(Name=@"Minutes", Value=85)]
      Minutes = 85,
            
      [ProtoEnum(Name=@"Off", Value=170)]
      Off = 170,
    }
      
    [ProtoContract(Name=@"DefaultDisplay")]
    public enum DefaultDisplay
    {
      
      [ProtoEnum(Name=@"CurrentPressure", Value=1)]
      CurrentPressure = 1,
            
      [ProtoEnum(Name=@"RemainingTime", Value=2)]
      RemainingTime = 2,
    }
      /// <summary>
      /// These initializers must stay in step with the DefaultValue attributes below. protobuf-net
      /// omits a value equal to the attribute and leaves the field untouched when it is absent, so
      /// a mismatch would decode a different setting from the one sent.
      /// </summary>
      private AlphaScoutRedundantAlarmRequest.AutoSleep _autosleep = AlphaScoutRedundantAlarmRequest.AutoSleep.Minutes;
    private AlphaScoutRedundantAlarmRequest.DefaultDisplay _display = AlphaScoutRedundantAlarmRequest.DefaultDisplay.CurrentPressure;
    private AlphaScoutRedundantAlarmRequest.Pairing _pairing = AlphaScoutRedundantAlarmRequest.Pairing.OpenParing;
    public AlphaScoutRedundantAlarmRequest() {
    }

    [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int instrument_id
    { get { return _instrument_id; } set { _instrument_id = value; } }

    /// <summary>
    /// Enums are written as their underlying ints, so Off goes out as 170 and Minutes is omitted as
    /// the default.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"autosleep", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(AlphaScoutRedundantAlarmRequest.AutoSleep.Minutes)]
    public AlphaScoutRedundantAlarmRequest.AutoSleep autosleep
    {
      get { return _autosleep; }
      set { _autosleep = value; }
    }

    [ProtoMember(3, IsRequired = false, Name=@"display", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(AlphaScoutRedundantAlarmRequest.DefaultDisplay.CurrentPressure)]
    public AlphaScoutRedundantAlarmRequest.DefaultDisplay display
    {
      get { return _display; }
      set { _display = value; }
    }

    /// <summary>
    /// OpenParing is the default and is left off the wire, so of the two named modes only
    /// TagRequired is written.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"pairing", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(AlphaScoutRedundantAlarmRequest.Pairing.OpenParing)]
    public AlphaScoutRedundantAlarmRequest.Pairing pairing
    {
      get { return _pairing; }
      set { _pairing = value; }
    }
    /// <summary>
    /// Retains fields outside 1–4 read from the wire.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

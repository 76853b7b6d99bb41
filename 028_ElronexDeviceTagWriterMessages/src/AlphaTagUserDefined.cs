/*
 * Declares a protobuf-net contract with three enum fields at tags 1 to 3, primary_alarm,
 * secondary_alarm and appearance, plus an extension object for unknown tags. The two enums are
 * nested in the class. Equals compares the three fields and then the extension. GetHashCode mixes
 * the same four values in the same order with the multiply-by-397 scheme, wrapping on overflow.
 * Each field starts at its zero-valued member, so all three are omitted from the wire until set
 * otherwise.
 */
using ProtoBuf;
using System.ComponentModel;


namespace Elronex.Device.TagWriter.Messages
{
  [global::ProtoBuf.ProtoContract(Name=@"AlphaTagUserDefined")]
  public class AlphaTagUserDefined : ITagWriterAlphaTagMessageData, global::ProtoBuf.IExtensible
  {
    public bool Equals(AlphaTagUserDefined other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // Each enum is boxed and compared through object.Equals, which matches on the underlying
      // value. Any difference in the three fields or the extension makes the instances unequal.
      return Equals(other._primary_alarm, _primary_alarm) && Equals(other._secondary_alarm, _secondary_alarm) && Equals(other._appearance, _appearance) && Equals(other.extensionObject, extensionObject);
    }
    
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      if(obj.GetType() != typeof(AlphaTagUserDefined))
        return false;
      return Equals((AlphaTagUserDefined)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        // An enum hashes as its underlying int. For HIGH, MEDIUM, CONTINUOUS and no extension, the
        // steps give 100, then 39700 ^ 10 = 39710, then 15764870 ^ 1 = 15764871. The last multiply
        // by 397 exceeds int.MaxValue and wraps to 1963686491.
        result = (result * 397) ^ _primary_alarm.GetHashCode();
        result = (result * 397) ^ _secondary_alarm.GetHashCode();
        result = (result * 397) ^ _appearance.GetHashCode();
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaTagUserDefined left, AlphaTagUserDefined right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaTagUserDefined left, AlphaTagUserDefined right)
    {
      return !Equals(left, right);
    }
    
    /// <summary>
    /// OFF is value 0 and also the DefaultValue, so an alarm left at OFF is not serialized and a
    /// missing tag reads back as OFF.
    /// </summary>
    private AlarmType _primary_alarm = AlarmType.OFF;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"primary_alarm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(AlarmType.OFF)]
    public AlarmType primary_alarm
    {
      get { return _primary_alarm; }
      set { _primary_alarm = value; }
    }
    
    /// <summary>
    /// Uses the same enum and omission rule as the primary alarm, but at tag 2, so swapping the two
    /// fields changes the wire meaning.
    /// </summary>
    private AlarmType _secondary_alarm = AlarmType.OFF;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"secondary_alarm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(AlarmType.OFF)]
    public AlarmType secondary_alarm
    {
      get { return _secondary_alarm; }
      set { _secondary_alarm = value; }
    }
    
    /// <summary>
    /// ONCE is value 0 and the default, so only CONTINUOUS appears on the wire as tag 3.
    /// </summary>
    private AppearanceType _appearance = AppearanceType.ONCE;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"appearance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(AppearanceType.ONCE)]
    public AppearanceType appearance
    {
      get { return _appearance; }
      set { _appearance = value; }
    }
    
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    
    /// <summary>
    /// The wire carries the numeric values 0, 10 and 100, so those numbers must stay fixed even if
    /// a member name changes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"AlarmType")]
    public enum AlarmType
    {
      
      [global::ProtoBuf.ProtoEnum(Name=@"OFF", Value=0)]
      OFF = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"MEDIUM", Value=10)]
      MEDIUM = 10,
            
      [global::ProtoBuf.ProtoEnum(Name=@"HIGH", Value=100)]
      HIGH = 100
    }
  
    /// <summary>
    /// Shares nothing with AlarmType except the zero default. Its values 0 and 1 are what tag 3
    /// carries.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"AppearanceType")]
    public enum AppearanceType
    {
      
      [global::ProtoBuf.ProtoEnum(Name=@"ONCE", Value=0)]
      ONCE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CONTINUOUS", Value=1)]
      CONTINUOUS = 1
    }
  }
}

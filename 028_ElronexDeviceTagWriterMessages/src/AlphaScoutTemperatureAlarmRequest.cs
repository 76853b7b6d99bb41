/*
 * Defines four protobuf-net message contracts, named as request and response pairs: a temperature
 * alarm pair and a time-remaining calculation pair. Each class holds instrument_id at tag 1 and
 * one int or enum field at tag 2. Each class also keeps any unknown wire fields in a protobuf-net
 * extension object. Equals compares those fields and the extension object, and GetHashCode mixes
 * the same values in the same order, so the two stay consistent. The == and != operators route
 * through the static object.Equals into the overridden Equals. The setters are public, so an
 * instance used as a hash key must not be changed while it is stored.
 */
using ProtoBuf;
using System.ComponentModel;


namespace Elronex.Device.TagWriter.Messages
{
  /// <summary>
  /// Fields are matched on the wire by tag numbers 1 and 2, not by property name. Renaming a
  /// property is harmless, but changing a tag breaks compatibility with data written earlier.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"AlphaScoutTemperatureAlarmRequest")]
  public class AlphaScoutTemperatureAlarmRequest : ITagWriterAlphaScoutMessageData, global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null never matches and the same reference always does. Only an object of exactly this
    /// runtime type reaches the field comparison.
    /// </summary>
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      // GetType is compared instead of using is, so an instance of a derived class never equals a
      // base instance, which keeps Equals symmetric.
      if(obj.GetType() != typeof(AlphaScoutTemperatureAlarmRequest))
        return false;
      return Equals((AlphaScoutTemperatureAlarmRequest)obj);
    }
    
    public bool Equals(AlphaScoutTemperatureAlarmRequest other)
    {
      // This comparison uses the overloaded == below, which calls the static object.Equals. That
      // call returns at its own null check without calling back here, so there is no recursion.
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // The extension object is compared with the static object.Equals, so two absent extensions
      // match. When both are present, the result is whatever the extension's own Equals decides.
      return other._instrument_id == _instrument_id && other._temp_level == _temp_level && Equals(other.extensionObject, extensionObject);
    }
    
    /// <summary>
    /// Each field is folded in by multiplying the running value by 397 and XOR-ing in the next
    /// value, in the field order Equals uses. With instrument_id 5, temp_level 2 and no extension,
    /// the steps give 5, then 1985 ^ 2 = 1987, then 1987 * 397 ^ 0 = 788839.
    /// </summary>
    public override int GetHashCode()
    {
      // unchecked lets the multiplications wrap around instead of throwing when the build enables
      // overflow checking.
      unchecked
      {
        int result = 0;
        result = (result * 397) ^ _instrument_id;
        result = (result * 397) ^ _temp_level;
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }
    
    /// <summary>
    /// Equals here binds to the static object.Equals, since the typed overload takes one argument.
    /// Two nulls are equal, a single null is unequal, and otherwise the overridden Equals(object)
    /// decides.
    /// </summary>
    public static bool operator ==(AlphaScoutTemperatureAlarmRequest left, AlphaScoutTemperatureAlarmRequest right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaScoutTemperatureAlarmRequest left, AlphaScoutTemperatureAlarmRequest right)
    {
      return !Equals(left, right);
    }
    
    private int _instrument_id;
    /// <summary>
    /// TwosComplement writes the int as a plain varint, so a negative instrument id costs ten bytes
    /// on the wire. Because the field is optional with default 0, a 0 is not written and reads back
    /// as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int instrument_id
    {
      get { return _instrument_id; }
      set { _instrument_id = value; }
    }
    private int _temp_level;
    /// <summary>
    /// Tag 2 follows the same rule, so a reader cannot tell an explicit temp_level of 0 from one
    /// that was never sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"temp_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int temp_level
    {
      get { return _temp_level; }
      set { _temp_level = value; }
    }
    
		/// <summary>
		/// Holds fields read from the wire whose tags this contract does not declare, so they are
		/// written back out on re-serialization. It stays null until protobuf-net asks for it with
		/// createIfMissing set.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Extensible.GetExtensionObject assigns through the ref, so an extension created here is
		/// kept in the field for later calls.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
    
  /// <summary>
  /// Has the same shape and rules as the request, with an int ack at tag 2 that is also omitted
  /// from the wire when 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"AlphaScoutTemperatureAlarmResponse")]
  public class AlphaScoutTemperatureAlarmResponse : ITagWriterAlphaScoutMessageData, global::ProtoBuf.IExtensible
  {
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      if(obj.GetType() != typeof(AlphaScoutTemperatureAlarmResponse))
        return false;
      return Equals((AlphaScoutTemperatureAlarmResponse)obj);
    }
    
    public bool Equals(AlphaScoutTemperatureAlarmResponse other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      return other._instrument_id == _instrument_id && other._ack == _ack && Equals(other.extensionObject, extensionObject);
    }
    
    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        result = (result * 397) ^ _instrument_id;
        result = (result * 397) ^ _ack;
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }
    
    public static bool operator ==(AlphaScoutTemperatureAlarmResponse left, AlphaScoutTemperatureAlarmResponse right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaScoutTemperatureAlarmResponse left, AlphaScoutTemperatureAlarmResponse right)
    {
      return !Equals(left, right);
    }
    
    private int _instrument_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int instrument_id
    {
      get { return _instrument_id; }
      set { _instrument_id = value; }
    }
    private int _ack;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int ack
    {
      get { return _ack; }
      set { _ack = value; }
    }
    
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
    
  /// <summary>
  /// Tag 2 here is an enum, so Equals boxes both values and compares them through object.Equals.
  /// The hash uses the enum's GetHashCode, which is the hash of its underlying int.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"AlphaScoutTimeRemainingCalculationRequest")]
  public class AlphaScoutTimeRemainingCalculationRequest : ITagWriterAlphaScoutMessageData, global::ProtoBuf.IExtensible
  {
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      if(obj.GetType() != typeof(AlphaScoutTimeRemainingCalculationRequest))
        return false;
      return Equals((AlphaScoutTimeRemainingCalculationRequest)obj);
    }
    
    public bool Equals(AlphaScoutTimeRemainingCalculationRequest other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      return other._instrument_id == _instrument_id && Equals(other._calc_pressure_point, _calc_pressure_point) && Equals(other.extensionObject, extensionObject);
    }
    
    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        result = (result * 397) ^ _instrument_id;
        result = (result * 397) ^ _calc_pressure_point.GetHashCode();
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }
    
    public static bool operator ==(AlphaScoutTimeRemainingCalculationRequest left, AlphaScoutTimeRemainingCalculationRequest right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaScoutTimeRemainingCalculationRequest left, AlphaScoutTimeRemainingCalculationRequest right)
    {
      return !Equals(left, right);
    }
    
    private int _instrument_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int instrument_id
    {
      get { return _instrument_id; }
      set { _instrument_id = value; }
    }
    
    /// <summary>
    /// Starts at CalcToZeroPSI to match the DefaultValue attribute. A request left at that value
    /// carries no tag 2, and a message without tag 2 reads back as CalcToZeroPSI.
    /// </summary>
    private CalcPressurePoint _calc_pressure_point = CalcPressurePoint.CalcToZeroPSI;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"calc_pressure_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(CalcPressurePoint.CalcToZeroPSI)]
    public CalcPressurePoint calc_pressure_point
    {
      get { return _calc_pressure_point; }
      set { _calc_pressure_point = value; }
    }
    
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    
    /// <summary>
    /// The wire carries the numeric values 0 and 170, so those numbers must stay fixed even if the
    /// member names change.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"CalcPressurePoint")]
    public enum CalcPressurePoint
    {
      
      [global::ProtoBuf.ProtoEnum(Name=@"CalcToZeroPSI", Value=0)]
      CalcToZeroPSI = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CalcToLowPressureSetPoint", Value=170)]
      CalcToLowPressureSetPoint = 170
    }
  }
    
  /// <summary>
  /// Its tags, types and equality rules are identical to AlphaScoutTemperatureAlarmResponse, so
  /// both encode to the same bytes for the same field values.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"AlphaScoutTimeRemainingCalculationResponse")]
  public class AlphaScoutTimeRemainingCalculationResponse : ITagWriterAlphaScoutMessageData, global::ProtoBuf.IExtensible
  {
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      if(obj.GetType() != typeof(AlphaScoutTimeRemainingCalculationResponse))
        return false;
      return Equals((AlphaScoutTimeRemainingCalculationResponse)obj);
    }
    
    public bool Equals(AlphaScoutTimeRemainingCalculationResponse other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      return other._instrument_id == _instrument_id && other._ack == _ack && Equals(other.extensionObject, extensionObject);
    }
    
    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        result = (result * 397) ^ _instrument_id;
        result = (result * 397) ^ _ack;
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }
    
    public static bool operator ==(AlphaScoutTimeRemainingCalculationResponse left, AlphaScoutTimeRemainingCalculationResponse right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaScoutTimeRemainingCalculationResponse left, AlphaScoutTimeRemainingCalculationResponse right)
    {
      return !Equals(left, right);
    }
    
    private int _instrument_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int instrument_id
    {
      get { return _instrument_id; }
      set { _instrument_id = value; }
    }
    private int _ack;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int ack
    {
      get { return _ack; }
      set { _ack = value; }
    }
    
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

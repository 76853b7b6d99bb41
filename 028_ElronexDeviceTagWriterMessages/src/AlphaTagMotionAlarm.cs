/*
 * Declares a protobuf-net contract with a single bool, active, at tag 1, plus an extension object
 * for unknown tags. Equality compares the flag and then the extension. The hash folds in the
 * flag's hash and the extension's hash with the multiply-by-397 scheme, so equal instances hash
 * equally.
 */
using ProtoBuf;
using System;
using System.ComponentModel;


namespace Elronex.Device.TagWriter.Messages
{
  [global::ProtoBuf.ProtoContract(Name=@"AlphaTagMotionAlarm")]
  public class AlphaTagMotionAlarm : ITagWriterAlphaTagMessageData, global::ProtoBuf.IExtensible
  {
    public bool Equals(AlphaTagMotionAlarm other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // bool.Equals compares the two flags by value. The extension comparison via object.Equals
      // lets two absent extensions match.
      return other._active.Equals(_active) && Equals(other.extensionObject, extensionObject);
    }
    
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      if(obj.GetType() != typeof(AlphaTagMotionAlarm))
        return false;
      return Equals((AlphaTagMotionAlarm)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        // A bool hashes as 1 for true and 0 for false. An active alarm with no extension gives 1,
        // then 1 * 397 ^ 0 = 397; an inactive one gives 0.
        result = (result * 397) ^ _active.GetHashCode();
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaTagMotionAlarm left, AlphaTagMotionAlarm right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaTagMotionAlarm left, AlphaTagMotionAlarm right)
    {
      return !Equals(left, right);
    }
    
    /// <summary>
    /// false is the default, so an inactive alarm is left out of the serialized message and a
    /// message without tag 1 reads back as inactive.
    /// </summary>
    private bool _active = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"active", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool active
    {
      get { return _active; }
      set { _active = value; }
    }
  
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/*
 * Declares a protobuf-net contract carrying one string, name, at tag 1, plus an extension object
 * for unknown fields. Equals compares the name by value and then the extension; GetHashCode mixes
 * the same two values in the same order, tolerating null for both.
 */
using ProtoBuf;
using System.ComponentModel;


namespace Elronex.Device.TagWriter.Messages
{
  [global::ProtoBuf.ProtoContract(Name=@"AlphaTagFirefighterName")]
  public class AlphaTagFirefighterName : ITagWriterAlphaTagMessageData, global::ProtoBuf.IExtensible
  {
    public bool Equals(AlphaTagFirefighterName other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // Names compare with string value equality, which is ordinal and case-sensitive, so "Alpha"
      // and "alpha" are different. Two null names match.
      return Equals(other._name, _name) && Equals(other.extensionObject, extensionObject);
    }
    
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      if(obj.GetType() != typeof(AlphaTagFirefighterName))
        return false;
      return Equals((AlphaTagFirefighterName)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        // A null name, allowed by the public setter, hashes as 0 instead of throwing.
        result = (result * 397) ^ (_name != null ? _name.GetHashCode() : 0);
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaTagFirefighterName left, AlphaTagFirefighterName right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaTagFirefighterName left, AlphaTagFirefighterName right)
    {
      return !Equals(left, right);
    }
    
    /// <summary>
    /// Starts as the empty string to match DefaultValue(""), which lets protobuf-net leave an empty
    /// name off the wire. A message without tag 1 reads back as that same default.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/*
 * Declares a protobuf-net contract with one string, name, at tag 1, and an extension object for
 * unknown tags. It has the same structure and equality rules as AlphaTagFirefighterName. The two
 * encode to identical bytes for the same name and are told apart only by their .NET type.
 */
using ProtoBuf;
using System.ComponentModel;


namespace Elronex.Device.TagWriter.Messages
{
  [global::ProtoBuf.ProtoContract(Name=@"AlphaTagTeamName")]
  public class AlphaTagTeamName : ITagWriterAlphaTagMessageData, global::ProtoBuf.IExtensible
  {
    public bool Equals(AlphaTagTeamName other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // The name comparison is ordinal and case-sensitive. Because the static object.Equals is
      // used, a null name equals another null name.
      return Equals(other._name, _name) && Equals(other.extensionObject, extensionObject);
    }
    
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      if(obj.GetType() != typeof(AlphaTagTeamName))
        return false;
      return Equals((AlphaTagTeamName)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        // The null guard keeps a name set to null through the public setter from throwing here.
        result = (result * 397) ^ (_name != null ? _name.GetHashCode() : 0);
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaTagTeamName left, AlphaTagTeamName right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaTagTeamName left, AlphaTagTeamName right)
    {
      return !Equals(left, right);
    }
    
    /// <summary>
    /// The empty-string default matches DefaultValue(""), so an empty team name is not written and
    /// a missing tag 1 reads back as empty.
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

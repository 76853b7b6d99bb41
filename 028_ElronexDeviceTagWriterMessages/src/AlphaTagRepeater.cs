/*
 * Declares a protobuf-net contract with no declared fields, so its only state is the extension
 * object that collects unknown tags. Equality and hashing use that object alone. Two instances
 * with no extension are equal and hash to 0.
 */
using ProtoBuf;


namespace Elronex.Device.TagWriter.Messages
{
  [global::ProtoBuf.ProtoContract(Name=@"AlphaTagRepeater")]
  public class AlphaTagRepeater : ITagWriterAlphaTagMessageData, global::ProtoBuf.IExtensible
  {
    public bool Equals(AlphaTagRepeater other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // Extension objects compare through the static object.Equals, so null against null is a
      // match and null against a present extension is not.
      return Equals(other.extensionObject, extensionObject);
    }
    
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      // Requiring exactly this type means a subclass instance never compares equal, in either
      // direction.
      if(obj.GetType() != typeof(AlphaTagRepeater))
        return false;
      return Equals((AlphaTagRepeater)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaTagRepeater left, AlphaTagRepeater right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaTagRepeater left, AlphaTagRepeater right)
    {
      return !Equals(left, right);
    }
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

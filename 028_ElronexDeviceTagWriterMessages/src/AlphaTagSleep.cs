/*
 * Declares a protobuf-net contract without declared fields, so its wire content is kept only in
 * the extension object. Equality and hashing depend on that object alone, which makes every
 * instance without one equal to the others, each with hash 0.
 */
using ProtoBuf;


namespace Elronex.Device.TagWriter.Messages
{
  [global::ProtoBuf.ProtoContract(Name=@"AlphaTagSleep")]
  public class AlphaTagSleep : ITagWriterAlphaTagMessageData, global::ProtoBuf.IExtensible
  {
    public bool Equals(AlphaTagSleep other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // When both instances hold an extension, the result comes from the extension's own Equals;
      // when only one does, it is false.
      return Equals(other.extensionObject, extensionObject);
    }
    
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      if(obj.GetType() != typeof(AlphaTagSleep))
        return false;
      return Equals((AlphaTagSleep)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        // An instance with no extension yields 0 * 397 ^ 0 = 0.
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaTagSleep left, AlphaTagSleep right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaTagSleep left, AlphaTagSleep right)
    {
      return !Equals(left, right);
    }
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

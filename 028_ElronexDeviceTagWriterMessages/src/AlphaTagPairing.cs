/*
 * Declares a protobuf-net contract with no declared fields, holding only whatever unknown tags
 * arrive, in its extension object. Equals and GetHashCode look only at that extension. Every
 * instance without one is equal to every other and hashes to 0.
 */
using ProtoBuf;


namespace Elronex.Device.TagWriter.Messages
{
  [global::ProtoBuf.ProtoContract(Name=@"AlphaTagPairing")]
  public class AlphaTagPairing : ITagWriterAlphaTagMessageData, global::ProtoBuf.IExtensible
  {
    public bool Equals(AlphaTagPairing other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // Deserialized instances that carried extra tags compare by the extension's own Equals; a
      // fresh instance matches only another one with no extension.
      return Equals(other.extensionObject, extensionObject);
    }
    
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      if(obj.GetType() != typeof(AlphaTagPairing))
        return false;
      return Equals((AlphaTagPairing)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        // With no extension, this is 0 * 397 ^ 0 = 0.
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaTagPairing left, AlphaTagPairing right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaTagPairing left, AlphaTagPairing right)
    {
      return !Equals(left, right);
    }
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

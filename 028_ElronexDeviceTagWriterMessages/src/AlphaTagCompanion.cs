/*
 * Declares a protobuf-net contract with no fields of its own, so anything it reads lands in the
 * extension object. Equality and hashing therefore depend only on that extension: two instances
 * without one are equal and both hash to 0.
 */
using ProtoBuf;


namespace Elronex.Device.TagWriter.Messages
{
  [global::ProtoBuf.ProtoContract(Name=@"AlphaTagCompanion")]
  public class AlphaTagCompanion : ITagWriterAlphaTagMessageData, global::ProtoBuf.IExtensible
  {
    public bool Equals(AlphaTagCompanion other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // With no declared fields, this is the whole comparison. Deserialized instances that carried
      // unknown tags match only if their extensions' Equals agrees.
      return Equals(other.extensionObject, extensionObject);
    }
    
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      // The exact type check keeps a derived class from ever equalling this one, and the reverse,
      // so equality stays symmetric.
      if(obj.GetType() != typeof(AlphaTagCompanion))
        return false;
      return Equals((AlphaTagCompanion)obj);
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

    public static bool operator ==(AlphaTagCompanion left, AlphaTagCompanion right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaTagCompanion left, AlphaTagCompanion right)
    {
      return !Equals(left, right);
    }
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

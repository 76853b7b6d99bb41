/*
 * Declares a protobuf-net contract carrying one int, basestation_id, at tag 1, plus an extension
 * object for unknown tags. Unlike the optional ints elsewhere, this field is marked required and
 * has no default attribute. Equality compares the id and the extension. The hash mixes them with
 * the multiply-by-397 scheme in the same order.
 */
using ProtoBuf;


namespace Elronex.Device.TagWriter.Messages
{
  [global::ProtoBuf.ProtoContract(Name=@"AlphaTagPreferredBaseStation")]
  public class AlphaTagPreferredBaseStation : ITagWriterAlphaTagMessageData, global::ProtoBuf.IExtensible
  {
    public bool Equals(AlphaTagPreferredBaseStation other)
    {
      if(other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // The ids compare as plain ints. The extension goes through object.Equals, so two absent
      // extensions match.
      return other._basestation_id == _basestation_id && Equals(other.extensionObject, extensionObject);
    }
    
    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(object.ReferenceEquals(this, obj))
        return true;
      if(obj.GetType() != typeof(AlphaTagPreferredBaseStation))
        return false;
      return Equals((AlphaTagPreferredBaseStation)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int result = 0;
        // For basestation_id 3 with no extension, the steps give 3, then 3 * 397 ^ 0 = 1191.
        result = (result * 397) ^ _basestation_id;
        result = (result * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(AlphaTagPreferredBaseStation left, AlphaTagPreferredBaseStation right)
    {
      return Equals(left, right);
    }
    
    public static bool operator !=(AlphaTagPreferredBaseStation left, AlphaTagPreferredBaseStation right)
    {
      return !Equals(left, right);
    }
    
    private int _basestation_id;
    /// <summary>
    /// IsRequired makes protobuf-net write tag 1 on every serialization, including when the id is
    /// 0, so an id of 0 is distinguishable on the wire from an absent one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"basestation_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int basestation_id
    {
      get { return _basestation_id; }
      set { _basestation_id = value; }
    }
  
		private IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/*
 * Defines a protobuf-net message with no fields of its own, so on the wire it is identified only
 * by its type. Anything received for it is held in extensionObject.
 */
using System;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages {
  [ProtoContract(Name=@"AlphaScoutReadLogRequest")]
  public class AlphaScoutReadLogRequest : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage
    , IExtensible
    {
    private IExtension extensionObject;

    protected bool Equals(AlphaScoutReadLogRequest other) {
      return Equals(extensionObject, other.extensionObject);
    }

    public override int GetHashCode() {
      unchecked {
        // The hash depends only on the extension store, so every instance without unknown fields
        // hashes to 0.
        return (extensionObject != null ? extensionObject.GetHashCode() : 0);
      }
    }

    public static bool operator ==(AlphaScoutReadLogRequest left, AlphaScoutReadLogRequest right) {
      return Equals(left, right);
    }

    public static bool operator !=(AlphaScoutReadLogRequest left, AlphaScoutReadLogRequest right) {
      return !Equals(left, right);
    }

    public override bool Equals(object obj) {
      return base.Equals(obj);
    }

    public AlphaScoutReadLogRequest() {
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

/*
 * Serializes a TagWriterMessage by looking up the surrogate registered for the exact runtime type
 * of its Object, or the raw-data fallback. That surrogate writes into a memory stream whose bytes
 * are returned.
 */
using System.IO;
using Elronex.Device.Contracts;

namespace Elronex.Device.TagWriter
{
  public class Serializer : IMessageSerializer
  {
    private readonly SurrogateDictionary _surrogates;

    public Serializer(SurrogateDictionary surrogates)
    {
      _surrogates = surrogates;
    }

    public byte[] ToArray(IMessage message)
    {
      var surrogate = _surrogates.FindSurrogate(((Messages.TagWriterMessage) message).Object);
      using (var memoryStream = new MemoryStream())
      {
        surrogate.Surrogate.Write(((Messages.TagWriterMessage)message).Object, memoryStream);
        var bytes = memoryStream.ToArray();
        return bytes;
      }
    }
  }
}

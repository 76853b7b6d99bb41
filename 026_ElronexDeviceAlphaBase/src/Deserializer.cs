/*
 * Decodes one frame: the surrogate entry matching the bytes names a type, its parameterless
 * constructor creates the object, the surrogate fills that object from the bytes, and the result
 * is wrapped as a single-object AlphaBaseMessage.
 */
using Elronex.Device.Contracts;
using System;
using System.IO;

namespace Elronex.Device.AlphaBase
{
  public class Deserializer : IMessageDeserializer
  {
    private readonly SurrogateDictionary _surrogates;

    public Deserializer(SurrogateDictionary surrogates)
    {
      _surrogates = surrogates;
    }

    public virtual IMessage FromArray(byte[] bytes)
    {
      // Null or empty input yields null without a surrogate lookup.
      if (bytes == null || bytes.Length == 0) return null;

      var item = _surrogates.FindSurrogate(bytes);
      var message = Activator.CreateInstance(item.MessageType);
      using (var stream = new MemoryStream(bytes))
      {
        item.Surrogate.Read(message, stream);
      }
      return new Messages.AlphaBaseMessage(message);
    }
  }
}

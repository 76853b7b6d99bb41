/*
 * Turns received bytes into a TagWriterMessage. The surrogate dictionary picks the surrogate that
 * claims the bytes, or the raw-data fallback. A new instance of its message type is then filled
 * from a stream over the bytes. A nonzero error code from the surrogate replaces that instance
 * with a device response carrying the code.
 */
using System;
using System.IO;
using Elronex.Device.Contracts;
using Elronex.Device.TagWriter.Messages;

namespace Elronex.Device.TagWriter
{
  public class Deserializer : IMessageDeserializer
  {
    private readonly SurrogateDictionary _surrogates;

    public Deserializer(SurrogateDictionary surrogates)
    {
      _surrogates = surrogates;
    }

    public IMessage FromArray(byte[] bytes)
    {
      if ((bytes == null) || bytes.Length == 0)
      {
        return null;
      }

      var surrogate = _surrogates.FindSurrogate(bytes);
      var instance = Activator.CreateInstance(surrogate.MessageType);
      using (var memoryStream = new MemoryStream(bytes))
      {
        surrogate.Surrogate.Read(instance, memoryStream);
      }
      var message = new TagWriterMessage
      {
        Object = (surrogate.Surrogate.RawErrorCode == 0) ? instance : new TagWriterDeviceResponse
        {
          error_code = (TagWriterDeviceResponse.ErrorCode)surrogate.Surrogate.RawErrorCode
        }
      };
      return message;
    }
  }
}

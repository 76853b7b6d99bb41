/*
 * Buffers received bytes and leaves framing to TagWriterMessageRecognizer. It stores back the
 * stream the recognizer may replace, even when the recognizer throws.
 */
using Elronex.Library;

namespace Elronex.Device.TagWriter
{
  public class TagWriterBuffer : ByteBuffer 
  {
    protected override byte[] ExtractNextMessage(bool removeBytesRead)
    {
      var buffer = BufferStream;
      try
      {
        return TagWriterMessageRecognizer.ExtractNextMessage(ref buffer, removeBytesRead);
      }
      finally
      {
        BufferStream = buffer;
      }
    }
  }
}

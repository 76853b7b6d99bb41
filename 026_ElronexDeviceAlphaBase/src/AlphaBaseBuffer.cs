/*
 * Alphabase receive buffer that hands message extraction to AlphaBaseMessageRecognizer, then
 * stores back the stream the recognizer left, even a replaced one or after an exception.
 */
using System;
using Elronex.Library;

namespace Elronex.Device.AlphaBase
{
    /// <summary>
    /// Buffer implementation for Alphabase devices
    /// </summary>
	public class AlphaBaseBuffer : ByteBuffer
	{
        protected override byte[] ExtractNextMessage(bool removeBytesRead)
        {
            var buffer = BufferStream;

            try
            {
                return AlphaBaseMessageRecognizer.ExtractNextMessage(ref buffer, removeBytesRead);
            }
            finally
            {
                BufferStream = buffer;
            }
        }
	}
}

/*
 * Copies a stream's bytes into an array; the ranged overload clamps the range to the stream and
 * restores the position afterwards.
 */
using System;
using System.Linq;
using System.IO;

namespace Elronex.Library.Extensions
{
    /// <summary>
    /// The stream extensions class.
    /// </summary>
    public static class StreamExtensions
    {
        #region Methods (2) 

        // Public Methods (2) 

        public static byte[] ToArray(this Stream sourceStream)
        {
            var memoryStream = sourceStream as MemoryStream;
            if (memoryStream == null)
                return sourceStream.ToArray(0, sourceStream.Length);

            return memoryStream.ToArray();
        }

        public static byte[] ToArray(this Stream sourceStream, long offset, long count)
        {
            long originalOffset = sourceStream.Position;
            // A count of -1 means to the end; with Length 100, offset 90 and count 20 the range
            // clamps to 10 bytes, and an offset past the end gives an empty array.
            long adaptedCount = count == -1 ? sourceStream.Length - offset : count;
            long allowedCount = Math.Max(0, Math.Min(adaptedCount, sourceStream.Length - offset));

            var data = new byte[allowedCount];

            if (allowedCount <= 0)
                return data;

            sourceStream.Seek(offset, SeekOrigin.Begin);
            try
            {
                int totalRead = 0;
                int read;
                // Read may return fewer bytes than asked, hence the loop; if the stream ends early
                // the rest stays zero.
                while (totalRead < allowedCount &&
                       (read = sourceStream.Read(data, totalRead, (int)allowedCount - totalRead)) > 0)
                    totalRead += read;
            }
            finally
            {
                sourceStream.Seek(originalOffset, SeekOrigin.Begin);
            }
            return data;
        }

        #endregion Methods 
    }
}

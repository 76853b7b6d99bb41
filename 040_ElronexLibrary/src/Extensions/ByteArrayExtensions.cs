/*
 * Converts byte arrays to and from other forms: spaced hex text, a frozen WPF image, a memory
 * stream rewound to its start, and BinaryFormatter payloads, plus copies of a range of bytes.
 * ToStream is the shared step, since both the image loader and the deserializer read from the
 * stream it returns.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NLog;

namespace Elronex.Library.Extensions
{
    public static class ByteArrayExtensions
    {
        public static string ToHex(this byte[] bytes)
        {
            // Each byte becomes its two-digit lowercase form plus a space, and the final Trim
            // drops the last space, so {0x0A, 0xFF} gives "0a ff" and an empty array gives an
            // empty string.
            var result = new StringBuilder();
            foreach (var aByte in bytes)
            {
                result.Append(aByte.ToHex() + " ");
            }

            return result.ToString().Trim();
        }

        public static ImageSource ToImageSource(this byte[] imageData)
        {
            var logger = NLogManager.GetLogger(typeof(ByteArrayExtensions));

            ImageSource imageSource = null;

            // Null or empty input is not treated as an error: it is traced and null is returned,
            // the same result a failed decode gives.
            if (imageData == null || imageData.Length == 0)
            {
                logger.Trace("No data available to create image from");
            }
            else
            {
                try
                {
                    using (var stream = imageData.ToStream())
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = stream;
                        image.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                        // OnLoad makes EndInit read the whole stream, so the bitmap stays usable
                        // after the using block disposes the stream.
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        image.UriSource = null;
                        image.EndInit();
                        // Freezing makes the image read-only, so threads other than the one that
                        // built it can use it.
                        image.Freeze();
                        imageSource = image;
                    }
                }
                catch (Exception exception)
                {
                    // Decoding errors are logged and swallowed, so callers only ever see a null
                    // result.
                    logger.ErrorException("Error while trying to create image source from given byte array",
                        exception);
                }
            }

            return imageSource;
        }

        public static MemoryStream ToStream(this byte[] bytes)
        {
            var stream = new MemoryStream();
            if (bytes != null && bytes.Length > 0)
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                // Writing leaves the position at the end, so without this rewind a reader would
                // find no data.
                stream.Seek(0, SeekOrigin.Begin);
            }
            return stream;
        }

        public static byte[] SerializeBinary<T>(this T source)
        {
            byte[] result;

            using (var stream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                // BinaryFormatter throws for an object graph that contains a type not marked
                // serializable.
                binaryFormatter.Serialize(stream, source);
                stream.Flush();
                result = stream.ToArray();
            }

            return result;
        }

        public static T DeserializeBinary<T>(this byte[] data)
        {
            T result;

            using (var stream = data.ToStream())
            {
                // Type resolution goes through SerializationUtilBinder, and the cast to T throws
                // InvalidCastException if the payload holds some other type.
                var binaryFormatter = new BinaryFormatter { Binder = new SerializationUtilBinder() };
                result = (T)binaryFormatter.Deserialize(stream);
            }

            return result;
        }

        public static byte[] BlockCopy(this byte[] data)
        {
            return BlockCopy(data, 0, data.Length);
        }

        public static byte[] BlockCopy(this byte[] data, int offset, int length)
        {
            var buffer = new byte[length];
            // Array.Copy throws if offset plus length runs past the end of data, for example
            // offset 8 with length 4 on a 10-byte array.
            Array.Copy(data, offset, buffer, 0, length);
            return buffer;
        }
    }
}

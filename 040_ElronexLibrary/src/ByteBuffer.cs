/*
 * Accumulates pushed bytes in a MemoryStream and hands them back as messages through Peek or Pop,
 * both of which go through the overridable ExtractNextMessage, which decides where a message ends.
 * The base version treats the whole buffer as one message, and Pop also empties it. Dispose
 * releases the stream and logs at Trace level any bytes left unread.
 */
using System;
using System.IO;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Library {
    public class ByteBuffer : IByteBuffer, IDisposable {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof (ByteBuffer));

        protected MemoryStream BufferStream { get; set; }

        public ByteBuffer() {
            BufferStream = new MemoryStream();
        }

        public bool IsEmpty {
            get { return BufferStream.Length == 0; }
        }

        /// <summary>
        /// A second call does nothing because of the null check. After disposal BufferStream is
        /// null, so the other members have no stream to work on.
        /// </summary>
        public void Dispose() {
            if (BufferStream != null) {
                if (!IsEmpty) {
                    Logger.Trace(() => string.Format("Disposing none empty buffer! Bytes in buffer: {0}", BufferStream.ToArray().ToHex()));
                }
                BufferStream.Dispose();
                BufferStream = null;
            }
        }

        /// <summary>
        /// Null or empty input is ignored. Bytes are written at the end, then the position is
        /// rewound to 0 so an override of ExtractNextMessage reads from the start of the buffered
        /// data.
        /// </summary>
        public void Push(byte[] bytes) {
            if (bytes == null || bytes.Length == 0) {
                return;
            }
            Logger.Trace(() => string.Format("Pushing bytes to buffer: {0}", bytes.ToHex()));
            // Append bytes
            BufferStream.Seek(0, SeekOrigin.End);
            BufferStream.Write(bytes, 0, bytes.Length);
            BufferStream.Flush();
            BufferStream.Seek(0, SeekOrigin.Begin);
        }


        public byte[] Peek() {
            byte[] bytes = ExtractNextMessage(false);
            if (bytes != null && bytes.Length > 0) {
                Logger.Trace(() => string.Format("Peeking message in buffer: {0}", bytes.ToHex()));
            }
            return bytes;
        }

        public byte[] All() {
            return BufferStream.ToArray();
        }

        public byte[] Pop() {
            byte[] bytes = ExtractNextMessage(true);
            if (bytes != null && bytes.Length > 0) {
                Logger.Trace(() => string.Format("Extract message from buffer: {0}", bytes.ToHex()));
            }
            return bytes;
        }

        /// <remarks>
        /// Each buffer identify its own messages. 
        /// The default behavior is to return what is in the buffer.
        /// Other implementation can inherit this and change the behavior.
        /// </remarks>
        /// <param name="removeBytesRead">Remove retrieved message from buffer</param>
        /// <returns>Next message in buffer. If no complete mesages is found null is returned</returns>
        protected virtual byte[] ExtractNextMessage(bool removeBytesRead) {
            // Returns null for an empty buffer. When removing, the stream is replaced by a fresh
            // one rather than truncated, so popping a 5-byte buffer returns those 5 bytes and
            // leaves IsEmpty true.
            if (IsEmpty) {
                return null;
            }
            byte[] bytes = BufferStream.ToArray();
            if (removeBytesRead) {
                BufferStream.Dispose();
                BufferStream = new MemoryStream();
            }
            return bytes;
        }
    }

}

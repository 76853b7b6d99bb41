/*
 * Finds one framed Alphabase message in a receive buffer and returns it with DLE escapes removed.
 * ExtractNextMessage masks escaped DLE pairs in a search copy, finds the first trailing sequence
 * with IndexOf, then searches backwards with IndexOfMatchingLeadingBytes for the nearest leading
 * sequence. The frame between them is copied from the raw bytes with doubled DLEs collapsed. It
 * may dispose the caller's stream and assign a new one through the ref parameter, so callers must
 * take back their buffer variable after every call.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.AlphaBase
{
    public static class AlphaBaseMessageRecognizer
    {
        private static readonly Logger Logger = Elronex.Library.NLogManager.GetLogger(typeof(AlphaBaseMessageRecognizer));

        /// <summary>
        /// Searches for the next substring from the buffer, which represents a valid Alphabase message
        /// </summary>
        /// <returns>
        /// The valid Alphabase message if exists, otherwise null
        /// </returns>
        public static Byte[] ExtractNextMessage(ref MemoryStream buffer, bool removeBytesRead = true)
        {
            // Too short to hold even an empty frame, so nothing is searched and the buffer is left
            // as is.
            if (buffer.Length < MessageHelper.LeadingBytes.Length + MessageHelper.TrailingBytes.Length)
            {
                return null;
            }

            // bufferClone keeps the raw bytes for output and for rebuilding the buffer;
            // sourceBytes is masked and used only for searching.
            var bufferClone = buffer.ToArray();

            var sourceBytes = buffer.ToArray();

            for (int i = 0; i < sourceBytes.Length - 1; i++)
            {
                // Zeroing an escaped pair keeps it from forming part of a leading or trailing
                // match; in a run of three DLEs only the first two are zeroed, so the third still
                // counts as a real DLE.
                if (sourceBytes[i] == MessageHelper.DLE && sourceBytes[i + 1] == MessageHelper.DLE)
                {
                    sourceBytes[i] = 0;
                    sourceBytes[i + 1] = 0;
                }
            }

            int endPos = IndexOf(sourceBytes, MessageHelper.TrailingBytes);
            if (endPos == -1)
            {
                // no further trailing bytes found
                return null;
            }

            // message (tentatively) ends on: 0x03 0x03 (Trailing bytes)
            endPos += MessageHelper.TrailingBytes.Length - 1; // set pointer to last byte of message (= last 0x03)

            // The leading sequence closest to the end wins, so an older unfinished start before it
            // is treated as junk.
            int startPos = IndexOfMatchingLeadingBytes(sourceBytes, endPos);
            if (startPos == -1)
            {
                // no leading bytes found -> drop all bytes before the current trailing bytes

                if (endPos > 0)
                {
                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("Dropping junk bytes: {0}", bufferClone.Take(endPos).ToArray().ToHex());
                    }
                    // The stream is replaced rather than trimmed in place; the new one holds
                    // bufferClone from endPos on, with its position at the end after Write.
                    buffer.Dispose();
                    buffer = new MemoryStream();
                    buffer.Write(bufferClone, endPos, bufferClone.Length - endPos);
                }

                return null;
            }

            using (var outStream = new MemoryStream())
            {
                var writeDle = false;

                // Collapses each escaped DLE pair into one DLE across the whole frame, markers
                // included. Example: X DLE DLE Y gives X DLE Y; three DLEs in a row give two.
                for (int bufferIndex = startPos; bufferIndex <= endPos; bufferIndex++)
                {
                    if (bufferClone[bufferIndex] == MessageHelper.DLE)
                    {
                        if (writeDle)
                        {
                            writeDle = false;
                        }
                        else
                        {
                            outStream.WriteByte(bufferClone[bufferIndex]);
                            writeDle = true;
                        }
                    }
                    else
                    {
                        outStream.WriteByte(bufferClone[bufferIndex]);
                        writeDle = false;
                    }
                }

                // When false the buffer is untouched, so the next call finds the same frame again.
                if (removeBytesRead)
                {
                    // remove bytes and junk bytes from start to end pos
                    if (startPos > 0 && Logger.IsWarnEnabled)
                    {
                        Logger.Warn("Dropping junk bytes: {0}", bufferClone.Take(startPos).ToArray().ToHex());
                    }
                    buffer.Dispose();
                    buffer = new MemoryStream();
                    // Keeps only bytes after the frame's last byte, so junk before startPos is
                    // discarded with the frame.
                    buffer.Write(bufferClone, endPos + 1, bufferClone.Length - endPos - 1);
                }

                return outStream.ToArray();
            }
        }


        public static int IndexOf(byte[] sourceBytes, Byte[] bytesToFind)
        {
            // Returns the first match start, or -1, also when bytesToFind is longer than
            // sourceBytes, since the loop then never runs.
            for (int i = 0; i <= (sourceBytes.Length - bytesToFind.Length); i++)
            {
                if (IsAtPos(sourceBytes, bytesToFind, i))
                {
                    return i;
                }

            }
            return -1;
        }

        public static int IndexOfMatchingLeadingBytes(byte[] sourceBytes, int endPos)
        {

            // Scanning backwards from the byte before endPos makes the first hit the leading
            // sequence nearest the end; IsAtPos rejects starts too close to the array end.
            for (int i = endPos - 1; i >= 0; i--)
            {
                if (IsAtPos(sourceBytes, MessageHelper.LeadingBytes, i))
                    return i;
            }

            return -1;
        }

        public static bool IsAtPos(byte[] sourceBytes, byte[] bytesToFind, int position)
        {
            if (position + bytesToFind.Length > sourceBytes.Length)
            {
                return false;
            }

            for (int i = 0; i < bytesToFind.Length; i++)
            {
                if (sourceBytes[position + i] != bytesToFind[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Walks back from index counting consecutive DLEs including buffer[index], stopping at
        /// index 0 without counting it. Example: for A DLE DLE, index 2 counts 2, even, so false;
        /// index 1 counts 1, so true. A non-DLE byte gives true.
        /// </summary>
        public static bool CanIncludeByteInMessageContent(int index, Byte[] buffer)
        {
            // leading byte can never be escaped
            if (index == 0)
                return true;

            // count preceding DLE bytes
            var dleCount = 0;
            while (buffer[index] == MessageHelper.DLE && index > 0)
            {
                dleCount++;
                index--;
            }

            // return whether this byte represents a message byte (not escaped)
            return dleCount == 0 || (dleCount % 2 != 0);
        }

        public static int GetMessageLength(int messageStartIndex, Byte[] buffer)
        {
            return 0;
        }

        /// <summary>
        /// Compares the pattern forwards from sourceIndex or, when inverted, the reversed pattern
        /// backwards so it ends at sourceIndex. Example: pattern A B, inverted, sourceIndex 5
        /// checks source[5]==B then source[4]==A. An empty pattern or a failed length check returns
        /// false.
        /// </summary>
        private static bool IsAtPosition(int sourceIndex, Byte[] sourceBytes, Byte[] bytesToBeIncluded, bool inverted)
        {
            // can we expect a message of this type and length?
            bool isAtPosition = false;
            var copy = new Byte[bytesToBeIncluded.Length];
            bytesToBeIncluded.CopyTo(copy, 0);
            if (inverted)
                Array.Reverse(copy);

            if ((inverted ? sourceIndex : (sourceBytes.Length - sourceIndex)) >= copy.Length)
            {
                foreach (var code in copy)
                {
                    isAtPosition = sourceBytes[inverted ? sourceIndex-- : sourceIndex++] == code;
                    if (!isAtPosition)
                        break;
                }
            }

            return isAtPosition;
        }
    }
}

/*
 * Wraps a StreamReader over S-record text so a caller knows the total line count before walking
 * the lines. The constructor reads the whole stream once to count lines and then calls Reset, so
 * the stream must support seeking. AllLines yields lazily from wherever the reader stands and
 * counts lines as it goes, and Reset rewinds for another pass.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SRecordEncrypter
{
    public class SRecordReader : IDisposable
    {
        private readonly StreamReader reader;
        private bool disposed;
        private int length;
        private int currentLength;

        public int Length
        {
            get => length;
            private set => length = value;
        }

        public int CurrentLength
        {
            get => currentLength;
            private set => currentLength = value;
        }

        public SRecordReader(StreamReader reader)
        {
            this.reader = reader;
            // This consumes every line to fill Length; without the Reset that follows, AllLines
            // would yield nothing.
            while (reader.ReadLine() != null) { Length++;}
            Reset();
        }

        public IEnumerable<string> AllLines()
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // The count is raised before yielding, so CurrentLength already includes the line
                // just handed out.
                ++CurrentLength;
                yield return line;
            }
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    reader.Close();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Set the record reader at the start of the file.
        /// </summary>
        public void Reset()
        {
            CurrentLength = 0;
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            // Buffered characters must be dropped after seeking the base stream, or the next read
            // would return text from the old position.
            reader.DiscardBufferedData();
            // The reader took a byte-order mark off only at its first read; skip it again here.
            if (reader.Peek() == 0xFEFF) reader.Read();
        }
    }
}

/*
 * Reads an S-record text file line by line while tracking progress. The constructor counts every
 * line into Length and rewinds. AllLines then yields lines lazily and bumps CurrentLength for each
 * one, and Reset rewinds the stream for another pass.
 */
namespace SRecordEncrypter
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class SRecordReader : IDisposable
    {
        private readonly StreamReader reader;
        private bool disposed;

        public SRecordReader(StreamReader reader)
        {
            this.reader = reader;

            while (reader.ReadLine() != null)
            {
                Length++;
            }

            Reset();
        }

        public int Length { get; private set; }

        public int CurrentLength { get; private set; }

        /// <summary>
        /// This is an iterator, so nothing is read until enumeration starts. A second enumeration
        /// without Reset continues from where the first one stopped.
        /// </summary>
        public IEnumerable<string> AllLines()
        {
            string line;

            while ((line = reader.ReadLine()) != null)
            {
                CurrentLength++;
                yield return line;
            }
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.reader.Close();
                }
            }

            this.disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        public void Reset()
        {
            CurrentLength = 0;
            this.reader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            // Without this, StreamReader would keep returning characters it had buffered before
            // the seek.
            this.reader.DiscardBufferedData();
            // The reader took a byte-order mark off only at its first read; skip it again here.
            if (this.reader.Peek() == 0xFEFF) this.reader.Read();
        }
    }
}

/*
 * Turns S-record firmware text into address-prefixed binary packets for download and reports
 * progress while producing them. GetContiguous merges data records with adjacent addresses into
 * hex-text blocks, and TransmissionUnits slices each block into packets no larger than the
 * transmission unit size. Both are lazy iterators, so linesRead and currentPercent change as the
 * caller enumerates, and PercentComplete reads them at that moment. Reset and Dispose pass through
 * to the record reader, which this class disposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elronex.Extensions;
using Elronex.Serialization;
using SRecordEncrypter;

namespace Bootloader
{
    public class FirmwareStream : IDisposable
    {
        private readonly SRecordReader recordReader;
        private readonly int maxTransmissionUnitSize;
        private readonly string pattern;

        /// <summary>
        /// Number of records merged into the block now being sliced; set back to 1 when a new block
        /// starts.
        /// </summary>
        private int linesRead;
        /// <summary>
        /// Fraction of the current block already emitted as packets, from 0 to 1.
        /// </summary>
        private double currentPercent;
        private bool disposed;

        public FirmwareStream(SRecordReader recordReader, int maxTransmissionUnitSize, string pattern)
        {
            this.recordReader = recordReader;
            this.maxTransmissionUnitSize = maxTransmissionUnitSize;
            this.pattern = pattern;
        }

        public double PercentComplete
        {
            get
            {
                // Counts CurrentLength minus linesRead records as done, and weights the current
                // block's linesRead records by currentPercent, all divided by the total record
                // count.
                return linesRead/(double) recordReader.Length*currentPercent + (recordReader.CurrentLength - linesRead)/(double) recordReader.Length;
            }
        }

        public IEnumerable<byte[]> TransmissionUnits()
        {
            foreach (var contiguousMemory in GetContiguous(recordReader.AllLines()))
            {
                // Block text is hex, two characters per byte, and each packet spends 4 bytes on
                // the address. A unit size of 64 allows 120 characters, which is 60 data bytes and
                // a 64-byte packet.
                int maxBytes = maxTransmissionUnitSize*2 - 8;
                int currentByte = 0;
                uint currentAddress = contiguousMemory.Address;

                while (currentByte < contiguousMemory.Memory.Length)
                {
                    int len = maxBytes < contiguousMemory.Memory.Length - currentByte ? maxBytes : contiguousMemory.Memory.Length - currentByte;
                    string memoryString = contiguousMemory.Memory.ToString(currentByte, len);

                    byte[] dataLine = memoryString.ToBinary();
                    byte[] tu = new byte[4 + dataLine.Length];
                    // currentByte and len count hex characters, so halving len gives the bytes
                    // sent and the offset of the next slice's address.
                    uint nextAddress = currentAddress + (uint) (len/2);

                    // The start address goes first as four little-endian bytes, followed by the
                    // data.
                    Buffer.BlockCopy(BinaryConverter.GetBytes(currentAddress, ByteOrder.Little), 0, tu, 0, 4);
                    Buffer.BlockCopy(dataLine, 0, tu, 4, dataLine.Length);

                    currentByte += len;
                    currentAddress = nextAddress;

                    currentPercent = currentByte/(double) contiguousMemory.Memory.Length;

                    yield return tu;
                }
            }
        }

        internal IEnumerable<ContiguousMemory> GetContiguous(IEnumerable<string> srecords)
        {
            var currentAddress = 0u;
            var currentMemory = new StringBuilder();
            var linesStartIndex = 0;

            foreach (var line in Srec.SrecDataRecords(srecords, pattern))
            {
                switch (linesStartIndex)
                {
                    case 0:
                        currentAddress = Srec.SrecAddress(line);
                        currentMemory = new StringBuilder();
                        currentMemory.Append(Srec.SrecDataPart(line));

                        linesStartIndex = 1;

                        linesRead = 1;
                        break;
                    case 1:
                        // A record continues the block when its address equals the block start
                        // plus the bytes gathered so far. A block at 0x100 holding 32 hex
                        // characters expects its next record at 0x110.
                        long nextAddress = currentMemory.Length/2 + currentAddress;
                        uint testAddress = Srec.SrecAddress(line);

                        if (nextAddress == testAddress)
                        {
                            currentMemory.Append(Srec.SrecDataPart(line));
                            linesRead += 1;
                        }
                        else
                        {
                            // The finished block is yielded before linesRead is reset, so while
                            // the caller slices it, progress still counts that block's records.
                            yield return new ContiguousMemory{ Address=currentAddress, Memory = currentMemory };

                            currentAddress = Srec.SrecAddress(line);
                            currentMemory = new StringBuilder();
                            currentMemory.Append(Srec.SrecDataPart(line));
                            linesRead = 1;
                        }
                        break;
                }
            }
            // Flushes the last block; with no data records nothing is yielded.
            if (currentMemory.Length > 0)
            {
                yield return new ContiguousMemory { Address = currentAddress, Memory = currentMemory };
            }
        }

        public void Reset()
        {
            recordReader.Reset();
        }

        public void Close()
        {
            Dispose();
        }

        public class ContiguousMemory
        {
            public uint Address;
            public StringBuilder Memory;
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && recordReader != null)
                {
                    recordReader.Dispose();
                }

            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}

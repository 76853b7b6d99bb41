/*
 * Turns the bytes returned by an RRecordReader into S-record text: a fixed header line, one data
 * record per chunk of BytesPerLine bytes, and a closing S5 count record. Write reads every byte up
 * front and walks them in fixed-size chunks, shortening only the last one. Any failure is wrapped
 * in InvalidDataException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Elronex.Extensions;
using RRecordEncrypter;

namespace Binary2SRecord
{
    public class Converter
    {
        private readonly RRecordReader reader;
        private readonly BytesPerLine bytesPerLine;

        public Converter(RRecordReader reader, BytesPerLine bytesPerLine)
        {
            this.reader = reader;
            this.bytesPerLine = bytesPerLine;
        }

        public string Write()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The header is a fixed literal and is written even when the reader returns no
                // bytes; with empty input the output is this line plus S5030000ff.
                sb.AppendLine("S00600004844521B");

                List<byte> allBytes = reader.AllLines();
                int chunksize = (int) bytesPerLine;
                int linesTotal = 0;

                // idx always lands exactly on Count because each step advances by chunksize, which
                // is capped to the bytes left. Example with 40 bytes and Sixteen: records of 16,
                // 16 and 8 bytes at offsets 000000, 000010 and 000020, then S5030003ff.
                for (int idx = 0; idx != allBytes.Count; )
                {
                    int chunksLeft = allBytes.Count - idx;
                    if (chunksLeft < chunksize)
                    {
                        chunksize = chunksLeft;
                    }

                    byte[] lineBytes = new byte[chunksize];
                    Buffer.BlockCopy(allBytes.ToArray(), idx, lineBytes, 0, chunksize);
                    byte recordType = 1;

                    // The record type follows the chosen line width, not the size of the offset:
                    // Sixteen gives S1, TwentyFour S2 and ThirtyTwo S3.
                    switch (bytesPerLine)
                    {
                        case BytesPerLine.Sixteen:
                            {
                                recordType = 0x1;
                                break;
                            }
                        case BytesPerLine.TwentyFour:
                            {
                                recordType = 0x2;
                                break;
                            }
                        case BytesPerLine.ThirtyTwo:
                            {
                                recordType = 0x3;
                                break;
                            }
                    }

                    // The fields written are: the type digit, the length as two decimal digits, a six-digit
                    // hex offset, the data, and a fixed 0xff in the checksum place.
                    string toAppend = string.Format("S{0}{1:D2}{2:X6}{3}{4:x2}", recordType, chunksize, idx, lineBytes.ToHex(), 0xff);
                    sb.AppendLine(toAppend);
                    linesTotal++;
                    idx += chunksize;
                }

                string last = string.Format("S503{0:X4}{1:x2}", linesTotal, 0xff);
                sb.AppendLine(last);
            }
            catch(Exception e)
            {
                throw new System.IO.InvalidDataException("Could not write SREC", e);
            }

 
            return sb.ToString();
        }

        /// <summary>
        /// Each value is the number of data bytes per record, and Write casts it straight to the
        /// chunk size.
        /// </summary>
        public enum BytesPerLine
        {
            Sixteen = 0x10,
            TwentyFour = 0x18,
            ThirtyTwo = 0x20,
        }

    }
}

/*
 * Encrypts an S-record file line by line with a repeating XOR key. Write emits the S0 manifest
 * line, then passes each line from the reader through Encrypt. Data records of types 1 to 3 are
 * decoded, their data bytes XORed, the checksum recomputed and the line re-encoded, while other
 * records pass through unchanged. keyOffset carries over from record to record, so lines must be
 * encrypted in file order and an instance serves one pass.
 */
namespace SRecordEncrypter
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using ISP;
    using Elronex.Extensions;

    public class SRecordStream : IDisposable
    {
        private readonly byte[] encryptionKey;
        private readonly ManifestRecord.FillPattern fillChar;
        private readonly SRecordReader reader;
        /// <summary>
        /// This is the running key position and it is never reset, so the key continues across
        /// records instead of restarting each line. For example, with a 4-byte key, after a 3-byte
        /// record the next record starts at key byte 3.
        /// </summary>
        private int keyOffset;

        private bool disposed;

        public SRecordStream(byte[] encryptionKey, ManifestRecord.FillPattern fillChar, SRecordReader reader)
        {
            this.encryptionKey = encryptionKey;
            this.fillChar = fillChar;
            this.reader = reader;
        }

        public void Write(Stream outputStream, ManifestRecord manifest)
        {
            try
            {
                var s0record = S0ManifestRecord.Build(manifest);
                var bytes = Encoding.ASCII.GetBytes(s0record);
                outputStream.Write(bytes, 0, bytes.Length);

                foreach (var line in this.reader.AllLines())
                {
                    var enc = this.Encrypt(line, manifest.trimEmptyRecord);
                    // With trimming on, records made entirely of fill come back empty and are left
                    // out. With trimming off, every line is written.
                    if (!string.IsNullOrEmpty(enc) || !manifest.trimEmptyRecord)
                    {
                        var lineBytes = Encoding.ASCII.GetBytes(enc);
                        outputStream.Write(lineBytes, 0, enc.Length);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure, including a malformed line, is rethrown as InvalidDataException
                // with the original as its inner exception.
                throw new InvalidDataException("Could not write manifest", exception);
            }
        }

        /// <summary>
        /// Like Encrypt, but it always strips trailing fill bytes, even when other data comes
        /// before them, and lowers the count byte to match. For example, an S1 record with 16 data
        /// bytes whose last 4 are 0xFF under PATTERN_FF keeps 12 bytes, and its count drops from
        /// 0x13 to 0x0F.
        /// </summary>
        public string EncryptPartial(string srecord)
        {
            var type = byte.Parse(srecord[1].ToString(CultureInfo.InvariantCulture));

            if (ShouldEncrypt(type))
            {
                // This is the hex between the "Sn" prefix and the checksum pair: the count byte,
                // the address, then the data.
                var data = srecord.Substring(2, srecord.Length - 4).ToBinary();

                var dataStart = 1 + SRecordUtilities.GetAddressLength(type);
                var dataCount = data.Length - dataStart;

                var finalCount = this.AdjustFill(data, dataStart);
                dataCount -= finalCount;
                data[0] = (byte)(data[0] - finalCount);

                if (dataCount == 0)
                {
                    return string.Empty;
                }

                var sendBytes = new byte[data.Length - finalCount + 1];
                System.Buffer.BlockCopy(data, 0, sendBytes, 0, data.Length - finalCount);
                this.EncryptData(sendBytes, dataStart, dataCount);

                var checksum = SRecordUtilities.CalculateChecksum(sendBytes, dataStart, sendBytes.Length - 1);
                System.Buffer.SetByte(sendBytes, sendBytes.Length - 1, checksum);

                var sb = new StringBuilder();
                sb.Append(srecord.Substring(0, 2));
                var encryptedRecord = sendBytes.ToHex();
                sb.Append(encryptedRecord);
                sb.Append(System.Environment.NewLine);
                return sb.ToString();
            }

            if (srecord.EndsWith(System.Environment.NewLine))
            {
                return srecord;
            }

            return srecord + System.Environment.NewLine;
        }

        public string Encrypt(string srecord, bool removeEmptyRecords)
        {
            var type = byte.Parse(srecord[1].ToString(CultureInfo.InvariantCulture));

            if (ShouldEncrypt(type))
            {
                // For example, an S1 line with 16 data bytes gives 19 bytes here (count, 2 address
                // bytes, data), so dataStart is 3 and dataCount is 16.
                var data = srecord.Substring(2, srecord.Length - 4).ToBinary();

                var dataStart = 1 + SRecordUtilities.GetAddressLength(type);
                var dataCount = data.Length - dataStart;

                var finalCount = 0;
                if (removeEmptyRecords)
                {
                    // This returns either 0 or the full data length, so a record is dropped only
                    // when all its data bytes are fill. A record with no data bytes at all is
                    // dropped as well.
                    finalCount = this.AdjustFillOfEmptyRecord(data, dataStart);
                    dataCount -= finalCount;
                    if (dataCount == 0)
                    {
                        return string.Empty;
                    }
                }

                // Here finalCount is always 0, so the whole record is copied and the count byte
                // stays valid.
                var sendBytes = new byte[data.Length - finalCount + 1];
                System.Buffer.BlockCopy(data, 0, sendBytes, 0, data.Length - finalCount);
                // Only the data bytes are XORed; the count and address stay in clear.
                this.EncryptData(sendBytes, dataStart, dataCount);

                var checksum = SRecordUtilities.CalculateChecksum(sendBytes, dataStart, sendBytes.Length - 1);
                System.Buffer.SetByte(sendBytes, sendBytes.Length - 1, checksum);

                var sb = new StringBuilder();
                sb.Append(srecord.Substring(0, 2));
                var encryptedRecord = sendBytes.ToHex();
                sb.Append(encryptedRecord);
                sb.Append(System.Environment.NewLine);
                return sb.ToString();
            }

            if (srecord.EndsWith(System.Environment.NewLine))
            {
                return srecord;
            }

            return srecord + System.Environment.NewLine;
        }

        private int AdjustFill(byte[] data, int dataStart)
        {
            if (this.fillChar == ISP.ManifestRecord.FillPattern.NO_PATTERN)
            {
                return 0;
            }

            byte checkByte = this.fillChar == ISP.ManifestRecord.FillPattern.PATTERN_00 ? (byte)0 : (byte)0xFF;

            var count = 0;
            // Counts matching bytes backwards from the end, stopping at the first non-fill byte or
            // at the start of the data.
            for (var i = data.Length - 1; i >= dataStart; i--)
            {
                if (data[i] != checkByte)
                {
                    break;
                }

                count++;
            }

            return count;
        }

        private int AdjustFillOfEmptyRecord(byte[] data, int dataStart)
        {
            if (this.fillChar == ISP.ManifestRecord.FillPattern.NO_PATTERN)
            {
                return 0;
            }

            byte checkByte = this.fillChar == ISP.ManifestRecord.FillPattern.PATTERN_00 ? (byte)0 : (byte)0xFF;

            var count = 0;
            for (var i = data.Length - 1; i >= dataStart; i--)
            {
                if (data[i] != checkByte)
                {
                    // A single non-fill byte cancels the whole count, unlike AdjustFill.
                    count = 0;
                    break;
                }

                count++;
            }

            return count;
        }

        internal void EncryptData(byte[] data, int startAt, int count)
        {
            for (var i = startAt; i < count + startAt; i++)
            {
                // The key index wraps by modulo, so an empty key throws DivideByZeroException.
                // XORing the same bytes again from the same key position restores them.
                var offsetIndex = this.keyOffset++ % this.encryptionKey.Length;
                var keyValue = this.encryptionKey[offsetIndex];
                data[i] = (byte)(data[i] ^ keyValue);
            }
        }

        public static bool ShouldEncrypt(byte srecord)
        {
            // This is true only for types 1, 2 and 3.
            return !(srecord > 3 || srecord < 1);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.reader.Dispose();
                }
            }

            this.disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}

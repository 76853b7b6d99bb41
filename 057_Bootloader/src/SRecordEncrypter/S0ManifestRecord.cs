/*
 * Builds the S0 text line that carries the manifest at the head of an encrypted S-record file, and
 * reads the manifest back out of such a line.
 */
namespace SRecordEncrypter
{
    using System.IO;
    using System.Text;
    using ISP;
    using Elronex.Extensions;

    public static class S0ManifestRecord
    {
        public const byte S0AddressLength = 2;
        public const byte ChecksumLength = 1;

        public const string ManifestRecordType = "S0";
        public const ushort ManifestAddress = 0x0000;

        private const byte defaultChecksum = 0x00;

        public static string Build(ManifestRecord manifest)
        {
            var manifestBytes = manifest.GetBytes();
            // The count covers the address, the manifest and the checksum. For example, a 10-byte
            // manifest gives 13 (0x0D).
            byte byteCount = (byte)(manifestBytes.Length + S0AddressLength + ChecksumLength);
            var stream = new MemoryStream();
            using (var w = new BinaryWriter(stream))
            {
                w.Write(byteCount);
                w.Write(ManifestAddress);
                w.Write(manifestBytes);
                w.Write(defaultChecksum);
            }

            var newRecord = stream.ToArray();
            var checksum = SRecordUtilities.CalculateChecksum(newRecord, 0, newRecord.Length - 1);
            System.Buffer.SetByte(newRecord, newRecord.Length - 1, checksum);

            var sb = new StringBuilder();
            sb.Append(ManifestRecordType);
            // The line is "S0", then the count, address 0000, manifest and checksum as hex, then a
            // newline.
            sb.Append(newRecord.ToHex());
            sb.Append(System.Environment.NewLine);

            return sb.ToString();
        }

        public static ManifestRecord GetManifestFromS0(string s0record)
        {
            // GetComment strips the leading type, count and address characters and the trailing
            // checksum pair.
            return ManifestRecord.ParseManifestRecord(SRecordUtilities.GetComment(s0record).ToBinary());
        }
    }
}

/*
 * Packs a manifest into a binary R0 record: ASCII "R0", one length byte, the manifest bytes, then
 * a checksum byte. RRecordStream writes this record at the head of its output, and
 * GetManifestFromR0 reverses it through RRecordUtilities.GetComment.
 */
namespace RRecordEncrypter
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using ISP;
    using RecordBase;

    internal static class BinaryManifestRecord
    {
        public const byte R0AddressLength = 2;
        public const byte R0CommentLenth = 1;
        public const byte ChecksumLength = 1;

        public const string ManifestRecordType = "R0";

        private const byte DefaultChecksum = 0x00;

        public static List<byte> Build(ManifestRecord manifest)
        {
            var manifestBytes = manifest.GetBytes();

            var stream = new MemoryStream();

            using (var w = new BinaryWriter(stream))
            {
                w.Write(Encoding.ASCII.GetBytes(ManifestRecordType));
                // The length is written as one byte, so only its low eight bits are kept.
                w.Write((byte)manifestBytes.Length);
                w.Write(manifestBytes);
                // This zero reserves the last byte. It is overwritten once the checksum has been
                // computed from offset 3, where the manifest bytes start.
                w.Write(DefaultChecksum);
            }

            var manifestRecord = stream.ToArray();
            var checksum = RRecordUtilities.CalculateChecksum(manifestRecord, 3, manifestBytes.Length);
            System.Buffer.SetByte(manifestRecord, manifestRecord.Length - 1, checksum);

            return new List<byte>(manifestRecord);
        }

        public static ManifestRecord GetManifestFromR0(List<byte> r0Record)
        {
            return ManifestRecord.ParseManifestRecord(RRecordUtilities.GetComment(r0Record).ToArray());
        }
    }
}

/*
 * Wraps a transponder read result as a tag category plus a serial number, kept both as a private
 * byte copy and as a lowercase hex string. Instances come only from the static factory methods,
 * which turn a null info into an empty "no tag" result.
 */
using System;
using System.Text;
using Tag.MultiIsoInterface.Tag;

namespace Lib.TagManager
{
    public class G1Tag
    {
        public G1TagType TagType { get; private set; }
        public string SerialNumberString { get; private set; }
        public byte[] SerialNumberBytes { get; private set; }

        private G1Tag(G1TagType type, byte[] serialNum)
        {
            TagType = type;
            SerialNumberBytes = new byte[serialNum.Length];
            // Copying means later changes to the caller's array cannot alter SerialNumberBytes or
            // make it disagree with SerialNumberString.
            Buffer.BlockCopy(serialNum, 0, SerialNumberBytes, 0, serialNum.Length);
			SerialNumberString = ByteArrayToString(SerialNumberBytes);
        }

        public static G1Tag CreateNoTagFound()
        {
            return new G1Tag(G1TagType.None, new byte[0]);
        }

        public static G1Tag CreateFromTransponderInfo(ITransponderInfo info)
        {
            if (info == null)
            {
                return CreateNoTagFound();
            }

            G1TagType type = G1TagType.None;

            switch (info.TransponderType)
            {
                case TransponderType.HardAssetTag:
                case TransponderType.Gen1AssetTag:
                    type = G1TagType.Asset;
                    break;
                case TransponderType.Tag13_56MHz_G1:
                case TransponderType.Tag13_56MHz_G2:
                case TransponderType.Tag13_56MHz_RW:
                case TransponderType.Tag13_56MHz_ISO15693:
                    type = G1TagType.G1Tag;
                    break;
                default:
                    type = G1TagType.Other;
                    break;
            }

            return new G1Tag(type, info.SerialNumber);
        }

		/// <summary>
		/// Two lowercase hex digits per byte, e.g. {0x0A, 0xFF} gives "0aff"; an empty array gives
		/// an empty string.
		/// </summary>
		public static String ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }
    }
}

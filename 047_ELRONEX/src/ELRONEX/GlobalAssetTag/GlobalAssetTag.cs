using System;

namespace ELRONEX.GlobalAssetTag
{
    /// <summary>
    /// The content of an ISO asset tag (DSFID ISO_ASSET_STANDARD): the tag's payload as it is
    /// stored, without a message type or length of its own.
    /// </summary>
    public class GlobalAssetTag
    {
        private readonly byte[] mBytes;

        public GlobalAssetTag(byte[] bytes)
        {
            if (bytes == null) throw new ArgumentNullException("bytes");
            mBytes = (byte[])bytes.Clone();
        }

        public static GlobalAssetTag ParseTag(byte[] bytes)
        {
            return new GlobalAssetTag(bytes);
        }

        /// <summary>
        /// The content, padded with zeros to whole blocks of blockSize bytes.
        /// </summary>
        public byte[] ToByteArray(int blockSize)
        {
            var length = blockSize > 0 ? (mBytes.Length + blockSize - 1) / blockSize * blockSize : mBytes.Length;
            var bytes = new byte[length];
            Array.Copy(mBytes, bytes, mBytes.Length);
            return bytes;
        }
    }
}

using Elronex.Serialization;
using Elronex.Utilities;

namespace Elronex.Stellar.Data
{
    /// <summary>
    /// This the class for UIPages 
    /// </summary>
    public class UIPages : IStellarSerializable
    {
        /// <summary>
        /// The page flags
        /// </summary>
        ulong pageFlags;

        /// <summary>
        /// The constructor for UIPages 
        /// </summary>
        /// <param name="pageFlags">64 bits, which page flags</param>
        public UIPages(ulong pageFlags)
        {
            // Bit n of the 64-bit value is the flag whose UIPagesFlags value is n.
            this.pageFlags = pageFlags;
        }


        /// <summary>
        /// Converts byte[] data to device object
        /// </summary>
        public static UIPages Deserialize(byte[] data, int startIndex)
        {
            // Needs 8 bytes from startIndex, most significant first.
            ulong val = BinaryConverter.ToUInt64(data, startIndex, ByteOrder.BigEndian);
            return new UIPages(val);
        }

        /// <summary>
        /// Converts the UIPages class to byte[] data.
        /// </summary>
        /// <returns>8 bytes data</returns>
        public byte[] ToByte()
        {
            // Always 8 bytes, big-endian, matching Deserialize.
            return Serialization.BinaryConverter.GetBytes(pageFlags, ByteOrder.BigEndian);
        }

        /// <summary>
        /// Toggles a flag
        /// </summary>
        /// <param name="page">The UIPagesFlag .</param>
        /// <param name="enable">True to enable, falst to desable</param>
        public void ToggleFlag(UIPagesFlags page, bool enable)
        {
            // Sets or clears the bit according to enable rather than inverting it, so calling it
            // twice with the same arguments changes nothing.
            pageFlags = BitTools.ChangeBit(pageFlags, (int)page, enable);
        }

        /// <summary>
        /// Returns true or false if a particular flag is enabled
        /// </summary>
        /// <param name="page">Which page</param>
        /// <returns>Returns set/unset state of the specified flag</returns>
        public bool GetFlag(UIPagesFlags page)
        {
            return Utilities.BitTools.TestBit(pageFlags, (int)page);
        }
    }
}

/*
 * Stores a device label as a fixed eight-character ASCII field. The constructor fits the text to
 * eight characters by cutting or space-padding it, ToByte writes eight bytes, and Deserialize
 * reads eight bytes back and passes them through the same fitting.
 */
namespace Elronex.Stellar.Data
{
	using System.Text;

	public class DeviceLabelShort : IStellarSerializable
	{
        string _label;
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

		public DeviceLabelShort(string label)
        {
            // Label set later through the property is not fitted, which is why ToByte fits it
            // again.
            Label = AdjustString(label, 8);
        }

        public byte[] ToByte()
        {
            // Label is cut or padded to eight characters first, as the setter does not.
            // Non-ASCII characters are written as '?'.
            return System.Text.Encoding.ASCII.GetBytes(AdjustString(Label, 8).ToCharArray(), 0, 8);
        }

        public static DeviceLabelShort Deserialize(byte[] data, int startIndex)
        {
            // Reads exactly eight bytes from startIndex, so trailing padding spaces stay in the
            // label.
            string label = System.Text.Encoding.ASCII.GetString(data, startIndex, 8);
            return new DeviceLabelShort(label);
        }
        /// <summary>
        /// For a length of 8, "ABCDEFGHIJ" becomes "ABCDEFGH" and "AB" becomes "AB" plus six
        /// spaces; a null string throws on Length.
        /// </summary>
        internal static string AdjustString(string trimMe, int length)
        {
            string thisString = trimMe;
            if (thisString.Length > length)
            {
                thisString = thisString.Substring(0, length);
            }
            else
            {
                thisString = thisString.PadRight(length, ' ');
            }
            return thisString;
        }
    }
}

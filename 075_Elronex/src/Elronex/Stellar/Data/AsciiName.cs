/*
 * Holds an eight-character ASCII label, cutting or space-padding input in the constructor so
 * ToByte writes eight bytes; Deserialize reads eight bytes back through that constructor.
 */
namespace Elronex.Stellar.Data
{
    /// <summary>
    /// ASCII Name
    /// </summary>
    public class AsciiName : IStellarSerializable
    {
        #region Constants

        private const int LabelLength = 8;

        #endregion

        #region Properties

        private string label;
        /// <summary>
        /// Unlike the constructor, the setter stores the value unadjusted.
        /// </summary>
        public string Label { get => label; set => label = value; }
        #endregion

        public AsciiName(string label)
        {
            Label = AdjustString(label, LabelLength);
        }

        public byte[] ToByte()
        {
            // Encodes only the first LabelLength characters.
            return System.Text.Encoding.ASCII.GetBytes(Label.ToCharArray(), 0, LabelLength);
        }

        public static AsciiName Deserialize(byte[] data, int startIndex)
        {
            string label = System.Text.Encoding.ASCII.GetString(data, startIndex, LabelLength);
            return new AsciiName(label);
        }

        #region Various
        /// <summary>
        /// For length 8, "Elronex" becomes "Elronex " and "Stellarium" becomes "Stellari"; a null
        /// input throws at the Length check.
        /// </summary>
        internal static string AdjustString(string trimMe, int length)
        {
            string str = trimMe;
            if (str.Length > length)
            {
                str = str.Substring(0, length);
            }
            else
            {
                str = str.PadRight(length, ' ');
            }
            return str;
        }

        #endregion
    }
}

using System;
using System.Linq;
using System.Text;
using Elronex.Stellar.Data;

namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Represents a device label, which is up to 10 characters which were input by the user
    /// at the start of a particular test
    /// </summary>
    public class DeviceLabel : IStellarSerializable
    {
        protected string label;

        public string Label
        {
            get { return label; }
            set { label = value; }
        } 
        public DeviceLabel(string label)
        {
            // ToByte reads exactly 10 characters, so the length is fixed here. The setter below
            // applies no such adjustment.
            this.Label = AdjustString(label, 10);
        }

        /// <summary>
        /// Convert to a byte array for transmission to the Stellar device in accordance with the SRS
        /// </summary>
        public byte[] ToByte()
        {
            // Each character becomes one ASCII byte, so the result is 10 bytes. Characters outside
            // ASCII are replaced with '?'.
            return Encoding.ASCII.GetBytes(AdjustString(Label, 10).ToCharArray(), 0, 10);
        }

        /// <summary>
        /// Convert from the byte array received from the Stellar device to a string
        /// </summary>
        public static DeviceLabel Deserialize(byte[] data, int startIndex)
        {
            // At least 10 bytes must remain from startIndex, or GetString throws.
            string label = Encoding.ASCII.GetString(data, startIndex, 10);
            return new DeviceLabel(label);
        }

        /// <summary>
        /// Make the string the same length as we use within the label - set by the length parameter
        /// padding with spaces or truncating if required
        /// </summary>
        /// <param name="trimMe">String to adjust</param>
        /// <param name="length">Length required of the string</param>
        /// <returns>String the required length</returns>
        internal static string AdjustString(string trimMe, int length)
        {
            string adjusted = trimMe;
            // Equal length leaves the text unchanged. For length 10, "ABCDEFGHIJKL" becomes
            // "ABCDEFGHIJ". A null trimMe throws here.
            if (adjusted.Length <= length)
            {
                adjusted = adjusted.PadRight(length, ' ');
            }
            else
            {
                adjusted = adjusted.Substring(0, length);
            }
            return adjusted;
        }

    }


    /// <summary>
    /// Encoded device label
    /// </summary>
    public class DeviceLabelEncoded : IStellarSerializable
    {
        const int LabelLength = 10;

        System.Text.Encoding encoding = System.Text.Encoding.ASCII;
        /// <summary>
        /// Starts as ASCII. Each Guess method replaces both fields together, and both ToByte and
        /// DeserializeIt use them until the next guess.
        /// </summary>
        DeviceLabelEncodingHelper.Encodings foundEncoding = DeviceLabelEncodingHelper.Encodings.IsASCII;
        
        /// <summary>
        /// Label for this device label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Deduce the encoding of the data from an enumerable set of characters
        /// </summary>
        /// <param name="foundLabel"></param>
        public void GuessEncodingFromStrings(string foundLabel)
        {
            encoding = DeviceLabelEncodingHelper.GuessEncodingFromData( foundLabel, DeviceLabelEncodingHelper.GuessEncodingFromChar, out foundEncoding);
        }

        /// <summary>
        /// Guess the incoming encoding from the received bytes
        /// </summary>
        /// <param name="foundLabelBytes"></param>
        public void GuessEncodingFromBytes(byte[] foundLabelBytes)
        {
            encoding = DeviceLabelEncodingHelper.GuessEncodingFromData(foundLabelBytes, DeviceLabelEncodingHelper.GuessEncodingFromByte, out foundEncoding);
        }

        /// <summary>
        /// Get an array of chars for encoding, which do not have non ASCII character over 128
        /// </summary>
        char[] EncodingChars()
        {
            // Writes the padded or truncated text back into Label, so calling ToByte changes
            // Label. A null Label throws.
            Label = AdjustString(Label, LabelLength);
            char[] chars = Label.ToCharArray();
            DeviceLabelEncodingHelper.AdjustChars(chars);
            return chars;
        }

        /// <summary>
        /// Convert to bytes how the current label is supposed to appear
        /// </summary>
        public byte[] ToByte() {
            // Encodes 10 characters. The byte count follows the current encoding, which is 10 for
            // ASCII. The send adjustment works on the already encoded bytes.
            byte[] bytesToSend = encoding.GetBytes(EncodingChars(), 0, LabelLength);
            DeviceLabelEncodingHelper.AdjustBytesForSend(bytesToSend, foundEncoding);
            return bytesToSend;
        }

        /// <summary>
        /// Stores data bytes into a buffer becore deserialising them into the object
        /// </summary>
        /// <param name="data"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        public static byte[] DataBytes(byte[] data, int startIndex)
        {
            // Sanity check the passed in data
            if (data == null) return null;
            // Returns null when fewer than 10 bytes follow startIndex. For example, length 12 with
            // start 3 needs 13.
            if (data.Length < (startIndex + LabelLength)) return null;
            // Copy out the label
            byte[] dataBuffer = new byte[LabelLength];
            // The copy means later adjustment and decoding work on this 10-byte buffer rather than
            // on the caller's record.
            Array.Copy(data, startIndex, dataBuffer, 0, LabelLength);
            return dataBuffer;
        }

        /// <summary>
        /// Deserialises data from a device into the object
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public DeviceLabelEncoded DeserializeIt(byte[] data)
        {
            // Adjustment happens before decoding, and data must hold at least 10 bytes from index
            // 0.
            DeviceLabelEncodingHelper.AdjustBytesFromDevice(data, foundEncoding);
            this.Label = encoding.GetString(data, 0, LabelLength);
            return this;
        }

        /// <summary>
        /// Convert from the byte array received from the Stellar device to a string
        /// </summary>
        /// <param name="data"></param>
        /// <param name="startIndex"></param>
        public DeviceLabelEncoded DeserializeIt(byte[] data, int startIndex)
        {
            // A start of 0 skips the copy and the length check, so the caller's array is passed on
            // as is.
            if (startIndex > 0)
                data = DataBytes(data, startIndex);
            return this.DeserializeIt(data);
        }

        /// <summary>
        /// Make the string the same length as we use within the label - set by the length parameter
        /// padding with spaces or truncating if required
        /// </summary>
        /// <param name="trimMe">String to adjust</param>
        /// <param name="length">Length required of the string</param>
        /// <returns>String the required length</returns>
        internal static string AdjustString(string trimMe, int length)
        {
            string adjusted = trimMe;
            // Same padding and truncation rule as DeviceLabel.AdjustString.
            if (adjusted.Length <= length)
            {
                adjusted = adjusted.PadRight(length, ' ');
            }
            else
            {
                adjusted = adjusted.Substring(0, length);
            }
            return adjusted;
        }
    }
}

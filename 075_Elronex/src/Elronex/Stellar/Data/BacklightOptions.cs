/*
 * Holds a backlight timeout and an active/inactive state, and converts them to and from one device
 * byte: the byte constructor decodes by range, ToByte encodes the other way, and Deserialize
 * passes the byte at startIndex to the byte constructor.
 */
using System;
using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Data
{
    public sealed class BacklightOptions : IStellarSerializable
    {
        public BacklightOptions()
        {
        }

        /// <summary>
        /// Activity starts as Active, and only byte 0 turns it off; bytes 250 to 255 match no
        /// branch, so they leave a zero Timeout.
        /// </summary>
        public BacklightOptions(byte rawOption)
        {
            this.Activity = OptionState.Active;
            if (rawOption == 0)
            {
                this.Timeout = default(TimeSpan);
                this.Activity = OptionState.Inactive;
                return;
            }
            if ((rawOption >= 1) && (rawOption <= 20))
            {
                this.Timeout = new TimeSpan(0, rawOption, 0);
                return;
            }
            // Bytes in these ranges fall back to one minute, which is how 21, the code ToByte
            // writes for one minute, decodes.
            if (((rawOption > 20) && (rawOption <= 109)) || ((rawOption >= 151) && (rawOption <= 248)))
            {
                this.Timeout = new TimeSpan(0, 1, 0);
                return;
            }
            if ((rawOption >= 110) && (rawOption <= 150))
            {
                this.Timeout = new TimeSpan(0, 0, rawOption - 100);
                return;
            }
            if (rawOption == 249)
            {
                this.Timeout = new TimeSpan(1, 0, 0);
            }
        }

        public BacklightOptions(TimeSpan timeout, OptionState active)
        {
            this.Activity = active;
            this.Timeout = timeout;
        }

        #region IStellarSerializable Members

        /// <summary>
        /// Tests the Minutes and Seconds components, not the total time. For example, 45 seconds
        /// gives 145, while one hour has both at zero and reaches the last branch when Activity is
        /// Active; that branch writes 249 if GetBool is true and 0 otherwise.
        /// </summary>
        public byte[] ToByte()
        {
            bool active = this.Activity.GetBool();
            byte rawOption = 0;
            if (this.Activity == OptionState.Inactive)
            {
                rawOption = 0;
            }
            else if (this.Timeout.Minutes == 1)
            {
                rawOption = 0x15;
            }
            else if ((this.Timeout.Minutes > 1) && (this.Timeout.Minutes <= 20))
            {
                rawOption = (byte)this.Timeout.Minutes;
            }
            else if ((this.Timeout.Seconds >= 10) && (this.Timeout.Seconds <= 0x3c))
            {
                rawOption = (byte)(this.Timeout.Seconds + 100);
            }
            else if (this.Activity == OptionState.Active)
            {
                rawOption = (byte)(active ? 0xf9 : 0);
            }
            return new byte[] { rawOption };
        }
        #endregion


        public TimeSpan Timeout { get; set; }

        public OptionState Activity { get; set; }
        #region Static methods

        public static BacklightOptions Deserialize(byte[] data, int startIndex)
        {
            var rawOption = data[startIndex];

            return new BacklightOptions(rawOption);
        }
        #endregion
    }
}

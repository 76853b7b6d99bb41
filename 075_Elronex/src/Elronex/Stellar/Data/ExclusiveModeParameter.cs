using System;
using System.Linq;
using Elronex.Stellar.Data;


namespace Elronex.Stellar.Data
{
	/// <summary>
	/// Class containing the state of the Exclusive mode parameter
	/// </summary>
	public class ExclusiveModeParameter: IStellarSerializable
	{
        readonly ExclusiveModeState mode;

        /// <summary>
        /// Class contructor
        /// </summary>
        /// <param name="mode">State of exclusive mode</param>
        public ExclusiveModeParameter(ExclusiveModeState mode)
        {
            this.mode = mode;
        }

        /// <summary>
        /// Returns the state of exclusive mode
        /// </summary>
        public ExclusiveModeState Mode {
            get {
                return mode;
            }
        }

        /// <summary>
        /// Serializes the value into byte format
        /// </summary>
        /// <returns>Returns a 1 element byte array containing the value of exclusive mode</returns>
        public byte[] ToByte() {
            // Sends the enum value cast to a single byte.
            return new byte[] { (byte)mode };
        }

        /// <summary>
        /// Convert a value back to an object
        /// </summary>
        /// <param name="data">Data to convert</param>
        /// <param name="startIndex">Start index in data to convert from</param>
        /// <returns></returns>
        public static ExclusiveModeParameter Deserialize(byte[] data, int startIndex) {
            // Undefined bytes become Unknown instead of throwing. Re-serializing then sends
            // Unknown's value, not the original byte.
            ExclusiveModeState mode = ExclusiveModeState.Unknown;
            // Throws if data is null or startIndex is outside the array.
            byte modeByte = data[startIndex];
            // Enum.IsDefined needs a value of the enum's underlying type, so this check depends on
            // ExclusiveModeState being byte-based.
            if (Enum.IsDefined(typeof(ExclusiveModeState), modeByte)) {
                mode = (ExclusiveModeState)modeByte;
            }
            return new ExclusiveModeParameter(mode);
        }
    }
}

using System;
using Elronex.Stellar.Primitives;
using Elronex.Trace;
using Elronex.Serialization;
using Elronex.Utilities;

namespace Elronex.Stellar.Data
{
    public sealed class AlwaysOnOption : IStellarSerializable
    {
        private OptionState _alwaysOnMode;

        /// <summary>
        /// The AlwaysOn Mode
        /// </summary>
        public OptionState AlwaysOnMode
        {
            get { return _alwaysOnMode; }
            set { _alwaysOnMode = value; }
        }
        /// <summary>
        /// CTOR which takes a byte representation for the AlwaysOn mode.
        /// </summary>
        /// <param name="state">The current state of the AlwaysOn mode.</param>
        public AlwaysOnOption(bool state)
        {
            // The bool is mapped through OptionStateHelper, so true and false become the two
            // OptionState values.
            AlwaysOnMode = OptionStateHelper.FromBool(state);
        }

        private AlwaysOnOption() { }

        /// <summary>
        /// Only bit 0 of the byte at startIndex counts. A byte of 0x03 gives Active, and 0x02 gives
        /// Deactive.
        /// </summary>
        public static AlwaysOnOption Deserialize(byte[] data, int startIndex)
        {
            return new AlwaysOnOption()
                       {
                           AlwaysOnMode = BitTools.TestBit(data[startIndex], 0) ? OptionState.Active : OptionState.Deactive,
                       };
        }

        /// <summary>
        /// Method to convert the retrieve the Always On value to byte.
        /// </summary>
        /// <returns>Byte array of the Always On mode.</returns>
        public byte[] ToByte()
        {
            // Writes exactly 1 or 0, which Deserialize reads back through bit 0.
            return new byte[] { OptionStateHelper.GetBool(AlwaysOnMode) ? (byte)1 : (byte)0 };
        }
    }
}

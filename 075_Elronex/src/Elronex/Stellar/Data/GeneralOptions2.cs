/*
 * Carries three flags in the low bits of a four-byte, big-endian options word. Deserialize
 * reverses the four bytes into a 32-bit value and tests bits 0–2. ToByte sets those bits in the
 * retained word and emits only its lowest byte, as the last of four bytes.
 */
using System;
using Elronex.Stellar.Primitives;
using Elronex.Utilities;

namespace Elronex.Stellar.Data
{
	public class GeneralOptions2 : IStellarSerializable
	{
		/// <summary>
		/// Kept between Deserialize and ToByte. Bits not covered by a property survive in it.
		/// </summary>
		private uint bitOptions;

		#region Properties

		public OptionState ComplianceMode { get; set; }

		public OptionState UnitsHiding { get; set; }
		public OptionState PersistentAlarm { get; set; }

		#endregion

		public byte[] ToByte()
		{
			bitOptions = BitTools.ChangeBit(bitOptions, 0, (ComplianceMode == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 1, (UnitsHiding == OptionState.Active));
			bitOptions = BitTools.ChangeBit(bitOptions, 2, (PersistentAlarm == OptionState.Active));
			// On a little-endian host cv[0] holds bits 0–7, so bits 3–7 left over from an earlier
			// Deserialize also reach the output.
			var cv = BitConverter.GetBytes(bitOptions);
			var data = new byte[4];
			// Only the last byte is filled and the first three stay zero. Example: ComplianceMode
			// and PersistentAlarm Active set bits 0 and 2, which gives 0x00, 0x00, 0x00, 0x05.
			data[3] = cv[0];
			return data;
		}

		public static GeneralOptions2 Deserialize(byte[] data, int startIndex)
		{
            // Reversed so the byte at startIndex is most significant on a little-endian host. This
            // reads four bytes from startIndex.
            var options = new GeneralOptions2
				{bitOptions = BitConverter.ToUInt32(new[] {data[startIndex + 3], data[startIndex + 2], data[startIndex + 1], data[startIndex]}, 0)
				};
			options.ComplianceMode = BitTools.TestBit(options.bitOptions, 0) ? OptionState.Active : OptionState.InActive;
			options.UnitsHiding = BitTools.TestBit(options.bitOptions, 1) ? OptionState.Active : OptionState.InActive;
			options.PersistentAlarm = BitTools.TestBit(options.bitOptions, 2) ? OptionState.Active : OptionState.InActive;

			return options;
		}
	}
}

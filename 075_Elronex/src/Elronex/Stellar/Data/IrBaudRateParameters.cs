/*
 * Wraps a one-byte baud-rate setting. ToByte writes the BaudRateSetField value as a single byte,
 * and Deserialize casts data[startIndex] back.
 */
using Elronex.Stellar.Primitives;


namespace Elronex.Stellar.Data
{
	public class IrBaudRateParameters : IStellarSerializable
	{
		public IrBaudRateParameters(BaudRateSetField baudRate)
		{
			BaudRate = baudRate;
		}

		public BaudRateSetField BaudRate { get; private set; }

		#region IStellarSerializable Interface

		public byte[] ToByte()
		{
			return new[] {(byte) BaudRate};
		}

		public static IrBaudRateParameters Deserialize(byte[] data, int startIndex)
		{
			byte val = data[startIndex];

			// The cast has no range check, so a byte with no named BaudRateSetField member still
			// produces an instance.
			return new IrBaudRateParameters((BaudRateSetField) val);
		}

		#endregion
	}
}

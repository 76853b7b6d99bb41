/*
 * Serializes to a zero-length payload, so using it sends no parameter bytes.
 */
namespace Elronex.Stellar.Data
{
	public class ParameterlessCall : IStellarSerializable
	{
		public byte[] ToByte()
		{
			return new byte[]
				{
				};
		}
	}
}

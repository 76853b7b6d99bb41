/*
 * Gives a byte-array form, used as the data argument of IDeviceApi.CallEx.
 */
namespace Elronex.Stellar.Data
	{
	public interface IStellarSerializable
		{
		byte[] ToByte();
		}
	}

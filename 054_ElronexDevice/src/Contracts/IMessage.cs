/*
 * Messages that write and read themselves to streams or byte arrays.
 */
using System.IO;

namespace Elronex.Device.Contracts
{
	public interface IMessage
	{
		void Write(Stream stream);
		byte[] ToArray();

		void Read(Stream stream);
		void FromArray(byte[] bytes);
	}
}

/*
 * Gives messages a byte-array round trip by running the subclass's Write or Read over an in-memory
 * stream.
 */
using System.IO;
using Elronex.Device.Contracts;

namespace Elronex.Device.Base
{
	public abstract class Message : IMessage
	{
		public abstract void Write(Stream stream);
		public abstract void Read(Stream stream);

		public byte[] ToArray()
		{
			using (var stream = new MemoryStream())
			{
				Write(stream);

				return stream.ToArray();
			}
		}

		public void FromArray(byte[] bytes)
		{
			// A null array throws from the MemoryStream constructor.
			using (var stream = new MemoryStream(bytes))
			{
				Read(stream);
			}
		}
	}
}

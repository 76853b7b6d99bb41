using System.IO;
using Elronex.Library.Extensions;

namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// The stream overload converts the stream to an array and delegates to the array overload.
    /// </summary>
    public abstract class ChecksumBase : IChecksum
    {
        public abstract ushort CalculateChecksum(byte[] bytes);

        public ushort CalculateChecksum(Stream stream)
        {
            return CalculateChecksum(stream.ToArray());
        }
    }

    /// <summary>
    /// Checksum implementation to be used with Alphabase messages that do not contain a valid checksum (i.e. for VCO measuring procedures)
    /// </summary>
    public class ChecksumEmpty : ChecksumBase
    {
        /// <summary>
        /// Always returns 0, so the checksum bytes written are both zero.
        /// </summary>
        public override ushort CalculateChecksum(byte[] bytes)
        {
           return 0;
        }
    }
}

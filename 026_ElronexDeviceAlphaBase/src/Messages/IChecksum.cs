using System;
using System.IO;

namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Declares Checksum calculation for both Stream based calculation and byte array based calculation.
    /// </summary>
    public interface IChecksum
    {
        /// <summary>
        /// Checksum calculation for Stream based calculation.
        /// </summary>
        /// <param name="stream">Stream containing the data to calculate Checksum over.</param>
        /// <returns>Calculated Checksum.</returns>
        UInt16 CalculateChecksum(Stream stream);

        /// <summary>
        /// Checksum calculation for byte array based calculation.
        /// </summary>
        /// <param name="bytes">byte array containing data to calculate Checksum over.</param>
        /// <returns>Calculated Checksum.</returns>
        UInt16 CalculateChecksum(byte[] bytes);
    }
}

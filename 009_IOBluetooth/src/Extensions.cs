/*
 * Swaps the byte order of a Guid's first three fields for network order and leaves its last eight
 * bytes unchanged.
 */
using System;
using System.Net;

namespace IO.Bluetooth
{
    public static class Extensions
    {
        internal static Guid HostToNetworkOrder(this Guid hostGuid)
        {
            var guidBytes = hostGuid.ToByteArray();
            // On a little-endian host, bytes 0 to 3 holding 01 02 03 04 come back as 04 03 02 01.
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(BitConverter.ToInt32(guidBytes, 0))).CopyTo(guidBytes, 0);
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(BitConverter.ToInt16(guidBytes, 4))).CopyTo(guidBytes, 4);
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(BitConverter.ToInt16(guidBytes, 6))).CopyTo(guidBytes, 6);
            return new Guid(guidBytes);
        }
    }
}

/*
 * Event arguments that carry a received block of bytes as Data.
 */
using System;

namespace Elronex.NetworkProtocols
{
    public class BinaryDataReceivedEventArgs : EventArgs
    {
        public byte[] Data { get;private set; }

        public BinaryDataReceivedEventArgs( byte[] data )
        {
            Data = data;
        }
    }
}

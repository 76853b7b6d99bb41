/*
 * Reports whether a connected socket still has a live peer.
 */
using System.Net.Sockets;

namespace Elronex.Library.Extensions
{
    public static class SocketExtensions
    {
        public static bool IsConnectionAvailable(this Socket socket)
        {
            try
            {
                if (!socket.Connected)
                    return false;

                // Poll reports the socket readable both when data waits and when the peer has
                // closed; a peek returning zero bytes means closed, and peeking leaves the data in
                // the buffer.
                if (socket.Poll(0, SelectMode.SelectRead))
                {
                    byte[] buffer = new byte[10];
                    return socket.Receive(buffer, SocketFlags.Peek) != 0;
                }

                return true;
            }
            catch (SocketException)
            {
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}

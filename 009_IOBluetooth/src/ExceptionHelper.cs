/*
 * Turns a negative native status code into a SocketException that carries the thread's last Win32
 * error, with an option to ignore listed error values.
 */
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace IO.Bluetooth
{
    internal static class ExceptionHelper
    {
        internal static void ThrowSocketExceptionForHR(int errorCode)
        {
            if (errorCode < 0)
            {
                throw new SocketException(Marshal.GetLastWin32Error());
            }
        }

        internal static void ThrowSocketExceptionForHrExceptFor(int errorCode, params int[] nonErrorCodes)
        {
            if (errorCode < 0)
            {
                int win32Error = 0;
                win32Error = Marshal.GetLastWin32Error();
                // If the last error appears in nonErrorCodes the call returns silently; a
                // non-negative errorCode never throws.
                if (-1 != System.Array.IndexOf(nonErrorCodes, win32Error, 0, nonErrorCodes.Length))
                {
                    return;
                }

                throw new SocketException(win32Error);
            }
        }
    }
}

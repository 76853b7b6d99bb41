/*
 * Provides small COM interop helpers for the WIC code: an interface pointer release and a
 * pixel-format identifier.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    internal static class Helper
    {
        // Release an interface..
        [SecurityCritical]
        internal static void ReleaseInterface(ref IntPtr ptr)
        {
            // Zeroing the caller's pointer after Release makes a repeated call a no-op instead of
            // a second release.
            if (ptr != (IntPtr)0)
            {
                Marshal.Release(ptr);
                ptr = (IntPtr)0;
            }
        }
    }

    internal static class WICPixelFormatGUIDs
    {
        internal static readonly Guid WICPixelFormat32bppBGRA = new Guid(0x6fddc324, 0x4e03, 0x4bfe, 0xb1, 0x85, 0x3d, 0x77, 0x76, 0x8d, 0xc9, 0x0f);
    }
}

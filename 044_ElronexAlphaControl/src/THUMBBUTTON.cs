/*
 * Describes a button's mask, id, bitmap index, icon handle, tooltip and flags in declaration order
 * for native interop. Strings are marshalled as Unicode.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Elronex.AlphaControl
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct THUMBBUTTON
    {
        THUMBBUTTONMASK dwMask;
        uint iId;
        uint iBitmap;
        IntPtr hIcon;
        /// <summary>
        /// The tooltip is marshalled as a fixed inline buffer of 260 characters that includes the
        /// terminating null, so a longer string is truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szTip;
        THUMBBUTTONFLAGS dwFlags;

        public THUMBBUTTON(
            THUMBBUTTONMASK dwMask,
            uint iId,
            uint iBitmap,
            IntPtr hIcon,
            string szTip,
            THUMBBUTTONFLAGS dwFlags)
        {
            this.dwMask = dwMask;
            this.iId = iId;
            this.iBitmap = iBitmap;
            this.hIcon = hIcon;
            this.szTip = szTip;
            this.dwFlags = dwFlags;
        }
    }
}

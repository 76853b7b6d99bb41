/*
 * Declares the codec library name and proxy calls that read a WIC bitmap source's size and copy
 * its pixels, returning HRESULTs.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{

    internal class MilDllNames
    {
        internal const string WindowsCodecs = "WindowsCodecs.dll";
    }

    internal class WICBitmapSource
    {
        [DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapSource_GetSize_Proxy")]
        internal static extern int GetSize(
            IntPtr THIS_PTR,
            out uint puiWidth,
            out uint puiHeight);

        /// <summary>
        /// For a 100-pixel-wide 32bpp rectangle the stride is 400 bytes, so 50 rows need a
        /// 20000-byte buffer at pvPixels.
        /// </summary>
        [DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapSource_CopyPixels_Proxy")]
        internal static extern int CopyPixels(
            IntPtr THIS_PTR,
            ref Int32Rect prc,
            uint cbStride,
            uint cbPixelsSize,
            IntPtr pvPixels);
    }
}

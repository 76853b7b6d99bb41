/*
 * Binds the native WIC format converter initializer. It converts the source to the pixel format
 * named by the Guid, using the given dither, palette and alpha threshold settings, and returns an
 * HRESULT.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    internal static class WICFormatConverter
    {
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICFormatConverter_Initialize_Proxy")]
        internal static extern int Initialize(
            IntPtr THIS_PTR,
            IntPtr pISource,
            ref Guid dstPixelFormatGuid,
            DitherType dither,
            IntPtr pIPalette,
            double alphaThresholdPercent,
            WICPaletteType paletteTranslate);
    }
}

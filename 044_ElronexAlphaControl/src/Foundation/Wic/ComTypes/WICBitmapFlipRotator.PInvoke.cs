/*
 * Calls the native flip rotator initializer in WindowsCodecs.dll on raw COM pointers. The int
 * result is an HRESULT, so failures come back as return codes.
 */
namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    using System;
    using System.Runtime.InteropServices;

    internal static class WICBitmapFlipRotator
    {
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICBitmapFlipRotator_Initialize_Proxy")]
        internal static extern int Initialize(
            IntPtr THIS_PTR,
            IntPtr pISource,
            WICBitmapTransformOptions options);
    }
}

/*
 * Calls IWICBitmapDecoder methods on a raw interface pointer through proxy exports of
 * WindowsCodecs.dll, each returning an HRESULT.
 */
using System;
using System.Runtime.InteropServices;

namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    internal class WICBitmapDecoder
    {
        [DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapDecoder_GetFrameCount_Proxy")]
        internal static extern int GetFrameCount(IntPtr THIS_PTR, out uint pFrameCount);

        /// <summary>
        /// The returned frame pointer holds a reference that the caller must release.
        /// </summary>
        [DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapDecoder_GetFrame_Proxy")]
        internal static extern int GetFrame(IntPtr THIS_PTR, uint index, out IntPtr/* IWICBitmapDecoder **/ ppIFrameDecode);
    }
}

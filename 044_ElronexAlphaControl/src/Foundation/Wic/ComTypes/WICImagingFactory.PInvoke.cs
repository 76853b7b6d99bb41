/*
 * Binds three WIC imaging factory calls on raw COM pointers: one creates a decoder from an
 * IStream, one creates a format converter, and one creates a bitmap flip rotator. Each returns an
 * HRESULT and hands the new object back through an out pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    internal static class WICImagingFactory
    {
        /// <summary>
        /// guidVendor is passed by ref because the native side takes a GUID pointer. metadataFlags
        /// selects the decode option.
        /// </summary>
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICImagingFactory_CreateDecoderFromStream_Proxy")]
        internal static extern int CreateDecoderFromStream(
            IntPtr pICodecFactory, 
            IStream pIStream,
            ref Guid guidVendor,
            WICDecodeOptions metadataFlags, 
            out IntPtr ppIDecode);

        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICImagingFactory_CreateFormatConverter_Proxy")]
        internal static extern int CreateFormatConverter(
            IntPtr pICodecFactory, 
            out IntPtr ppFormatConverter);


            [DllImport("WindowsCodecs.dll", EntryPoint = "IWICImagingFactory_CreateBitmapFlipRotator_Proxy")]
            internal static extern int CreateBitmapFlipRotator(
            IntPtr pICodecFactory,
            out IntPtr ppBitmapFlipRotator);
    }
}

/*
 * Holds the WIC SDK version constant, the kind of value that CreateImagingFactory's SDKVersion
 * parameter takes.
 */
namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    internal static partial class WICCodec
    {
        internal const int WINCODEC_SDK_VERSION = 566;
    }
}

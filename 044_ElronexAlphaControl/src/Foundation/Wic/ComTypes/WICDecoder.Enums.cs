/*
 * Holds the one WIC decode option used here, which caches metadata on demand.
 */
namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    internal enum WICDecodeOptions
    {
        WICDecodeMetadataCacheOnDemand = 0x00000000
    }

}

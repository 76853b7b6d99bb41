/*
 * Holds the one WIC transform option used here, which flips vertically.
 */
namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    internal enum WICBitmapTransformOptions
    {
        WICBitmapTransformFlipVertical = 0x00000010
    }
}

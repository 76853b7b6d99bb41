/*
 * Holds only DitherTypeNone, the dither option passed to WICFormatConverter.Initialize.
 */
namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    internal enum DitherType
    {
        DitherTypeNone      = 0,
    }
}

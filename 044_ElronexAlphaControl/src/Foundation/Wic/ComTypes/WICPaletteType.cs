/*
 * Holds the custom palette type, the type of the format converter's paletteTranslate argument.
 */
namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    internal enum WICPaletteType
    {
        WICPaletteTypeCustom = 0x00000000
    }
}

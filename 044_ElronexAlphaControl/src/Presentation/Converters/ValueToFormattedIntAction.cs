/*
 * Names the conversions between int and hex forms, plus HexToD4 and HexToString.
 */
namespace Elronex.AlphaControl.Presentation.Converters
{
    public enum ValueToFormattedIntAction
    {
        IntToInt,
        IntToHex,
        HexToInt,
        HexToD4,
        HexToHex,
        HexToString,
    }
}

/*
 * Formats a double as text with three decimals and a dot as decimal separator.
 */
namespace Elronex.AlphaControl.Controls
{
    using System;

    internal static class CoordsHelper
    {
        internal static String ToCoords(this Double value)
        {
            return value.ToString("#.000").Replace(',', '.');
        }
    }
}

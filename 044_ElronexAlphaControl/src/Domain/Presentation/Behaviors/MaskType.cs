/*
 * Lists the input mask kinds: Any, Integer, Double, Decimal and Hexa, their Nullable variants, and
 * MultiNullableHexa.
 */
namespace Elronex.AlphaControl.Domain.Presentation.Behaviors
{
    using System.Windows;
    using System.Windows.Controls;

    public enum MaskType
    {
        Any,
        Integer,
        Double,
        Decimal,
        Hexa,
        NullableInteger,
        NullableDouble,
        NullableDecimal,
        NullableHexa,
        MultiNullableHexa,
    }
}

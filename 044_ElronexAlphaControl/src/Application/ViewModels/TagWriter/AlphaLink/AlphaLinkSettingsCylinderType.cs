/*
 * Cylinder pressure classes, each with an explicit numeric value; the values are not in ascending
 * order.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
    public enum AlphaLinkSettingsCylinderType
    {
        LowPressure = 0,
        MediumPressure = 187,
        HighPressure = 170
    }
}

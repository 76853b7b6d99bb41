/*
 * Kinds of editable lists in the AlphaControl settings.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl
{
    public enum ListSettingType
    {
        Teams,
        Orders,
        Levels,
        Sectors,
        People,
        Keywords,
    }
}

/*
 * Navigation target for telemetry, with None as the zero value.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public enum NavigateTarget
    {
        None,
        CloseWarnings,
        Monitoring,
        ResetGrouping,
        MainMenu
    }
}

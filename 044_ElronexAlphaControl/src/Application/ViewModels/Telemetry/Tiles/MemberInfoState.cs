/*
 * Member state markers for a tile, with Unknown as the zero value.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public enum MemberInfoState
    {
        Unknown,
        None,
        Warning,
        Alarm,
        Repeater,
        Beeper,
        Companion,
    }
}

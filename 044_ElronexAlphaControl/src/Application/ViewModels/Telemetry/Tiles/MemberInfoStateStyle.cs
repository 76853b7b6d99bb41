/*
 * Display style for member states: Default or Numeric.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public enum MemberInfoStateStyle
    {
        Default,
        Numeric
    }
}

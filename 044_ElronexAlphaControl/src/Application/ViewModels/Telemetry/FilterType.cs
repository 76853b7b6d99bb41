/*
 * Scope of a telemetry filter: global, base stations or sections.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public enum FilterType
    {
        Global, 
        BaseStations, 
        Sections
    }
}

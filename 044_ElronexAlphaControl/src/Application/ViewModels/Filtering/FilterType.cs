/*
 * Selects which record kind a filter applies to: incidents or datalogs.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Filtering
{
    public enum FilterType
    {
        IncidentFilter,
        DatalogFilter,
    }
}

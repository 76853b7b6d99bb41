/*
 * Preset ranges for time filters; Custom is the zero default.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Filtering
{
    public enum TimeRangeSelection
    {
        Custom,

        LastDay,

        LastWeek,

        LastMonth,

        Last6Months,

        LastYear
    }
}

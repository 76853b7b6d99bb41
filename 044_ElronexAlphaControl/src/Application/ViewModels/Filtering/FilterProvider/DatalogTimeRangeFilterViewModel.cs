/*
 * Turns the chosen time range into a data log predicate on StartOfRecord, letting the incident
 * list's range filter work out the actual dates first.
 */
using System;
using System.Linq.Expressions;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    /// <summary>
    /// Time range over data logs; the ranges are the incident list's (TimeRangeFilterViewModel).
    /// </summary>
    public class DatalogTimeRangeFilterViewModel : TimeRangeFilterViewModelBase<DatalogRecord>
    {
        /// <summary>
        /// Kept for the life of this filter and used only to work out the dates.
        /// </summary>
        private readonly TimeRangeFilterViewModel _incidentRange = new TimeRangeFilterViewModel();

        public override Expression<Func<DatalogRecord, bool>> GetPredicate()
        {
            _incidentRange.SelectionMode = SelectionMode;
            _incidentRange.FromDate = FromDate;
            _incidentRange.ToDate = ToDate;
            // Called for its effect on FromDate and ToDate, which are read back on the next lines;
            // the predicate it returns is not kept.
            _incidentRange.GetPredicate();
            FromDate = _incidentRange.FromDate;
            // When the worked-out end equals GetUtcToday, the query ends at GetUtcFullDay instead,
            // while ToDate itself keeps the worked-out value.
            var toDate = GetUtcToday().Ticks == _incidentRange.ToDate.Ticks ? GetUtcFullDay() : _incidentRange.ToDate;
            ToDate = _incidentRange.ToDate;
            // Copied into locals so the expression captures fixed values, and later edits to the
            // properties do not change a predicate already handed out.
            var fromDate = FromDate;
            return record => record.StartOfRecord >= fromDate && record.StartOfRecord <= toDate;
        }
    }
}

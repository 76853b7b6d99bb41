/*
 * Turns the time range selection into an incident predicate, first rewriting FromDate and ToDate
 * for every preset mode so the visible range follows the current UTC day.
 */
using System;
using System.Linq.Expressions;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    public class TimeRangeFilterViewModel : TimeRangeFilterViewModelBase<Incident>
    {
        public override Expression<Func<Incident, bool>> GetPredicate()
        {
            var utcToday = GetUtcToday();
            var filterToDate = GetUtcFullDay();

            if (SelectionMode != TimeRangeSelection.Custom)
            {
                // Presets end at 23:59:59 UTC today and start at midnight the chosen span back;
                // for example, LastWeek run on day D gives D−7 00:00 through D 23:59:59.
                ToDate = filterToDate;

                switch (SelectionMode)
                {
                    case TimeRangeSelection.LastDay:
                       FromDate = utcToday.AddDays(-1);
                        break;
                    case TimeRangeSelection.LastWeek:
                        FromDate = utcToday.AddDays(-7);

                        break;
                    case TimeRangeSelection.LastMonth:
                        FromDate = utcToday.AddMonths(-1);

                        break;
                    case TimeRangeSelection.Last6Months:
                        FromDate = utcToday.AddMonths(-6);

                        break;
                    case TimeRangeSelection.LastYear:
                        FromDate = utcToday.AddYears(-1);
                        break;
                    default:
                        // Any mode other than Custom without a case here throws once the predicate
                        // is built.
                        throw new ArgumentOutOfRangeException();
                }

            }

            filterToDate = ToDate;
            // A custom end date picked as today arrives at midnight and is widened to 23:59:59 so
            // that today's incidents are included.
            if (GetUtcToday().Ticks == filterToDate.Ticks)
            {
                filterToDate = GetUtcFullDay();
            }

            // FromDate is read on every evaluation, while the end bound is fixed now. A null
            // EndedAt makes that comparison false, so ongoing incidents are judged by TimeStamp.
            return incident => incident.StartedAt >= FromDate && (incident.EndedAt <= filterToDate || incident.TimeStamp <= filterToDate);
        }
    }
}

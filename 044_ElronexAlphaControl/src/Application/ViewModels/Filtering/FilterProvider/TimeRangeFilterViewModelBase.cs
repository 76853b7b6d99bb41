/*
 * Holds the date range and selection mode shared by time range filters, keeping both on UTC day
 * boundaries and persisting them as TimeRangeSettings. A new filter and any switch to Custom start
 * from an open range: DateTime.MinValue through the end of the current UTC day.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    public abstract class TimeRangeFilterViewModelBase<TDatabaseObject> : PropertyChangedBase, ITimeRangeFilterProvider<TDatabaseObject>
        where TDatabaseObject : class, IDbEntity
    {
        private TimeRangeSelection selectionMode;
        private DateTime _fromDate;
        private DateTime _toDate;

        protected TimeRangeFilterViewModelBase()
        {
            ResetDateRanges();
        }

        protected void ResetDateRanges()
        {
            FromDate = DateTime.MinValue;
            ToDate = GetUtcFullDay();
        }

        public abstract Expression<Func<TDatabaseObject, bool>> GetPredicate();

        public DateTime FromDate
        {
            get => _fromDate;
            set
            {
                _fromDate = value;
                NotifyOfPropertyChange(() => FromDate);
            }
        }

        public DateTime ToDate
        {
            get => _toDate;
            set
            {
                _toDate = value;
                NotifyOfPropertyChange(() => ToDate);
            }
        }

        public TimeRangeSelection SelectionMode
        {
            get => selectionMode;
            set
            {
                selectionMode = value;

                if (selectionMode == TimeRangeSelection.Custom)
                {
                    // Setting Custom always clears the range, even if the mode was already Custom.
                    ResetDateRanges();
                }

                NotifyOfPropertyChange(() => SelectionMode);
            }
        }

        /// <summary>
        /// Inactive only for Custom with the untouched default range. The default end is recomputed
        /// for today, so a range reset before UTC midnight counts as changed after it.
        /// </summary>
        public bool CanBeApplied => (SelectionMode != TimeRangeSelection.Custom || FromDate != DateTime.MinValue || ToDate != GetUtcFullDay());

        public ExpressionTarget Target => ExpressionTarget.Database;

        public void FromProtoBuf(TimeRangeSettings settings)
        {
            // The mode is set before the dates because setting Custom resets them; the restored
            // dates get Unspecified kind, as only ticks are stored.
            SelectionMode = (TimeRangeSelection) settings.selection_mode;
            FromDate = new DateTime(settings.from_date_ticks);
            ToDate = new DateTime(settings.to_date_ticks);
        }

        public TimeRangeSettings ToProtoBuf()
        {
            return new TimeRangeSettings { selection_mode = (TimeRangeSelectionMode) SelectionMode, from_date_ticks = FromDate.Ticks, to_date_ticks = ToDate.Ticks };
        }

        protected DateTime GetUtcFullDay()
        {
            var dateTime = GetUtcToday();
            dateTime = dateTime.AddDays(1);
            // Today's UTC midnight plus one day minus one second, which is 23:59:59 of the current
            // UTC day.
            return dateTime.AddSeconds(-1);
        }

        protected DateTime GetUtcToday()
        {
            return DateTime.UtcNow.Date;
        }
    }
}

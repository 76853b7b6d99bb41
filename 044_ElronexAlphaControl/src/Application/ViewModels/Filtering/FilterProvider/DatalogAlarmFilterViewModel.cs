using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    /// <summary>
    /// Keeps the data logs that hold one of the chosen alarms (a record's AlarmState carries the
    /// DatalogAlarms bits).
    /// </summary>
    public class DatalogAlarmFilterViewModel : PropertyChangedBase, IDatalogAlarmFilterProvider
    {
        public IList<DatalogAlarms> Alarms { get; } = new List<DatalogAlarms>();

        /// <summary>
        /// Whether the alarm is chosen: the view's check boxes bind one alarm each.
        /// </summary>
        public bool this[DatalogAlarms alarm]
        {
            get => Alarms.Contains(alarm);
            set
            {
                Alarms.Remove(alarm);
                if (value) Alarms.Add(alarm);
            }
        }

        public bool CanBeApplied => Alarms.Any();

        public ExpressionTarget Target => ExpressionTarget.Database;

        public Expression<Func<DatalogRecord, bool>> GetPredicate()
        {
            long mask = Alarms.Aggregate(0L, (bits, alarm) => bits | (long)alarm);
            return record => (record.AlarmState & mask) != 0;
        }

        public DatalogAlarmSettings ToProtoBuf()
        {
            var settings = new DatalogAlarmSettings();
            settings.alarms.AddRange(Alarms);
            return settings;
        }

        public void FromProtoBuf(DatalogAlarmSettings settings)
        {
            Alarms.Clear();
            settings.alarms.ForEach(Alarms.Add);
            NotifyOfPropertyChange(string.Empty);
        }
    }
}

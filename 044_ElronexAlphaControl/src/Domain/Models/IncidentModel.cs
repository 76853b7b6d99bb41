/*
 * Holds one incident's location, start and end times and alarm keywords for binding and
 * validation. Setting either time recomputes Duration. Duration then announces both itself and its
 * formatted DisplayDuration, so views bound to the text update even though the time setters never
 * name it.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.A2.IncidentReport.ViewModels;
namespace Elronex.AlphaControl.Domain.Models
{
    public class IncidentModel : ValidationModelBase, IModelView
    {
        private DateTime? _endedAt;
        private DateTime _startedAt;
        private TimeSpan _duration;
        private string _location;
        private BindableCollection<string> _alarmKeywords = new BindableCollection<string>();

        public Guid ID { get; set; }

        public string Location
        {
            get => _location;
            set
            {
                _location = value;
                NotifyOfPropertyChange(() => Location);
            }
        }

        public DateTime StartedAt
        {
            get => _startedAt;
            set
            {
                _startedAt = value;
                Duration = CalculateDuration();
                NotifyOfPropertyChange(() => StartedAt);
            }
        }

        public DateTime? EndedAt
        {
            get => _endedAt;
            set
            {
                _endedAt = value;
                Duration = CalculateDuration();
                NotifyOfPropertyChange(() => EndedAt);
            }
        }

        /// <summary>
        /// The collection instance is fixed, so callers change its contents rather than replace it.
        /// </summary>
        public BindableCollection<string> AlarmKeywords => _alarmKeywords;

        public string DisplayDuration => GetDisplayDuration();


        public TimeSpan Duration
        {
            get => _duration;
            set
            {
                _duration = value;
                NotifyOfPropertyChange(() => Duration);
                NotifyOfPropertyChange(() => DisplayDuration);
            }
        }

        /// <summary>
        /// Stays zero while EndedAt is null or when the end is not after the start; for example,
        /// 10:00 to 12:30 gives 2:30.
        /// </summary>
        private TimeSpan CalculateDuration()
        {
            var result = new TimeSpan(0);

            var startedAt = StartedAt;
            if (EndedAt.HasValue)
            {
                var endedAt = EndedAt.Value;
                if (endedAt > startedAt)
                    result = endedAt - startedAt;
            }

            return result;
        }

        /// <summary>
        /// Hours come from TotalHours, so spans longer than a day do not wrap: 26 h 5 min becomes
        /// "26:05", and 2 h 30 min becomes "02:30".
        /// </summary>
        private string GetDisplayDuration()
        {
            var duration = Duration;
            return $"{(int)duration.TotalHours:D2}:{duration.Minutes:D2}";
        }
    }
}

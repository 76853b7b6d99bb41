/*
 * Collects incidents for a statistics report and prepares two charts. Add stores each item and
 * tallies its semicolon-separated alarm keywords, counting missing or empty ones under a localized
 * Other label. GetKeywordPieChartSeries folds that tally down to at most five slices and stores
 * the result back, so later Add calls and reads use the reduced counts.
 */
using DevExpress.XtraCharts;
using Elronex.AlphaControl.Reports.Models.Common;
using Elronex.AlphaControl.Reports.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Elronex.AlphaControl.Reports.Models
{
    public class IncidentStatisticReportModel
    {
        private List<IncidentStatisticItem> _incidents;
        private Dictionary<string, int> _incidentKeywords;
        /// <summary>
        /// Looked up once per instance and then used as the dictionary key for Other.
        /// </summary>
        private readonly string keywordOther = Resources.IncidentStatistic_OtherKeywords;

        public IEnumerable<IncidentStatisticItem> Incidents
        {
            get
            {
                return this._incidents;
            }
        }

        /// <summary>
        /// Enumerable.Max throws InvalidOperationException when no incident has been added.
        /// </summary>
        public Double MaximumTotalMinutes => Incidents.Max(incident => incident.DurationTotalMinutes);

        public Dictionary<string, int> IncidentKeywords
        {
            get { return _incidentKeywords; }
        }

        public IncidentStatisticReportModel()
        {
            this._incidents = new List<IncidentStatisticItem>();
            this._incidentKeywords = new Dictionary<string, int>();
        }

        public void Add(IncidentStatisticItem item)
        {
            this._incidents.Add(item);

            var keywordList = new List<string>();

            if (item.AlarmKeywords != null)
            {
                // Each keyword must end with ';': "Fire;Smoke;" splits into Fire, Smoke and an
                // empty tail, and the tail is removed. Without the trailing ';' the last keyword
                // is lost, and "" counts nothing.
                var keywords = item.AlarmKeywords.Split(new[] { ';' });
                keywordList.AddRange(keywords);
                keywordList.RemoveAt(keywordList.Count - 1);
            }
            else
            {
                // A null keyword string counts once under Other.
                keywordList.Add(keywordOther);
            }

            foreach (var keyword in keywordList)
            {
                // Empty segments inside the list, as in "Fire;;", are counted as Other.
                var key = string.IsNullOrEmpty(keyword) ? keywordOther : keyword;

                if (!IncidentKeywords.ContainsKey(key))
                {
                    IncidentKeywords.Add(key, 0);
                }

                IncidentKeywords[key]++;
            }
        }

        /// <summary>
        /// Builds twelve bar points named by the current UI culture's month names. Each value
        /// counts the incidents that started in that month, so the same month in different years
        /// adds together.
        /// </summary>
        public Series GetMonthlyStatisticSeries()
        {
            var historySeries = new Series("MonthlyIncidentDuration", ViewType.Bar);
            historySeries.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            historySeries.Label.PointOptions.PointView = PointView.ArgumentAndValues;

            for (var currentMonth = 1; currentMonth < 13; currentMonth++)
            {
                var monthName = Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetMonthName(currentMonth);
                var countForMonth = Incidents.Count(incident => incident.StartedAt.Month == currentMonth);
                var incidentSeriesPoint = new SeriesPoint(monthName, countForMonth);                
                historySeries.Points.Add(incidentSeriesPoint);
            }

            return historySeries;
        }

        /// <summary>
        /// The fold replaces the stored tally rather than working on a copy.
        /// </summary>
        public Series GetKeywordPieChartSeries()
        {
            var keywordsSeries = new Series("Keywords", ViewType.Pie);
            keywordsSeries.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            keywordsSeries.Label.PointOptions.PointView = PointView.ArgumentAndValues;

            // Keeps the five highest counts. If Other is not among them, the last kept entry is
            // dropped and Other is added at 0. Every keyword outside the kept set then adds its own
            // count to Other.
            if (_incidentKeywords.Count >= 5)
            {
                var top4Keywords = IncidentKeywords.OrderByDescending(kvp => kvp.Value).Take(5).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

                // Verify if keywordOther is included in top 4. Remove least popular keyword
                if (!top4Keywords.ContainsKey(keywordOther))
                {
                    top4Keywords.Remove(top4Keywords.Last().Key);
                    top4Keywords.Add(keywordOther, 0);
                }

                // Example: A 7, B 5, C 4, D 3, E 2 and F 1, with no Other, keep A to E. The last
                // kept entry, E, is swapped for Other, and then E's 2 and F's 1 give Other 3.
                foreach (var kvp in IncidentKeywords)
                {
                    string key = kvp.Key;
                    if (!top4Keywords.ContainsKey(key))
                    {
                        top4Keywords[keywordOther] += kvp.Value;
                    }
                }

                _incidentKeywords = top4Keywords;
            }

            foreach (var keyword in IncidentKeywords)
            {
                // Keys of 22 or more characters are cut to 20 characters plus "..", so a
                // 25-character keyword shows as 22 characters, while a 21-character key stays
                // whole.
                var incidentSeriesPoint = new SeriesPoint(keyword.Key.Length >= 22 ? keyword.Key.Substring(0,20) + ".." : keyword.Key, keyword.Value);
                keywordsSeries.Points.Add(incidentSeriesPoint);
            }

            return keywordsSeries;
        }
    }

    public class IncidentStatisticItem
    {
        private double? _durationTotalMinutes;

        public string Location { get; set; }

        public DateTime StartedAt { get; set; }

        public DateTime? EndedAt { get; set; }

        public string DisplayDuration => GetDisplayDuration();

        /// <summary>
        /// Computed on first read and then cached, so later changes to StartedAt or EndedAt do not
        /// reach it; DisplayDuration, by contrast, recomputes each time.
        /// </summary>
        public double DurationTotalMinutes
        {
            get
            {
                if (!_durationTotalMinutes.HasValue)
                {
                    var timeSpan = CalculateDuration().TotalMinutes;
                    _durationTotalMinutes = timeSpan;
                }

                return _durationTotalMinutes.Value;
            }
        }

        public string AlarmKeywords { get; set; }

        /// <summary>
        /// Turns each ';' into a line break, so "Fire;Smoke;" shows as two lines followed by a
        /// trailing newline.
        /// </summary>
        public string DisplayAlarmKeywords => string.IsNullOrEmpty(AlarmKeywords) ?
            string.Empty : AlarmKeywords.Replace(";", Environment.NewLine);


        /// <summary>
        /// Zero when EndedAt is missing or not later than StartedAt, so the duration is never
        /// negative.
        /// </summary>
        private TimeSpan CalculateDuration()
        {
            var timeSpan = TimeSpan.Zero;
            var startedAt = this.StartedAt;

            if (this.EndedAt.HasValue)
            {
                if (this.EndedAt.Value > startedAt)
                {
                    timeSpan = this.EndedAt.Value - startedAt;
                }
            }

            return timeSpan;
        }

        private string GetDisplayDuration()
        {
            var duration = CalculateDuration();

            // Hours are total hours cut down to a whole number, not wrapped at 24: 26 h 5 min
            // gives "26:05", and 90 minutes gives "01:30".
            return string.Format("{0:D2}:{1:D2}", (int)duration.TotalHours, duration.Minutes);
        }
    }
}

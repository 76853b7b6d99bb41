/*
 * Describes an incident for reports and keeps Duration in step with its start and end times. Each
 * StartedAt or EndedAt assignment stores the value and recomputes Duration, which DisplayDuration
 * formats as hours and minutes.
 */
using System;

namespace Elronex.AlphaControl.Reports.Models.Common
{
    public class IncidentModel
    {
        private DateTime? _endedAt;
        private DateTime _startedAt;

        public Guid ID { get; set; }

        public DateTime StartedAt
        {
            get
            {
               return this._startedAt; 
            }
            set
            {
                this._startedAt = value;
                this.Duration = this.CalculateDuration();
            }
        }
        public DateTime? EndedAt
        {
            get
            {
                return this._endedAt;
            }
            set
            {
                this._endedAt = value;
                this.Duration = this.CalculateDuration();
            }
        }

        public string DisplayDuration
        {
            get
            {
                return this.GetDisplayDuration();
            }
        }

        public string AlarmKeywords { get; set; }

        /// <summary>
        /// The public setter is not protected: a value written here is replaced by the next
        /// StartedAt or EndedAt assignment.
        /// </summary>
        public TimeSpan Duration { get; set; }

        public string Description { get; set; }

        public string IncidentMissionNumber { get; set; }

        public string DispatchCenterNumber { get; set; }

        private TimeSpan CalculateDuration()
        {
            TimeSpan result = TimeSpan.Zero;

            // With no end time, or an end at or before the start, the duration stays zero.
            if(this.EndedAt.HasValue == true)
            {
                if(this.EndedAt.Value > this.StartedAt)
                {
                    result = this.EndedAt.Value - this.StartedAt;
                }
            }

            return result;
        }

        private string GetDisplayDuration()
        {
            TimeSpan duration = this.Duration;
            // Hours come from TotalHours so spans past a day keep counting, e.g. 26 h 5 min gives
            // "26:05"; seconds are dropped.
            return string.Format("{0:D2}:{1:D2}", (int)duration.TotalHours, duration.Minutes);
        }
    }
}

/*
 * Holds one logged device event for reports: its time, raw text, pressure, event type and whether
 * it ended. EventText translates the raw text through the resource table on every read and appends
 * a terminated-or-confirmed note when Ended is set. EventOccuredTicks gives a sortable number even
 * when no time is recorded.
 */
using System;
using System.Diagnostics;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Reports.Models.Common
{
    [DebuggerDisplay("Text = {_eventText}, OccuredAt = {EventOccuredAtDateTime}, Pressure = {PressureAtEventOccurrence}, Ticks = {EventOccuredTicks}")]
    public class AlphaScoutLogModel
    {
        public DateTime? EventOccuredAtDateTime { get; set; }

        private string _eventText;
        public long EventOccuredTicks
        {
            get
            {
                // A missing time maps to DateTime.MinValue.Ticks, which is 0, so events without a
                // time sort first.
                return this.EventOccuredAtDateTime.HasValue == true 
                    ? this.EventOccuredAtDateTime.Value.Ticks
                    : DateTime.MinValue.Ticks;
            }
        }
        
        public string EventText
        {
            get
            {
                // Looks up "Event_" plus the raw text; with no entry (null or empty) the raw text
                // is shown, e.g. raw "Foo" without "Event_Foo" stays "Foo".
                string eventText = Properties.Resources.ResourceManager.GetString("Event_" + this._eventText);
                if(string.IsNullOrEmpty(eventText) == true)
                {
                    eventText = this._eventText;
                }

                if (this.Ended == true)
                {
                    string ended = Properties.Resources.ResourceManager.GetString("Altair5History_AlarmTerminatedOrConfirmed");
                    eventText = string.Format("{0} ({1})", eventText, ended);
                }

                return eventText;
            }
            set
            {
                // The setter stores the raw key while the getter returns translated text, so
                // copying one model's EventText into another stores the translation.
                this._eventText = value;
            }
        }

        
        public decimal PressureAtEventOccurrence { get; set; }

        public EventTypes EventType { get; set; }

        public bool Ended { get; set; }
    }
}

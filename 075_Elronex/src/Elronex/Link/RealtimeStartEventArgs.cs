/*
 * Event data that carries a list of realtime chart items, for raising realtime_start events; the
 * list is supplied once at construction and exposed read-only afterwards.
 */
using Elronex.Link.Charting;
using System;
using System.Collections.Generic;

namespace Elronex.Link
{
    // For giving classes the ability to raise realtime_start events.
    internal sealed class RealtimeStartEventArgs : EventArgs
    {
        public RealtimeStartEventArgs(List<RealtimeChartItem> desiredChannels)
        {
            // The caller's list object itself is stored, so later changes to that list show
            // through DesiredChannels.
            this.DesiredChannels = desiredChannels;
        }

        private List<RealtimeChartItem> channels;

        public List<RealtimeChartItem> DesiredChannels
        {
            get { return channels; }
            private set { channels = value; }
        }
    }
}

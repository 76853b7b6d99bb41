/*
 * Holds one monitored item's Guid and raises a change notification through the base setter when a
 * different id is assigned.
 */
using System;
using Elronex.Library;

namespace Elronex.AlphaService.Telemetry
{
    public class MonitoredItem : NotifyPropertyChangedBase, IMonitoredItem
    {
        private Guid _id;

        public MonitoredItem(Guid guid)
        {
            Id = guid;
        }

        public Guid Id
        {
            get { return _id; }
            set { SetPropertyIfChanged(() => Id, ref _id, value); }
        }
    }
}

/*
 * An item identified by id and watched for changes; view states keep lists of these.
 */
using System;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry
{
    public interface IMonitoredItem : INotifyPropertyChanged
    {
        Guid Id { get; set; }
    }
}

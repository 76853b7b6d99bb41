/*
 * Timestamps of the stages of one evacuation, each nullable so a stage can be unset.
 */
using System;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry
{
    public interface IEvacuationHistory : INotifyPropertyChanged, INotifyPropertyChanging
    {
        DateTime? RequestedAt { get; set; }
        DateTime? ReceivedAt { get; set; }
        DateTime? ConfirmedAt { get; set; }
        DateTime? ResetAt { get; set; }
    }
}

/*
 * Timestamps of the stages of one PAR check, each nullable so a stage can be unset.
 */
using System;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry
{
    public interface IParCheckHistory : INotifyPropertyChanged, INotifyPropertyChanging
    {
        DateTime? RequestedAt { get; set; }
        DateTime? ReceivedAt { get; set; }
        DateTime? ConfirmedAt { get; set; }
        DateTime? ClearedAt { get; set; }
        DateTime? NoResponseAt { get; set; }
    }
}

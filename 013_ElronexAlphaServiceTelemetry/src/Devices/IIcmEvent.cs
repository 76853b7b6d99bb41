using System;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry.Devices
{
    /// <summary>
    /// Describes pass events (for now).
    /// </summary>
    public interface IIcmEvent : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Type and time of one ICM event.
        /// </summary>
        IcmEventType EventType { get; set; }
        DateTime EventTime { get; set; }
    }
}

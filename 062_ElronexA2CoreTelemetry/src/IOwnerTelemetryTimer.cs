/*
 * Extends the timer contract with an owner object that can be read and replaced.
 */
namespace Elronex.A2.Core.Telemetry
{
    using System;

    public interface IOwnerTelemetryTimer : ITelemetryTimer
    {
        Object Owner { get; set; }
    }
}

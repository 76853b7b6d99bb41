/*
 * Adds to the telemetry service a setter for the current time.
 */
namespace Elronex.A2.Core.Telemetry
{
    using System;

    public interface ITelemetryReplay : ITelemetryService
    {
        void SetNow(DateTime now);
    }
}

/*
 * A TelemetryTimer tagged with an owner, which TelemetryTimerHandler.ByOwner matches with object
 * ==, so by reference.
 */
namespace Elronex.A2.Core.Telemetry
{
    using System;

    public class OwnedTelemetryTimer : TelemetryTimer, IOwnerTelemetryTimer
    {      
        public OwnedTelemetryTimer(TimeSpan duration, Object owner)
            : base(duration)
        {
            Owner = owner;
        }

        public Object Owner { get; set; }
    }
}

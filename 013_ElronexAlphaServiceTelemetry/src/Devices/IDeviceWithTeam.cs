/*
 * Contract for a device assigned to a team, set either directly or together with the data source
 * the change came from.
 */
using Elronex.AlphaService.Telemetry.Helper;
using System;

namespace Elronex.AlphaService.Telemetry.Devices
{
    public interface IDeviceWithTeam
    {
        Guid? TeamId { get; set; }
        void SetTeamId(Guid? newTeamId, TelemetryDataSource dataSource);
    }
}

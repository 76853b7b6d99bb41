/*
 * Supplies the ICMs of a single team to the inherited ICM monitoring provider, asking the
 * telemetry service for that team's ICMs each time the items are requested.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public class TelemetryMonitoringTeamDataProvider : TelemetryMonitoringIcmDataProvider, ITelemetryMonitoringTeamDataProvider
    {
        public TelemetryMonitoringTeamDataProvider(
            ITelemetryService telemetryService,
            ITeam team)
            : base(telemetryService)
        {
            Team = team;
        }

        public ITeam Team { get; private set; }

        public override void Dispose()
        {
            base.Dispose();

            Team = null;
        }

        protected override IEnumerable<IIcm> GetItems()
        {
            // Once Dispose has cleared Team, item requests yield an empty sequence instead of
            // querying the service.
            return Team == null ? Enumerable.Empty<IIcm>() : TelemetryService.GetIcmsOfTeam(Team);
        }
    }
}

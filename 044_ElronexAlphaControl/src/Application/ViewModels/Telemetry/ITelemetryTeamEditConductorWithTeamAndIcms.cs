/*
 * Team edit conductor that also holds a list of new ICMs and can edit one ICM.
 */
using System.Collections.Generic;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryTeamEditConductorWithTeamAndIcms : ITelemetryTeamEditBaseConductorWithTeam
    {
        IList<IIcm> NewIcms { get; }
        void EditIcm(IIcm icm);
    }
}

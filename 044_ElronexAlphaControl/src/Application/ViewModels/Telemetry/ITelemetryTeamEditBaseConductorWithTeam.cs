/*
 * Team edit conductor that is also a team editor, exposing CurrentTeam.
 */
using Elronex.AlphaService.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryTeamEditBaseConductorWithTeam : ITelemetryTeamEditBaseConductor, ITeamEditViewModel
    {
        ITeam CurrentTeam { get; }
    }
}

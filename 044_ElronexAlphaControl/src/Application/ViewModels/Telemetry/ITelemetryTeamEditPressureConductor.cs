/*
 * Disposable navigation child for editing a team's pressure. It is given the team by SetData and
 * exposes it as CurrentTeam.
 */
using System;
using Elronex.AlphaService.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryTeamEditPressureConductor : INavigationChild, IViewModelBase, IDisposable
    {
        ITeam CurrentTeam { get; }
        void SetData(ITeam team);
    }
}

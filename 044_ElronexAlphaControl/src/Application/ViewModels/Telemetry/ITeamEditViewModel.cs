/*
 * Disposable navigation child that edits a team. SetData loads it, and two GetData overloads read
 * it back.
 */
using System;
using Elronex.AlphaService.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITeamEditViewModel : INavigationChild, IViewModelBase, IDisposable
    {
        /// <summary>
        /// Tells the editor whether the data is existing data rather than new.
        /// </summary>
        bool IsEditingExistingData { get; }

        void SetData(ITeam team);

        ITeam GetData();
        ITeam GetData(ITeam team);
    }
}

/*
 * Team edit step that binds the team name, mission, order, sector, location and description.
 * List-backed fields are paired with an observable collection of choices.
 */
using Elronex.AlphaService.Telemetry;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryTeamEditViewModel : ITelemetryTeamEditBaseViewModel
    {
        bool CanNavigateAccept { get; }
        
        /// <summary>
        /// Takes a team, like the person editor's ApplySector takes an ICM.
        /// </summary>
        void ApplySector(ITeam team);
        /// <summary>
        /// Sits beside the inherited NavigateNext and CanNavigateNext.
        /// </summary>
        void NavigateKeyNext();
        /// <summary>
        /// Guarded by CanNavigateAccept under Caliburn.Micro's Can-prefix convention.
        /// </summary>
        void NavigateAccept();

        #region Binding

        string TeamName { get; set; }
        IObservableCollection<string> TeamNames { get; set; }
        string Mission { get; set; }
        /// <summary>
        /// Four mission flags sit beside the free-text Mission string.
        /// </summary>
        bool IsMissionSearchAndRescue { get; set; }
        bool IsMissionFireFighting { get; set; }
        bool IsMissionSafetyTeam { get; set; }
        bool IsMissionChemicalProtectionSuit { get; set; }
        string Order { get; set; }
        IObservableCollection<string> Orders { get; set; }
        string SectorName { get; set; }
        IObservableCollection<string> SectorNames { get; set; }
        string Location { get; set; }
        IObservableCollection<string> Locations { get; set; }
        string Description { get; set; }

        #endregion
    }
}

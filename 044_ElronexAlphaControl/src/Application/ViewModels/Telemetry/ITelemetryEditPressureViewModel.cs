/*
 * Pressure edit screen contract. SetData loads current and maximum pressure, a pressure scale and
 * a team name. GetData returns the current pressure through an out parameter.
 */
using System;
using Elronex.Library.Measures;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryEditPressureViewModel : INavigationChild, IViewModelBase, IDisposable
    {
        PressureScale PressureUnits { get; }

        /// <summary>
        /// Nullable, so an empty entry has no value instead of zero.
        /// </summary>
        int? CurrentPressure { get; set; }
        /// <summary>
        /// Read-only, while CurrentPressure can be set.
        /// </summary>
        int? MaxPressure { get; }
        string TeamName { get; }
       
        bool CanNavigateAccept { get; }
        
        void SetData(int currentPressure, int maxPressure, PressureScale pressureScale, string teamName);        
        /// <summary>
        /// Takes its own PressureScale, separate from the one passed to SetData.
        /// </summary>
        void GetData(out int? currentPressure, PressureScale pressureScale);
        
        void NavigateBack();
        void NavigateAccept();

        /// <summary>
        /// Takes the nullable pressure and returns a string.
        /// </summary>
        string ValidateCurrentPressure(int? currentPressure);
    }
}

/*
 * Person edit screen for telemetry. It binds a firefighter name, team, cylinder type, current
 * pressure, sector and four checkbox flags, and list-backed fields have collections of choices. It
 * extends IPersonEditViewModel with a SetData that also takes team and sector names, a sector
 * apply step, and accept, key-accept and back navigation.
 */
using System;
using System.Collections.Generic;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.Library.Measures;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryPersonEditViewModel : IPersonEditViewModel, INavigationChild, IViewModelBase, IDisposable
    {
        bool IsEditingExistingData { get; }

        string FirefighterName { get; set; }
        IObservableCollection<string> FirefighterNames { get; set; }
        
        string TeamName { get; set; }
        /// <summary>
        /// A plain ICollection, while the firefighter, cylinder and sector choices are observable
        /// collections.
        /// </summary>
        ICollection<string> TeamNames { get; set; }
        PressureScale PressureUnits { get; }
        
        CylinderModel SelectedCylinderType { get; set; }
        IObservableCollection<CylinderModel> CylinderTypes { get; set; }
        
        int? CurrentPressure { get; set; }
        
        string SectorName { get; set; }
        IObservableCollection<string> SectorNames { get; set; }
        
        /// <summary>
        /// Settable callback that returns further ICMs each time it is invoked.
        /// </summary>
        Func<IEnumerable<IIcm>> GetAdditionalIcms { get; set; }
        
        bool IsTeamNameEnabled { get; set; }
        /// <summary>
        /// Cylinder type and pressure enablement are read-only, while team and sector enablement
        /// can be set.
        /// </summary>
        bool IsCylinderTypeEnabled { get; }
        bool IsCurrentPressureEnabled { get; }
        bool IsSectorEnabled { get; set; }

        bool EscapeIsChecked { get; set; }
        bool TicIsChecked { get; set; }
        bool PortableIsChecked { get; set; }
        bool SecondManIsChecked { get; set; }
        
        bool CanNavigateAccept { get; }
        
        /// <summary>
        /// Adds team and sector names to the single-ICM SetData inherited from
        /// IPersonEditViewModel.
        /// </summary>
        void SetData(IIcm icm, string teamName, string sectorName);

        void ApplySector(IIcm icm);

        void NavigateKeyAccept();
        /// <summary>
        /// Takes a nullable pressure and returns a string, like its counterpart on
        /// ITelemetryEditPressureViewModel.
        /// </summary>
        string ValidateCurrentPressure(int? value);

        void NavigateBack();
        /// <summary>
        /// Guarded by CanNavigateAccept under Caliburn.Micro's Can-prefix convention.
        /// </summary>
        void NavigateAccept();
    }
}

/*
 * Team member selection step. It offers a filterable ICollectionView of persons, a selected item
 * of the nested SelectableIcm type, and queries that split ICMs into selected and unselected.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryTeamEditMembersViewModel : ITelemetryTeamEditBaseViewModel
    {
        ICollectionView Persons { get; }
        TelemetryTeamEditMembersViewModel.SelectableIcm FakeSelectedItem { get; set; }
        /// <summary>
        /// Paired with Persons, which can be empty.
        /// </summary>
        bool HasItems { get; }
        string FilterText { get; set; }
        string TeamName { get; set; }

        IEnumerable<IIcm> GetSelectedIcms();
        IEnumerable<IIcm> GetUnselectedIcms();

        void InvalidateIcm(IIcm newIcm);
        /// <summary>
        /// Takes a team name along with the ICM, unlike InvalidateIcm.
        /// </summary>
        void AddAdditionalIcm(IIcm newIcm, string teamName);
        void NavigateNewPerson();
    }
}

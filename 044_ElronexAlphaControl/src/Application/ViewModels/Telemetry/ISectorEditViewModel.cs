/*
 * Navigation child that edits a sector. It is loaded by SetData and read by either GetData
 * overload.
 */
using Elronex.AlphaService.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ISectorEditViewModel : INavigationChild
    {
        /// <summary>
        /// Shared with ITeamEditViewModel, which also has a parameterless GetData and a GetData
        /// that takes the item.
        /// </summary>
        bool IsEditingExistingData { get; }

        void SetData(ISector sector);

        ISector GetData();
        ISector GetData(ISector sector);
    }
}

/*
 * Host contract for personnel tag screens. It switches the shown view model, goes back and reports
 * whether team names are supported.
 */
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.PersonnelTags;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IPersonnelTagParentViewModel
    {
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        void PersonnelTag();
        void SwitchTo(IM1PersonnelTagViewModel viewModel);
        bool Back();
        bool IsTeamNameSupported { get; }
    }
}

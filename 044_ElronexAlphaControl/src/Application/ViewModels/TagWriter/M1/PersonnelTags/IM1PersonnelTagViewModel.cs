/*
 * Personnel tag screen contract built on tag details. Reset to defaults, create new and save each
 * have a matching Can guard.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.PersonnelTags
{
    public interface IM1PersonnelTagViewModel : IM1TagDetailsViewModel
    {
        /// <summary>
        /// The parent host, which also exposes IsTeamNameSupported.
        /// </summary>
        IPersonnelTagParentViewModel PersonnelMainViewModel { get; }
        
        bool CanResetToDefaults { get; }
        bool CanCreateNew { get; }
        bool CanSave { get; }
        bool IsTeamNameSupported { get; }

        void ResetToDefaults();
        void CreateNew();
        void Save();
    }
}

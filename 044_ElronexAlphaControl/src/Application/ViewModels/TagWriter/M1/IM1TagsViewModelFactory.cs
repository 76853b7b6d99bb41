/*
 * Creates each M1 tag view model used by the tag writer screens, and gives every one the parent
 * interface it reports to. Personnel tags get a home screen and an edit screen. The edit screen is
 * built from an M1PersonnelTagModel.
 */
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.PersonnelTags;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ResetTeamTag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IM1TagsViewModelFactory
    {
        IM1PersonnelTagViewModel CreatePersonnelTagHome(IPersonnelTagParentViewModel parent);
        /// <summary>
        /// isNew is the only flag here; the other personnel factory method takes just the parent.
        /// </summary>
        IM1PersonnelTagViewModel CreateEditPersonnel(M1PersonnelTagModel fromDb, bool isNew, IPersonnelTagParentViewModel parent);

        IPreferredBaseStationTagViewModel CreatePreferredBaseStationTagHome(IPreferredBaseStationTagParentViewModel parent);
        
        IEraseTagViewModel CreateEraseTagViewModel(IEraseTagParentViewModel parent);
        
        /// <summary>
        /// Three copy-tag factory methods return the same ICopyTagViewModel type and take the same
        /// parent. They differ only by the step named in the method.
        /// </summary>
        ICopyTagViewModel CreateCopyTagViewModel(ICopyTagParentViewModel parent);
        ICopyTagViewModel CreateCopyTagWriteViewModel(ICopyTagParentViewModel parent);
        ICopyTagViewModel CreateCopyTagFinishedViewModel(ICopyTagParentViewModel parent);
        
        /// <summary>
        /// Reset-team, tally and CPS tags each get a single view model from one parent.
        /// </summary>
        IResetTeamTagViewModel CreateResetTeamTagViewModel(IResetTeamTagParentViewModel parent);

        ITallyTagViewModel CreateTallyTagViewModel(ITallyTagParentViewModel parent);
        ICpsTagViewModel CreateCpsTagViewModel(ICpsTagParentViewModel parent);
    }
}

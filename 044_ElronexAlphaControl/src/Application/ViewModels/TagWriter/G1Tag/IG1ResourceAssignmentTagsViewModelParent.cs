using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ResourceAssignmentTags;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    public interface IG1ResourceAssignmentTagsViewModelParent
    {
        /// <summary>
        /// Replaces the visible page with the given view model.
        /// </summary>
        void SwitchTo(IG1ResourceAssignmentTagViewModel viewModel);

        /// <summary>
        /// Returns a bool hopefully telling the caller that we did actually go back to the first page
        /// (and did not need a scene change to do so).
        /// </summary>
        bool Back();
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ResourceAssignmentTags
{
    /// <summary>
    /// The view model representing one of the resource assignment tags.
    /// </summary>
    public interface IG1ResourceAssignmentTagViewModel : IG1TagDetailsViewModel
    {
        /// <summary>
        /// Parent used to switch pages and go back.
        /// </summary>
        IG1ResourceAssignmentTagsViewModelParent ResourceAssignmentMainViewModel { get; }
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags
{
    /// <summary>
    /// The view model representing one of the personnel tags.
    /// </summary>
    public interface IG1PersonnelTagViewModel : IG1TagDetailsViewModel
    {
        /// <summary>
        /// Parent used to switch pages and go back.
        /// </summary>
        IG1PersonnelTagsViewModelParent PersonnelMainViewModel { get; }
    }
}

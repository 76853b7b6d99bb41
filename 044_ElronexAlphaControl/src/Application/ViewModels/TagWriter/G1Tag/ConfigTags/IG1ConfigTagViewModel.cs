namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags
{
    /// <summary>
    /// The view model representing one of the config tags.
    /// </summary>
    public interface IG1ConfigTagViewModel : IG1TagDetailsViewModel
    {
        /// <summary>
        /// Parent used to switch pages and go back.
        /// </summary>
        IG1ConfigTagsViewModelParent ConfigParentViewModel { get; }
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    /// <summary>
    /// Implemented by the viewmodel representing the erase tag as a whole.
    /// </summary>
    public interface IEraseTagParentViewModel
    {
        /// <summary>
        /// Called by the erase view model to erase the tag.
        /// </summary>
        void EraseTag();
    }
}

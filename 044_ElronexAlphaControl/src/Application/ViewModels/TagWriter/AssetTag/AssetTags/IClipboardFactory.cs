namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag.AssetTags
{
    /// <summary>
    /// Supplies instances of IClipboard to make our code testable.
    /// </summary>
    public interface IClipboardFactory
    {
        /// <summary>
        /// Supplies a clipboard each time one is needed.
        /// </summary>
        IClipboard Get();
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    /// <summary>
    /// The view model of one G1 asset tag.
    /// </summary>
    public interface IAssetTagViewModel : IG1TagDetailsViewModel
    {
    }
}

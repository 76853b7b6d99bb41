using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag
{
    public interface IAssetTagsViewModelFactory
    {
        /// <summary>
        /// Creates one of the possibly available view models, 
        /// </summary>
        /// <param name="fromTag">The tag element returned from the database.</param>
        /// <returns>The content view model displaying the db tag.</returns>
        IAssetTagContentViewModel CreateAssetViewModel(AssetTagModel fromTag);
    }
}

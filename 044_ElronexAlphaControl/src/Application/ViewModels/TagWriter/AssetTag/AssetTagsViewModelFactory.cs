/*
 * Shared factory that wraps each mapped asset tag in a new AssetTagContentViewModel, which copies
 * through the default clipboard wrapper.
 */
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag.AssetTags;
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IAssetTagsViewModelFactory))]
    public class AssetTagsViewModelFactory : IAssetTagsViewModelFactory
    {
        public IAssetTagContentViewModel CreateAssetViewModel(AssetTagModel fromTag)
        {
            return new AssetTagContentViewModel(fromTag);
        }
    }
}

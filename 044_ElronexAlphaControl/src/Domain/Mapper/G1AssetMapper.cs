/*
 * Converts G1 tag contents into an AssetTagModel through the protocol transform, and yields null
 * when no asset tag results.
 */
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaControl.Domain.Mapper {
    public static class G1AssetMapper {
        public static AssetTagModel ToConfigModel(this G1TagContents contents) {
            var val = G1ProtosTransforms.TagContentsToAssetTag(contents);
            // Callers must null-check the result before reading it.
            return (val != null) ? new AssetTagModel(val) : null;
        }
    }
}

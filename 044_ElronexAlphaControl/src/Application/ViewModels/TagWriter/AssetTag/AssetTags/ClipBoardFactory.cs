/*
 * Returns a new ClipboardWrapper as IClipboard on each Get call.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag.AssetTags
{
    public class ClipBoardFactory : IClipboardFactory
    {
        public IClipboard Get()
        {
            return new ClipboardWrapper();
        }
    }
}

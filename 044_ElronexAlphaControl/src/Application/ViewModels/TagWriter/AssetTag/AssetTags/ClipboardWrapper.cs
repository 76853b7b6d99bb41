/*
 * Forwards text to the WPF clipboard, so that AssetTagContentViewModel can take another IClipboard
 * instead.
 */
using System.Windows;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag.AssetTags
{
    public class ClipboardWrapper: IClipboard
    {
        public void SetText(string text, TextDataFormat format)
        {
            Clipboard.SetText(text, format);
        }
    }
}

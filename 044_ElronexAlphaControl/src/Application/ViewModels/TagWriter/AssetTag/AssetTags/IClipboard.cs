/*
 * Mirrors the WPF Clipboard.SetText signature, taking the text and a TextDataFormat.
 */
using System.Windows;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag.AssetTags
{
    /// <summary>
    /// For injectability.
    /// </summary>
    public interface IClipboard
    {
        void SetText(string text, TextDataFormat format);
    }
}

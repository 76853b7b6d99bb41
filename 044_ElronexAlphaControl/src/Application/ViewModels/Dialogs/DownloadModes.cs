/*
 * Download modes for dialogs; LoadAndHandle is the sole member and the default.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    public enum DownloadModes
    {
        LoadAndHandle
    }
}

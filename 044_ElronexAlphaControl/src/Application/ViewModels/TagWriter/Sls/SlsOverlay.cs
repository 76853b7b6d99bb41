/*
 * Overlay an SLS screen shows: Default, or one of three progress overlays.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    public enum SlsOverlay
    {
        Default,
        DataLogDownloadProgress,
        SettingsGetProgress,
        SettingsSetProgress
    }
}

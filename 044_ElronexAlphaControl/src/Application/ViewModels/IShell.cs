/*
 * Exposes whether the shell currently shows an overlay.
 */
namespace Elronex.AlphaControl.Application.ViewModels
{
    public interface IShell
    {
        bool HasOverlay { get; }
    }
}

using Elronex.Library.Application;

namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    /// <summary>
    /// How a caught exception is handled by the exception dialog.
    /// </summary>
    public enum ExceptionHandling
    {
        Default,
        Ignore,
        Swallow,
    }
}

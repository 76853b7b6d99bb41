using System.Windows.Controls;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    /// <summary>
    /// Additional options that can be chosen by the user when using an alternate message box.
    /// </summary>
    public enum AlternateMessageBoxResult
    {
        /// <summary>
        /// Yes and No are the standard answers; the two alternations are extra buttons.
        /// </summary>
        Yes,
        No,
        
        /// <summary>
        /// The primary alternative option chosen.
        /// </summary>
        Alternation,

        /// <summary>
        /// The secondary alternative option chosen.
        /// </summary>
        SecondAlternation
    }
}

using System.Windows.Controls;

namespace Elronex.Theme.Controls.Transitions
{
    /// <summary>
    /// Presents its content; a new content replaces the old one.
    /// </summary>
    public class TransitionPresenter : ContentControl
    {
    }
}

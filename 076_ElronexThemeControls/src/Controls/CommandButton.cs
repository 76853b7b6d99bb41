using System.Windows.Controls;

namespace Elronex.Theme.Controls
{
    /// <summary>
    /// A button of the <see cref="ApplicationBar"/>.
    /// </summary>
    public class CommandButton : Button
    {
    }
}

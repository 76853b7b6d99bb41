/*
 * Defines an ItemsControl subclass that adds only an empty constructor and otherwise behaves like
 * its base.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.Theme.Controls
{
    public class TitleBarCommands : ItemsControl
    {
        #region Constructors and Destructors

        public TitleBarCommands()
        {
        }

        #endregion
    }
}

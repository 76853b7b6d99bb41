using System.Windows;

namespace Elronex.Theme.Controls.TaskDialog
{
    /// <summary>
    /// Buttons a task dialog offers.
    /// </summary>
    public enum TaskDialogCommonButtons
    {
        Ok
    }

    /// <summary>
    /// Main icon of a task dialog.
    /// </summary>
    public enum VistaTaskDialogIcon
    {
        Information,
        Error
    }

    /// <summary>
    /// Modal message dialog of the theme, owned by the given window.
    /// </summary>
    public static class TaskDialog
    {
        /// <summary>
        /// Shows a message with a title, buttons and icon. May be called from any thread: the dialog is shown on the
        /// owner's (or the application's) UI thread.
        /// </summary>
        public static void ShowMessage(Window owner, string text, string title, TaskDialogCommonButtons buttons, VistaTaskDialogIcon icon)
        {
            var dispatcher = owner != null ? owner.Dispatcher : Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.Invoke(() => ShowMessage(owner, text, title, buttons, icon));
                return;
            }

            var image = icon == VistaTaskDialogIcon.Error ? MessageBoxImage.Error : MessageBoxImage.Information;
            if (owner != null)
            {
                MessageBox.Show(owner, text, title, MessageBoxButton.OK, image);
            }
            else
            {
                MessageBox.Show(text, title, MessageBoxButton.OK, image);
            }
        }
    }
}

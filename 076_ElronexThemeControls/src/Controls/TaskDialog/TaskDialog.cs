using System;
using System.Windows;
using Elronex.Theme.Controls.Dialogs;
using Elronex.Theme.Properties;

namespace Elronex.Theme.Controls.TaskDialog
{
    /// <summary>
    /// Button sets a task dialog offers.
    /// </summary>
    public enum TaskDialogCommonButtons
    {
        Ok,
        OkCancel
    }

    /// <summary>
    /// Single buttons of a task dialog; the result of <see cref="TaskDialog.Show"/> is the one pressed.
    /// </summary>
    [Flags]
    public enum VistaTaskDialogCommonButtons
    {
        None = 0,
        Ok = 1,
        Cancel = 8
    }

    /// <summary>
    /// Main icon of a task dialog.
    /// </summary>
    public enum VistaTaskDialogIcon
    {
        None,
        Information,
        Error
    }

    /// <summary>
    /// Texts of a task dialog that the application may localize (see <see cref="TaskDialog.GetLocalizedTextFor"/>).
    /// </summary>
    public enum TaskDialogLocalizableText
    {
        ExpandControlOpenText,
        ExpandControlCloseText
    }

    /// <summary>
    /// What a task dialog shows. Start from <see cref="Default"/>.
    /// </summary>
    public struct TaskDialogOptions
    {
        public System.Windows.Window Owner;
        public string Title;
        public string MainInstruction;
        public string Content;
        public string ExpandedInfo;
        public TaskDialogCommonButtons CommonButtons;
        public VistaTaskDialogIcon MainIcon;
        public VistaTaskDialogIcon FooterIcon;
        public bool ShowInTaskbar;

        public static TaskDialogOptions Default
        {
            get { return new TaskDialogOptions { CommonButtons = TaskDialogCommonButtons.Ok }; }
        }
    }

    /// <summary>
    /// Modal message dialog of the theme, owned by the given window.
    /// </summary>
    public static class TaskDialog
    {
        /// <summary>
        /// Gives the application's text for the expander; null keeps the theme's own text.
        /// </summary>
        public static Func<TaskDialogLocalizableText, string> GetLocalizedTextFor { get; set; }

        /// <summary>
        /// Gives the application's text for a button; null keeps the theme's own text.
        /// </summary>
        public static Func<VistaTaskDialogCommonButtons, string> GetLocalizedButtonText { get; set; }

        /// <summary>
        /// Shows the dialog modally and returns the button pressed (Cancel when it was closed otherwise). May be
        /// called from any thread: the dialog is shown on the owner's (or the application's) UI thread.
        /// </summary>
        public static VistaTaskDialogCommonButtons Show(TaskDialogOptions options)
        {
            var dispatcher = options.Owner != null ? options.Owner.Dispatcher : Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                return dispatcher.Invoke(() => Show(options));
            }

            var buttons = options.CommonButtons == TaskDialogCommonButtons.OkCancel
                ? VistaTaskDialogCommonButtons.Ok | VistaTaskDialogCommonButtons.Cancel
                : VistaTaskDialogCommonButtons.Ok;
            var window = new TaskDialogWindow(options.Title, options.MainInstruction, options.Content, options.ExpandedInfo,
                buttons, ButtonText, Text(TaskDialogLocalizableText.ExpandControlOpenText), Text(TaskDialogLocalizableText.ExpandControlCloseText),
                options.MainIcon == VistaTaskDialogIcon.Error ? System.Drawing.SystemIcons.Error
                    : options.MainIcon == VistaTaskDialogIcon.Information ? System.Drawing.SystemIcons.Information : null);
            window.ShowInTaskbar = options.ShowInTaskbar;
            if (options.Owner != null)
            {
                window.Owner = options.Owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            window.ShowDialog();
            return window.Result;
        }

        /// <summary>
        /// Shows a message with a title, buttons and icon.
        /// </summary>
        public static void ShowMessage(System.Windows.Window owner, string text, string title, TaskDialogCommonButtons buttons, VistaTaskDialogIcon icon)
        {
            var options = TaskDialogOptions.Default;
            options.Owner = owner;
            options.Title = title;
            options.Content = text;
            options.CommonButtons = buttons;
            options.MainIcon = icon;
            Show(options);
        }

        private static string ButtonText(VistaTaskDialogCommonButtons button)
        {
            return GetLocalizedButtonText?.Invoke(button)
                   ?? (button == VistaTaskDialogCommonButtons.Cancel ? Resources.TaskDialogButtonCancel : Resources.TaskDialogButtonOk);
        }

        private static string Text(TaskDialogLocalizableText text)
        {
            return GetLocalizedTextFor?.Invoke(text)
                   ?? (text == TaskDialogLocalizableText.ExpandControlOpenText ? Resources.TaskDialogExpandControlOpenText : Resources.TaskDialogExpandControlCloseText);
        }
    }
}

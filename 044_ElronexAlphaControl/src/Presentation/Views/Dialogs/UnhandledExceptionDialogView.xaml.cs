/*
 * Shows an exception's text in a modal window and returns the button choice: Swallow for handle
 * and Ignore for do not handle. A checked remember box stores that choice in the static
 * ExceptionHandling property.
 */
using System;
using System.Windows;
using Elronex.Library.Application;

namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    public enum ExceptionHandling
    {
        Default,
        /// <summary>
        /// Show is an alias of Default, and both have value 0, so the static property starts as
        /// Show.
        /// </summary>
        Show = Default,
        Ignore,
        Swallow,
    }

    /// <summary>
    /// Shows an unhandled exception and asks whether the application handles it (goes on) or not
    /// (ends); a remembered answer is used for later exceptions without asking.
    /// </summary>
    public partial class UnhandledExceptionDialogView : Window
    {
        /// <summary>
        /// Starts as Ignore, so closing the window by its frame without either button still reports
        /// Ignore.
        /// </summary>
        private ExceptionHandling _result = ExceptionHandling.Ignore;

        public UnhandledExceptionDialogView()
        {
            InitializeComponent();
            ButtonHandle.Click += (sender, args) => CloseWith(ExceptionHandling.Swallow);
            ButtonDoNotHandle.Click += (sender, args) => CloseWith(ExceptionHandling.Ignore);
            ButtonCopyToClipboard.Click += (sender, args) => Clipboard.SetText(TextBoxException.Text);
        }

        public static ExceptionHandling ExceptionHandling { get; set; }

        public static ExceptionHandling ShowModalDialog(Exception exception)
        {
            var dialog = new UnhandledExceptionDialogView();
            dialog.TextBoxException.Text = exception.ToString();
            // ShowDialog blocks until the window closes, so _result holds its final value when it
            // is read below.
            dialog.ShowDialog();

            // IsChecked is a bool?, so comparing it with true treats null as unchecked.
            if (dialog.CheckBoxRemember.IsChecked == true)
            {
                ExceptionHandling = dialog._result;
            }

            return dialog._result;
        }

        private void CloseWith(ExceptionHandling result)
        {
            _result = result;
            Close();
        }
    }
}

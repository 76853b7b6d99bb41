/*
 * Code-behind for a pressure entry view whose CurrentPressure text box accepts only text that
 * parses as a double, whether typed or pasted. It also offers an on-screen keypad that writes each
 * button's Tag text at the caret or over the selection. The More and Less text blocks show or hide
 * the keypad and persist that choice through the settings service. On load the stored choice is
 * applied by calling those handlers with a null sender, so it is not written back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.Library;
using Elronex.Library.Settings;
using WPFLocalizeExtension.Engine;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Summary logic for TelemetryEditPressureView.xaml
    /// </summary>
    public partial class TelemetryEditPressureView
    {
        /// <summary>
        /// True right after the keypad is shown; the next digit or backspace then clears the box
        /// first, so keypad entry replaces the old value instead of appending.
        /// </summary>
        private bool _isFirstNumericButton = true;

        public TelemetryEditPressureView()
        {
            InitializeComponent();
        }

        private void CurrentPressurePreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var textBox = (TextBox)sender;
            // Builds the text as it would look after this input; for example, "12" with the caret
            // at 1 and input "5" gives "152".
            string proposedText;
            if (textBox.Text == null)
            {
                proposedText = e.Text;
            }
            else if (textBox.CaretIndex >= textBox.Text.Length)
            {
                proposedText = textBox.Text + e.Text;
            }
            else
            {
                proposedText = textBox.Text.Insert(textBox.CaretIndex, e.Text);
            }

            // Cancels the input when the result would not parse, so typing "a" after "15" is
            // dropped.
            e.Handled = !IsTextAllowed(proposedText);
        }

        private void CurrentPressureTextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // test for paste commands
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                // Only the pasted text itself is checked, and a paste without string data is
                // cancelled as well.
                var pastedText = (string)e.DataObject.GetData(typeof(String));
                if (!IsTextAllowed(pastedText))
                {
                    e.CancelCommand();
                }
            }
            else
            { 
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Uses double.TryParse with the current culture's default number style; an empty string
        /// fails.
        /// </summary>
        private bool IsTextAllowed(string text)
        {
            double value;
            return double.TryParse(text, out value);
        }

        private void TextBlock_MouseLeftButtonDown_More(object sender, MouseButtonEventArgs e)
        {
            numericKeypad.Visibility = Visibility.Visible;
            txtLess.Visibility = Visibility.Visible;
            txtMore.Visibility = Visibility.Collapsed;
            _isFirstNumericButton = true;

            if (sender != null) 
                // null if called from UserControl_Loaded to not overwrite the current value
                CanShowNumericKeypad = true;
        }

        private void TextBlock_MouseLeftButtonDown_Less(object sender, MouseButtonEventArgs e)
        {
            numericKeypad.Visibility = Visibility.Collapsed;
            txtLess.Visibility = Visibility.Collapsed;
            txtMore.Visibility = Visibility.Visible;

            if (sender != null) 
                // null if called from UserControl_Loaded to not overwrite the current value
                CanShowNumericKeypad = false;
        }

        #region Numeric Keypad Event Handlers

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (_isFirstNumericButton)
            {
                CurrentPressure.Text = string.Empty;
            }

            _isFirstNumericButton = false;

            // Without a selection, the Tag text is inserted at the caret and the caret advances by
            // one, matching single-character tags. With a selection, the selection is replaced and
            // collapsed, and the caret moves forward by the selection length read after the
            // replacement.
            if (string.IsNullOrEmpty(CurrentPressure.SelectedText))
            {
                var caretIndex = CurrentPressure.CaretIndex;

                CurrentPressure.Text = CurrentPressure.Text.Insert(CurrentPressure.CaretIndex,
                    (sender as FrameworkElement).Tag as string);
                CurrentPressure.CaretIndex = caretIndex + 1;
            }
            else
            {
                CurrentPressure.SelectedText = (sender as FrameworkElement).Tag as string;
                var selectionLength = CurrentPressure.SelectionLength;
                CurrentPressure.SelectionLength = 0;
                CurrentPressure.CaretIndex += selectionLength;
            }
        }

        private void Button_Click_Backspace(object sender, RoutedEventArgs e)
        {
            try
            {
                // When keypad entry has just started, backspace clears the whole value instead of
                // one character; the finally block disarms this in both paths.
                if (_isFirstNumericButton)
                {
                    CurrentPressure.Text = string.Empty;
                    return;
                }

                // Removes the last character regardless of caret position, then puts the caret at
                // the end; empty text is left unchanged.
                if (CurrentPressure.Text.Length > 0)
                {
                    // Remove a character at the end
                    CurrentPressure.Text = CurrentPressure.Text.Remove(CurrentPressure.Text.Length - 1);
                    // Place the text caret at the end
                    CurrentPressure.CaretIndex = CurrentPressure.Text.Length;
                }
            }
            finally
            {
                _isFirstNumericButton = false;
            }
        }

        /// <summary>
        /// Clears the text but leaves the first-key flag as it is.
        /// </summary>
        private void Button_Click_Clear(object sender, RoutedEventArgs e)
        {
            CurrentPressure.Text = string.Empty;
        }

        #endregion

        // ReSharper disable once InconsistentNaming
        public bool CanShowNumericKeypad
        {
            get
            {
                return ServiceLocator.Instance.Resolve<ISettings>()
                    .Read(new TelemetrySettings())
                    .CanShowNumericKeypad;
            }

            set
            {
                // Loads the current settings so that only CanShowNumericKeypad changes before they
                // are written back.
                var settingsService = ServiceLocator.Instance.Resolve<ISettings>();
                var settings = settingsService.Read(new TelemetrySettings());
                settings.CanShowNumericKeypad = value;
                settingsService.Write(settings);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (CanShowNumericKeypad)
                TextBlock_MouseLeftButtonDown_More(null, null);
            else
                TextBlock_MouseLeftButtonDown_Less(null, null);
        }
    }
}

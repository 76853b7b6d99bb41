using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using Elronex.AlphaControl.Domain.Settings;
using Execute = Caliburn.Micro.Execute;

using Action = System.Action;
using Elronex.AlphaControl.Presentation.Helpers;
using ServiceLocator = Elronex.Library.ServiceLocator;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetryPersonEditView.xaml
    /// </summary>
    public partial class TelemetryPersonEditView
    {
        /// <summary>
        /// True until the first keypad key after the keypad is shown, so the first key replaces the
        /// old pressure rather than adding to it.
        /// </summary>
        private bool _isFirstNumericButton = true;

        public TelemetryPersonEditView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This method tries to parse the entered pressure as a number.
        /// </summary>
        /// <param name="sender">Object that was sent to pressure textbox input .</param>
        /// <param name="e">EventArgs used to handle user input</param>
        private void CurrentPressurePreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var txt = (TextBox)sender;
            // Builds the text as it will look after the typed characters are inserted at the
            // caret, so a whole value is checked and not just one character; for "12" with the
            // caret at 1, typing "5" checks "152".
            var fullText = txt.Text == null
                               ? e.Text
                               : (txt.CaretIndex < txt.Text.Length
                                      ? txt.Text.Insert(txt.CaretIndex, e.Text)
                                      : txt.Text + e.Text);

            // Handling the event drops input that would make the text unparsable.
            e.Handled = !IsTextAllowed(fullText);
        }

        /// <summary>
        /// Handles the text pasted event of the CurrentPressure control by
        /// parsing the data being pasted and ensuring that it contains
        /// valid numeric input data.
        /// </summary>
        /// <param name="sender">
        ///   The source of the event.
        /// </param>
        /// <param name="e">
        ///   The <see cref = "System.Windows.DataObjectPastingEventArgs" /> instance
        ///   containing the event data.
        /// </param>
        private void CurrentPressureTextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                var text = (string)e.DataObject.GetData(typeof(string));
                if (!IsTextAllowed(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                // Anything that is not plain text is rejected.
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Method that checks that only valid numbers can be captured.
        /// </summary>
        /// <param name="text">Text field that is being parsed</param>
        /// <returns>True if the text parses correctly, false otherwise</returns>
        private bool IsTextAllowed(string text)
        {
            double level;
            // Uses the current culture's number format, so whether "," or "." is the decimal
            // separator follows that culture.
            return double.TryParse(text, out level);
        }

        /// <summary>
        /// Method to call the Text Block of shows the full numeric KeyPad.
        /// </summary>
        /// <param name="sender">Object that was sent to the Text Block if was mouse left button down.</param>
        /// <param name="e">EventArgs used to handle user input.</param>
        private void TextBlock_MouseLeftButtonDown_More(object sender, MouseButtonEventArgs e)
        {
            numericKeypad.Visibility = Visibility.Visible;
            txtLess.Visibility = Visibility.Visible;
            txtMore.Visibility = Visibility.Collapsed;
            _isFirstNumericButton = true;

            // Loading passes a null sender, so only a real click saves the choice to the settings.
            if (sender != null) // only save when user made choice
            {
                CanShowNumericKeypad = true;
            }
        }

        /// <summary>
        /// Method to call the Text Block of shows the less numeric KeyPad.
        /// </summary>
        /// <param name="sender">Object that was sent to the Text Block if was mouse left button down.</param>
        /// <param name="e">EventArgs used to handle user input.</param>
        private void TextBlock_MouseLeftButtonDown_Less(object sender, MouseButtonEventArgs e)
        {
            numericKeypad.Visibility = Visibility.Collapsed;
            txtLess.Visibility = Visibility.Collapsed;
            txtMore.Visibility = Visibility.Visible;

            if (sender != null) // only save when user made choice
            {
                CanShowNumericKeypad = false;
            }
        }

        /// <summary>
        /// Method to add text to numeric keypad field.
        /// </summary>
        /// <param name="sender">Keypad button that was clicked.</param>
        /// <param name="e">EventArgs used to handle user input.</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Empties the field on the first key so a value already there is overwritten.
            if (_isFirstNumericButton)
            {
                CurrentPressure.Text = string.Empty;
            }
            _isFirstNumericButton = false;
            // Caret handling makes inserting and removing characters easier
            if (string.IsNullOrEmpty(CurrentPressure.SelectedText))
            {
                int caretIndex = CurrentPressure.CaretIndex;
                CurrentPressure.Text = CurrentPressure.Text.Insert(CurrentPressure.CaretIndex, ((FrameworkElement)sender).Tag as string);
                // Moves the caret past the inserted character; this assumes each button's Tag
                // holds exactly one character.
                CurrentPressure.CaretIndex = caretIndex + 1;
            }
            else
            {
                CurrentPressure.SelectedText = ((FrameworkElement)sender).Tag as string;
                // Replaces the selection with the button's Tag, then collapses the selection and
                // moves the caret past the new text.
                var index = CurrentPressure.SelectionLength;
                CurrentPressure.SelectionLength = 0;
                CurrentPressure.CaretIndex = CurrentPressure.CaretIndex + index;
            }
        }

        /// <summary>
        /// Method to remove character from back to front.
        /// </summary>
        /// <param name="sender">Keypad button that was clicked.</param>
        /// <param name="e">EventArgs used to handle user input.</param>
        private void Button_Click_Backspace(object sender, RoutedEventArgs e)
        {
            try
            {
                // A backspace as the first key clears the whole value, in the same way a first
                // digit would replace it.
                if (_isFirstNumericButton)
                {
                    CurrentPressure.Text = string.Empty;
                }
                else
                {
                    // Caret handling makes inserting and removing characters easier
                    if (CurrentPressure.Text.Length > 0)
                    {
                        // Always removes the last character, whatever the caret position.
                        CurrentPressure.Text = CurrentPressure.Text.Remove(CurrentPressure.Text.Length - 1);
                        CurrentPressure.CaretIndex = CurrentPressure.Text.Length;
                    }
                }
            }
            finally
            {
                // Runs even if the removal throws, so the next key always edits rather than
                // clears.
                _isFirstNumericButton = false;
            }
        }

        /// <summary>
        /// Method to clear all numeric keypad field.
        /// </summary>
        /// <param name="sender">Keypad button that was clicked.</param>
        /// <param name="e">EventArgs used to handle user input.</param>
        private void Button_Click_Clear(object sender, RoutedEventArgs e)
        {
            CurrentPressure.Text = string.Empty;
        }

        /// <summary>
        /// Not cached: each get or set reads the telemetry settings, and a set writes them straight
        /// back, so the choice persists across screens.
        /// </summary>
        public bool CanShowNumericKeypad
        {
            get
            {
                var settings = ServiceLocator.Instance.Resolve<Library.Settings.ISettings>();

                var telemetrySettings = settings.Read(new TelemetrySettings());

                return telemetrySettings.CanShowNumericKeypad;
            }
            set
            {
                var settings = ServiceLocator.Instance.Resolve<Library.Settings.ISettings>();

                var telemetrySettings = settings.Read(new TelemetrySettings());
                telemetrySettings.CanShowNumericKeypad = value;

                settings.Write(telemetrySettings);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Restores the keypad state saved from the last time the user chose it.
            if (CanShowNumericKeypad)
            {
                TextBlock_MouseLeftButtonDown_More(null, null);
            }
            else
            {
                TextBlock_MouseLeftButtonDown_Less(null, null);
            }
        }
    }
}

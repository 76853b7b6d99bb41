/*
 * Spreads a license key over five text boxes and fills a licensee box. The key-down handler
 * records which key was pressed and where the caret stood. The preview text handler runs after it,
 * writes the text into the boxes itself, moves focus on when a five-character group or a dash
 * arrives, and restores the caret from those records. Pasting two lines into the licensee box
 * fills the licensee and passes the second line through the same key logic, starting at the first
 * box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elronex.AlphaControl.Presentation.Controls;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Presentation.Views.Settings.SystemSettings
{
    /// <summary>
    /// Interaction logic for SystemLicenseInputView.xaml
    /// </summary>
    public partial class SystemLicenseInputView
    {
        #region Fields (4) 

        /// <summary>
        /// Set on each key-down and read by the text change that follows; the tab flag is also
        /// cleared when a box gains focus.
        /// </summary>
        private bool _lastKeyWasDelete;
        private bool _lastKeyWasBackspace;
        private bool _lastKeyWasTab;
        private int _lastCursorPosition;

        #endregion Fields 

        #region Constructors (1) 

        public SystemLicenseInputView()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Methods (1) 

        /// <summary>
        /// Yields chunks of chunkSize characters with a shorter tail, so "ABCDEFG" by 5 gives
        /// "ABCDE" and "FG"; an empty string yields nothing.
        /// </summary>
        private static IEnumerable<string> Split(string str, int chunkSize)
        {
            var index = 0;
            while (index < str.Length)
            {
                yield return str.Substring(index, Math.Min(chunkSize, str.Length - index));
                index += chunkSize;
            }
        }

        #endregion Methods 

        #region Event Handlers (4) 

        private void TextBoxKey_OnPreviewTextChanged(object sender, PreviewTextChangedEventArgs e)
        {
            if (e.Text == null)
            {
                return;
            }

            if (sender != null)
            {
                e.Handled = true;
            }

            var keyBoxes = new List<PreviewTextBox> { TextBoxKey1, TextBoxKey2, TextBoxKey3, TextBoxKey4, TextBoxKey5 };
            // A null sender marks the call from the licensee handler, which always starts at the
            // first box.
            var currentIndex = sender == null ? 0 : keyBoxes.IndexOf(sender as PreviewTextBox);
            var moveToNext = false;
            var chunkIndex = 0;

            if (e.Text.Length == 5 || e.Text.Contains("-"))
            {
                moveToNext = true;
            }

            if (e.Text.Length <= 5)
            {
                keyBoxes[currentIndex].Text = e.Text.Replace("-", "");
            }

            // A full key such as five groups of five joined by dashes (29 characters) loses its
            // dashes, and its first five chunks fill the boxes in order, leaving focus at the end
            // of the last box.
            if (e.Text.Length >= 25)
            {
                foreach (var chunk in Split(e.Text.Replace("-", ""), 5))
                {
                    if (chunkIndex <= 4)
                    {
                        keyBoxes[chunkIndex++].Text = chunk;
                        moveToNext = false;
                        keyBoxes[4].Focus();
                        keyBoxes[4].CaretIndex = 5;
                    }
                }
            }

            if (moveToNext && currentIndex + 1 < keyBoxes.Count)
            {
                keyBoxes[currentIndex + 1].Focus();
                keyBoxes[currentIndex + 1].SelectAll();
            }

            // The caret comes from the key-down record: unchanged after Delete, one back after
            // Backspace, otherwise one forward.
            if (_lastKeyWasDelete)
            {
                keyBoxes[currentIndex].CaretIndex = _lastCursorPosition;
                return;
            }

            if (_lastKeyWasBackspace && _lastCursorPosition > 0)
            {
                keyBoxes[currentIndex].CaretIndex = _lastCursorPosition - 1;
                return;
            }

            keyBoxes[currentIndex].CaretIndex = _lastCursorPosition + 1;
        }

        private void TextBoxKey_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _lastKeyWasDelete = e.Key.Is(Key.Delete);
            _lastKeyWasBackspace = e.Key.Is(Key.Back);
            _lastKeyWasTab = e.Key.IsIn(new[] { Key.Tab, Key.OemBackTab });
            _lastCursorPosition = ((TextBox)sender).CaretIndex;
        }

        /// <summary>
        /// All text is selected only when focus arrived by Tab, and the flag is then cleared.
        /// </summary>
        private void TextBoxKey_GotFocus(object sender, RoutedEventArgs e)
        {
            if (_lastKeyWasTab)
            {
                ((TextBox)sender).SelectAll();
            }

            _lastKeyWasTab = false;
        }

        private void TextBoxLicensee_OnPreviewTextChanged(object sender, PreviewTextChangedEventArgs e)
        {
            if (e.Text == null)
            {
                return;
            }

            // Only text with exactly two non-empty lines is taken over; anything else passes
            // through unhandled.
            var lines = e.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length != 2)
            {
                return;
            }

            e.Handled = true;
            TextBoxLicensee.Text = lines[0].Trim();
            TextBoxKey_OnPreviewTextChanged(null, new PreviewTextChangedEventArgs((RoutedEvent)null, TextChangedType.Assign, lines[1].Trim()));
        }

        #endregion Event Handlers 
    }
}

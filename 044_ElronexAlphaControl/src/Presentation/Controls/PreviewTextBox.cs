/*
 * Lets handlers veto typed, pasted or deleted text before the TextBox applies it. Each path works
 * out the text the box would then hold and raises the bubbling PreviewTextChanged event with it
 * through RaisePreviewTextChanged. If any handler sets Handled, the key or text input is marked
 * handled, or the paste command is cancelled, and the text stays as it was. Typing and pasting
 * replace the current selection, while Delete and Backspace build the whole resulting text
 * themselves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elronex.AlphaControl.Presentation.Controls
{
    /// <summary>
    /// A text box that announces an edit before it is made, with the text the edit would give; a
    /// handler that marks the event handled keeps the edit from being made.
    /// </summary>
    public class PreviewTextBox : TextBox
    {
        public static readonly RoutedEvent PreviewTextChangedEvent = EventManager.RegisterRoutedEvent(
            "PreviewTextChanged", RoutingStrategy.Bubble, typeof(PreviewTextChangedEventHandler), typeof(PreviewTextBox));

        public PreviewTextBox()
        {
            DataObject.AddPastingHandler(this, OnPasting);
        }

        public event PreviewTextChangedEventHandler PreviewTextChanged
        {
            add { AddHandler(PreviewTextChangedEvent, value); }
            remove { RemoveHandler(PreviewTextChangedEvent, value); }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // A selection makes the input a Replace. Either way, the new text is the old one with
            // the selection removed and e.Text inserted at its start.
            if (RaisePreviewTextChanged(SelectionLength > 0 ? TextChangedType.Replace : TextChangedType.Insert, e.Text))
            {
                e.Handled = true;
                return;
            }

            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Delete || e.Key == Key.Back)
            {
                var text = Text ?? string.Empty;
                var start = SelectionStart;
                var length = SelectionLength;
                // With no selection, Back removes the character before the caret and Delete the
                // one after it. For example, with "abc" and the caret at 1, Back yields "bc" and
                // Delete yields "ac". At the matching end length stays 0, so no event is raised.
                if (length == 0)
                {
                    if (e.Key == Key.Back && start > 0)
                    {
                        start--;
                        length = 1;
                    }
                    else if (e.Key == Key.Delete && start < text.Length)
                    {
                        length = 1;
                    }
                }

                // Passes isWholeText because the Remove here already yields the finished text.
                if (length > 0 && RaisePreviewTextChanged(TextChangedType.Delete, text.Remove(start, length), true))
                {
                    e.Handled = true;
                    return;
                }
            }

            base.OnPreviewKeyDown(e);
        }

        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Only pasted Unicode text is previewed; other data pastes without an event.
            var pasted = e.DataObject.GetData(DataFormats.UnicodeText) as string;
            if (pasted != null && RaisePreviewTextChanged(SelectionLength > 0 ? TextChangedType.Replace : TextChangedType.Insert, pasted))
            {
                e.CancelCommand();
            }
        }

        private bool RaisePreviewTextChanged(TextChangedType type, string inserted, bool isWholeText = false)
        {
            var text = Text ?? string.Empty;
            var newText = isWholeText ? inserted : text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, inserted);
            var args = new PreviewTextChangedEventArgs(PreviewTextChangedEvent, this, type, newText);
            RaiseEvent(args);
            return args.Handled;
        }
    }
}

#pragma warning disable 1591

namespace Elronex.AlphaControl.Presentation.Controls
{
    using System.Windows;

    // Disable warning for Missing XML comment in non-public code
    #pragma warning disable 1591

    public enum TextChangedType
    {
        /// <summary>
        /// These kinds describe the edit that caused a text change preview.
        /// </summary>
        Assign, // Assign whole text, usually just done the first time the control is opened
        Delete, // Delete key pressed, or value removed from combobox
        Insert, // Add a character
        Replace, // Characters replaced
        Undo, // Some change was undone
        Redo // An undo was redone
    }

    public delegate void PreviewTextChangedEventHandler(object sender, PreviewTextChangedEventArgs e);
}

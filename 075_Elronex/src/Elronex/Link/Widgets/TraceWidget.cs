/*
 * Dockable panel wrapping a fill-docked rich text box that collects trace lines; AppendText can be
 * called off the UI thread and re-posts itself onto it.
 */
using System;
using System.Windows.Forms;
using Elronex.Internationalization;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;

namespace Elronex.Link.Widgets
{
    internal sealed class TraceWidget : NDockingPanel
    {
        private readonly NRichTextBox traceWindow;

        public TraceWidget(Control parentForm)
        {
            Font = parentForm.Font;
            Text = ResourceStrings.GetString("resTraceTool");
            TabInfo.Text = ResourceStrings.GetString("resTraceTool");

            traceWindow = new NRichTextBox { Dock = DockStyle.Fill };
            Controls.Add(traceWindow);
        }

        private delegate void DoTraceUpdate(string traceText);

        public void AppendText(string text)
        {
            if (traceWindow.InvokeRequired)
            {
                // Queues this same method on the panel's UI thread and returns immediately, so a
                // worker thread does not wait for the text to appear.
                BeginInvoke(new DoTraceUpdate(AppendText), new object[] { text });
            }
            else
            {
                traceWindow.AppendText(text + Environment.NewLine);
                // Putting the caret at the end before scrolling keeps the newest line in view.
                traceWindow.SelectionStart = traceWindow.Text.Length;
                traceWindow.ScrollToCaret();
                traceWindow.Refresh();
            }
        }
    }
}

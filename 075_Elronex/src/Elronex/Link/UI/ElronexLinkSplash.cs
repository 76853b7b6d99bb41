/*
 * A borderless start-up window with the application name and a version line that closes itself two
 * seconds after it appears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elronex.Internationalization;

namespace Elronex.Link.UI
{
    /// <summary>
    /// Start-up screen: the program name and version, shown modally and closed by its own timer.
    /// </summary>
    public sealed class ElronexLinkSplash : ElronexUI
    {
        private const int ShowMilliseconds = 2000;
        private readonly Timer closeTimer;

        public ElronexLinkSplash()
        {
            FormBorderStyle = FormBorderStyle.None;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 200);
            BackColor = Color.White;

            var title = new Label
            {
                Text = ResourceStrings.GetString("resAppName"),
                Font = new Font(Font.FontFamily, 20, FontStyle.Bold),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter
            };
            var version = new Label
            {
                Text = string.Format("{0} {1}    {2}", ResourceStrings.GetString("resVersion"), ApplicationVersion, CompanyURL),
                Dock = DockStyle.Bottom,
                Height = 30,
                TextAlign = ContentAlignment.MiddleCenter
            };
            Controls.Add(title);
            Controls.Add(version);

            // A Windows Forms timer raises Tick on the UI thread, so calling Close from the
            // handler is allowed.
            closeTimer = new Timer { Interval = ShowMilliseconds };
            closeTimer.Tick += (sender, e) =>
            {
                // Stopping first ensures the close runs only once.
                closeTimer.Stop();
                Close();
            };
            // Starting on Shown rather than in the constructor counts the two seconds from when
            // the window is actually displayed.
            Shown += (sender, e) => closeTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not held in the Controls collection or a components container, so it is
            // disposed here together with the form.
            if (disposing) closeTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}

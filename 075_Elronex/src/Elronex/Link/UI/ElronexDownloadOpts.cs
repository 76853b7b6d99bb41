/*
 * Edits four persisted download options through checkboxes seeded from Settings.Default. Only the
 * OK button's Click handler copies the checkbox states back and saves them; Cancel, Escape or
 * closing the window leaves the stored settings as they were. Because every checkbox starts from
 * the stored value, reopening the dialog always shows what was last saved.
 */
using System.Drawing;
using System.Windows.Forms;
using Elronex.Internationalization;
using Elronex.Link.Properties;

namespace Elronex.Link.UI
{
    /// <summary>
    /// Options > Download: which logs a download reads, whether it sets the instrument clock and
    /// whether the report opens afterwards (the settings DownloadSettings reads).
    /// </summary>
    public sealed class ElronexDownloadOpts : ElronexUI
    {
        private readonly CheckBox cbPeriodic;
        private readonly CheckBox cbSession;
        private readonly CheckBox cbTime;
        private readonly CheckBox cbReport;

        public ElronexDownloadOpts(IWin32Window owner)
        {
            Owner = owner as Form;
            Font = owner == null ? Font : ((Form)owner).Font;
            Text = ResourceStrings.GetString("resDownloadOptions");
            Sizable = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 190);

            // Each box shows its stored setting; the four boxes map one to one onto the four
            // settings written in SaveOptions.
            cbPeriodic = new CheckBox { Text = ResourceStrings.GetString("resPeriodicLog"), Checked = Settings.Default.GetPeriodic, Location = new Point(16, 12), Width = 320 };
            cbSession = new CheckBox { Text = ResourceStrings.GetString("resSessionLog"), Checked = Settings.Default.GetSession, Location = new Point(16, 42), Width = 320 };
            cbTime = new CheckBox { Text = ResourceStrings.GetString("resSynchTime"), Checked = Settings.Default.AutomaticTimeUpdate, Location = new Point(16, 72), Width = 320 };
            cbReport = new CheckBox { Text = ResourceStrings.GetString("resShowReportAutomatically"), Checked = Settings.Default.AutomaticShowReport, Location = new Point(16, 102), Width = 320 };
            var ok = new Button { Text = ResourceStrings.GetString("resOk"), DialogResult = DialogResult.OK, Location = new Point(176, 146), Width = 80 };
            var cancel = new Button { Text = ResourceStrings.GetString("resCancel"), DialogResult = DialogResult.Cancel, Location = new Point(264, 146), Width = 80 };
            // Pressing Enter reaches this handler too, since OK is the AcceptButton, so both paths
            // save before the dialog closes.
            ok.Click += (sender, e) => SaveOptions();
            Controls.AddRange(new Control[] { cbPeriodic, cbSession, cbTime, cbReport, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// All four options are written each time, whether or not they changed.
        /// </summary>
        private void SaveOptions()
        {
            Settings.Default.GetPeriodic = cbPeriodic.Checked;
            Settings.Default.GetSession = cbSession.Checked;
            Settings.Default.AutomaticTimeUpdate = cbTime.Checked;
            Settings.Default.AutomaticShowReport = cbReport.Checked;
            // Save persists the values to the user's settings store; without it the changes would
            // last only until the program exits.
            Settings.Default.Save();
        }
    }
}

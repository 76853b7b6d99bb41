/*
 * A three-page setup wizard (intro, options, finish) that mirrors four stored settings into its
 * checkboxes, can test the infrared port by sending a fixed packet, and writes the settings back
 * only when Finish is pressed. Back and Next buttons step through the tab pages by index, while
 * every Cancel button closes the form without saving. The constructor must run InitializeComponent
 * before any text, setting or page selection touches the controls.
 */
using System;
using System.Windows.Forms;
using Elronex.Link.Properties;
using Elronex.Link.Util;
using Elronex.Trace;
using Resources = Elronex.Internationalization.ResourceStrings;


namespace Elronex.Link.UI
{
    public sealed partial class ElronexSetupWiz : ElronexUI
    {
        /// <summary>
        /// Twelve bytes written unchanged by DoPing on every repetition.
        /// </summary>
        private readonly byte[] pingPacket = new byte[] { 0X55, 0X55, 0X55, 0X55, 0X55, 0X55, 0X55, 0X55, 0X55, 0X55, 0X55, 0X55 };

        public ElronexSetupWiz(IWin32Window owner)
        {
            // The owner is cast straight to Form, so an owner that is not a Form throws
            // InvalidCastException here.
            Font = ((Form)owner).Font;

            InitializeComponent();
            SetUIElementsText();

            LoadDownloadOptions();

            // The designer leaves the options page selected, so the wizard is reset to the first
            // page here.
            nTabControl1.SelectedTab = nTabControl1.TabPages[0];
            // The panel is brought in front of the tab control that fills the form and docked to
            // the top, so it covers the top 48 pixels where the tab headers sit.
            panel1.BringToFront();
            panel1.Dock = DockStyle.Top;

            // Read here but written only by AppFinish; cancelling leaves the stored value
            // untouched.
            cbShowAtStart.Checked = Settings.Default.ShowFirstUseWizardAtStartup;
        }

        /// <summary>
        /// Writes all string resources in the setup wizard.
        /// </summary>
        protected override void SetUIElementsText()
        {
            Text = Resources.GetString("resConnectionWizard");
            nButton3.Text = Resources.GetString("resNextWithArrow");
            nButton1.Text = Resources.GetString("resCancel");
            label1.Text = Resources.GetString("resDongleSetupNotifier");

            btTestPort.Text = Resources.GetString("resTestSettings");
            nButton17.Text = Resources.GetString("resBackWithArrow");
            nButton16.Text = Resources.GetString("resNextWithArrow");
            nButton18.Text = Resources.GetString("resCancel");
            label6.Text = Resources.GetString("resInitialSetupNotifier");
            nCheckBox1.Text = Resources.GetString("resPeriodicLog");
            nCheckBox2.Text = Resources.GetString("resSessionLog");
            nCheckBox4.Text = Resources.GetString("resSynchOnConnect");

            nButton20.Text = Resources.GetString("resBackWithArrow");
            nButton19.Text = Resources.GetString("resFinish");
            cbShowAtStart.Text = Resources.GetString("resShowAtStart");
            label7.Text = Resources.GetString("resFinishNotifier");
        }

        private void LoadDownloadOptions()
        {
            // Each checkbox is paired with one setting; SaveDownloadOptions writes the same pairs
            // back.
            nCheckBox4.Checked = Settings.Default.AutomaticTimeUpdate;
            nCheckBox2.Checked = Settings.Default.GetSession;
            nCheckBox1.Checked = Settings.Default.GetPeriodic;
        }

        private void SaveDownloadOptions()
        {
            Settings.Default.AutomaticTimeUpdate = nCheckBox4.Checked;
            // Forced to true whatever the user chose, since no control on the form maps to it.
            Settings.Default.AutomaticShowReport = true;
            Settings.Default.GetSession = nCheckBox2.Checked;
            Settings.Default.GetPeriodic = nCheckBox1.Checked;
            Settings.Default.Save();
        }

        private void btTestPort_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The finally block restores the arrow cursor even if the failure dialog throws.
                Cursor.Current = Cursors.WaitCursor;
                bool result = DoPing();

                if (!result) DialogHelper.ShowFailureToConnectDialog(this).Show(this);
            }
            finally
            {
                Cursor.Current = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Returns false only when an exception is thrown; no reply is read, so success means the
        /// adapter opened and accepted every write.
        /// </summary>
        private bool DoPing()
        {
            bool pingResult = true;

            try
            {
                using (IrDA.IrAdapter irAdapter = IrDA.IrAdapter.New())
                {
                    irAdapter.ChangeBaud(9600);
                    irAdapter.Open();
                    // Thirty writes with a 250 ms pause each block the calling UI thread for about
                    // 7.5 seconds.
                    for (int i = 0; i < 30; ++i)
                    {
                        irAdapter.Write(pingPacket, 0, pingPacket.Length);
                        System.Threading.Thread.Sleep(250);
                    }
                }
            }
            catch (Exception ex)
            {
                pingResult = false;
                Logger.WriteLine(ex.Message);
            }

            return pingResult;
        }

        private void AppClose()
        {
            this.Close();
        }

        private void AppFinish()
        {
            // Saved here and again inside SaveDownloadOptions, so both groups of settings persist
            // before the form closes.
            Settings.Default.ShowFirstUseWizardAtStartup = cbShowAtStart.Checked;
            Settings.Default.Save();
            SaveDownloadOptions();

            AppClose();
        }

        private void nButton18_Click(object sender, EventArgs e)
        {
            AppClose();
        }

        private void nButton19_Click(object sender, EventArgs e)
        {
            AppFinish();
        }

        private void NavBack()
        {
            // Stops at the first page; for example, at index 0 Back does nothing.
            if (nTabControl1.SelectedIndex == 0) return;
            nTabControl1.SelectedTab = nTabControl1.TabPages[nTabControl1.SelectedIndex - 1];
        }

        private void NavForward()
        {
            // With three pages, index 2 is the last, so Next there does nothing.
            if (nTabControl1.SelectedIndex == nTabControl1.TabPages.Count - 1) return;
            nTabControl1.SelectedTab = nTabControl1.TabPages[nTabControl1.SelectedIndex + 1];
        }

        private void nButton1_Click(object sender, EventArgs e)
        {
            AppClose();
        }

        private void nButton3_Click(object sender, EventArgs e)
        {
            NavForward();
        }

        private void nButton20_Click(object sender, EventArgs e)
        {
            NavBack();
        }

        private void nButton16_Click(object sender, EventArgs e)
        {
            NavForward();
        }

        private void nButton17_Click(object sender, EventArgs e)
        {
            NavBack();
        }
    }
}

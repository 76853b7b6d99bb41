/*
 * Writes a chosen serial number into the connected instrument and remembers it in the settings.
 * LoadSerial proposes the number after the last one saved; UpdateClick sends the spinner's value
 * over a fresh infrared connection and, only when the instrument accepts it, stores it as the new
 * last serial and closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elronex.Internationalization;
using Elronex.IrDA;
using Elronex.Link.Properties;
using Elronex.Link.Util;
using Elronex.Stellar.Data;
using Elronex.Trace;
using MELVATIA.StellarSeries;
using MELVATIA.StellarSeries.StellarInteraction;

namespace Elronex.Link.UI
{
    /// <summary>
    /// Developer > Serial number: writes a factory serial number into the connected instrument.
    /// The number offered is the one after the last serial this program wrote.
    /// </summary>
    public sealed class ElronexSerialPicker : ElronexUI
    {
        /// <summary>
        /// 0xFFFFFF is 16777215, the largest value the spinner allows.
        /// </summary>
        private const int MaxSerial = 0xFFFFFF;
        private readonly NumericUpDown serial;

        public ElronexSerialPicker(IWin32Window owner)
        {
            Owner = owner as Form;
            Font = owner == null ? Font : ((Form)owner).Font;
            Text = ResourceStrings.GetString("resSelectSerialNumber");
            Sizable = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 120);

            var label = new Label { Text = ResourceStrings.GetString("resSerial"), Location = new Point(12, 16), Width = 110 };
            serial = new NumericUpDown { Minimum = 1, Maximum = MaxSerial, Location = new Point(130, 14), Width = 190 };
            var update = new Button { Text = ResourceStrings.GetString("resUpdate"), Location = new Point(150, 76), Width = 80 };
            var close = new Button { Text = ResourceStrings.GetString("resClose"), DialogResult = DialogResult.Cancel, Location = new Point(240, 76), Width = 80 };
            update.Click += UpdateClick;
            Controls.AddRange(new Control[] { label, serial, update, close });
            CancelButton = close;
        }

        public void LoadSerial()
        {
            // Wraps within 1..MaxSerial: a last serial of 41 gives 42, while 16777215 gives 0 + 1
            // = 1.
            var next = Settings.Default.LastSerialNumber % MaxSerial + 1;
            serial.Value = next;
        }

        private void UpdateClick(object sender, EventArgs e)
        {
            // Read before the try so the same number is both sent and, on success, saved.
            var number = (int)serial.Value;
            try
            {
                using (var ir = IrAdapter.New())
                {
                    ir.ChangeBaud(9600);
                    ir.Open();
                    var api = StellarDeviceBase.GetApi(ir);
                    var result = api.CallEx<SerialNumber>(CallType.SetSerialNumber, new SerialNumber(number), SerialNumber.Deserialize, ir);
                    // A refused write returns without touching the stored last serial, so the same
                    // number is proposed again next time.
                    if (!result.Item1)
                    {
                        DialogHelper.ShowUpdateFailureDialog(this).Show(this);
                        return;
                    }
                }
                // Saving only after the instrument accepted keeps the stored counter pointing at a
                // serial that was actually written.
                Settings.Default.LastSerialNumber = number;
                Settings.Default.Save();
                DialogHelper.ShowSerialSetDialog(this).Show(this);
                Close();
            }
            catch (Exception exception)
            {
                // Any exception from opening the adapter or the call is logged and reported as a
                // connection failure; the dialog stays open for another try.
                Logger.WriteLine("SetSerialNumber: " + exception.Message);
                DialogHelper.ShowFailureToConnectDialog(this).Show(this);
            }
        }
    }
}

/*
 * Reads and writes the connected instrument's setup password over an infrared adapter.
 * CustomInitialize fetches the current value into a 0–999 spinner and returns false when the model
 * is unknown or no answer comes; the Update button sends the spinner's value back. Both directions
 * go through Call, which opens its own adapter at 9600 baud for each exchange and disposes it
 * afterwards, so no connection is held between reading and writing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elronex.Detector;
using Elronex.Internationalization;
using Elronex.IrDA;
using Elronex.Link.Util;
using Elronex.Stellar.Data;
using Elronex.Trace;
using MELVATIA.StellarSeries;
using MELVATIA.StellarSeries.StellarInteraction;

namespace Elronex.Link.UI
{
    /// <summary>
    /// Expert > Instrument password: reads the three-digit setup password of the connected
    /// instrument and writes a new one.
    /// </summary>
    public sealed class ElronexDetectorPasswordPicker : ElronexUI
    {
        private readonly NumericUpDown password;

        public ElronexDetectorPasswordPicker()
        {
            Text = ResourceStrings.GetString("resDevicePassword");
            Sizable = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 120);

            var label = new Label { Text = ResourceStrings.GetString("resSelectPassword"), Location = new Point(12, 16), Width = 150 };
            password = new NumericUpDown { Minimum = 0, Maximum = 999, Location = new Point(170, 14), Width = 150 };
            var update = new Button { Text = ResourceStrings.GetString("resUpdate"), Location = new Point(150, 76), Width = 80 };
            var close = new Button { Text = ResourceStrings.GetString("resClose"), DialogResult = DialogResult.Cancel, Location = new Point(240, 76), Width = 80 };
            update.Click += UpdateClick;
            Controls.AddRange(new Control[] { label, password, update, close });
            CancelButton = close;
        }

        public override bool CustomInitialize(GasDetector instrument)
        {
            // An unknown model is rejected before any infrared traffic is attempted.
            if (instrument == null || instrument.Is(ModelNames.Unknown)) return false;
            var current = Call(CallType.GetInstrumentPassword, new ParameterlessCall());
            if (current == null) return false;
            // The instrument answers with three separate digits, combined here as hundreds, tens
            // and units: digits 4, 0 and 7 give 407, which fits the spinner's 0–999 range.
            password.Value = current.Digit1 * 100 + current.Digit2 * 10 + current.Digit3;
            return true;
        }

        private SetupPassword Call(CallType command, IStellarSerializable data)
        {
            using (var ir = IrAdapter.New())
            {
                ir.ChangeBaud(9600);
                ir.Open();
                var api = StellarDeviceBase.GetApi(ir);
                var result = api.CallEx<SetupPassword>(command, data, SetupPassword.Deserialize, ir);
                // A failed exchange (Item1 false) becomes null, the one signal both callers test
                // for.
                return result.Item1 ? result.Item2 : null;
            }
        }

        private void UpdateClick(object sender, EventArgs e)
        {
            try
            {
                // A refused write shows the update-failure dialog, while exceptions from the
                // adapter or the call land in the catch below and are reported as a connection
                // failure.
                if (Call(CallType.SetInstrumentPassword, new SetupPassword((ushort)password.Value)) == null)
                {
                    DialogHelper.ShowUpdateFailureDialog(this).Show(this);
                    return;
                }
                DialogHelper.ShowUpdateSuccessDialog(this).Show(this);
            }
            catch (Exception exception)
            {
                Logger.WriteLine("SetInstrumentPassword: " + exception.Message);
                DialogHelper.ShowFailureToConnectDialog(this).Show(this);
            }
        }
    }
}

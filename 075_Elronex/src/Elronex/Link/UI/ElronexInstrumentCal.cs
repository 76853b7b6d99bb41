/*
 * Shows one grid row per sensor with its calibration-gas concentration and writes edited values
 * back to the instrument. CustomInitialize queries every sensor the API reports, keeps only those
 * that answered, and stores their SensorInfo in the same order as the rows; UpdateClick relies on
 * that order, pairing grid row i with sensors[i]. Values appear in display units (raw value times
 * ResolutionFactor) and are converted back to raw integers when written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Elronex.Detector;
using Elronex.Internationalization;
using Elronex.IrDA;
using Elronex.Link.Util;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Trace;
using MELVATIA.StellarSeries;
using MELVATIA.StellarSeries.StellarInteraction;

namespace Elronex.Link.UI
{
    /// <summary>
    /// Device > Calibration gas: the span gas concentration of each sensor, read from the
    /// instrument, clipped to the sensor's range and written back.
    /// </summary>
    public sealed class ElronexInstrumentCal : ElronexUI
    {
        private readonly DataGridView grid;
        /// <summary>
        /// Index-aligned with the grid rows; a sensor is added only together with its row.
        /// </summary>
        private readonly List<SensorInfo> sensors = new List<SensorInfo>();

        public ElronexInstrumentCal(IWin32Window owner)
        {
            Owner = owner as Form;
            Font = owner == null ? Font : ((Form)owner).Font;
            Text = ResourceStrings.GetString("resCalGasTitle");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 280);

            // User row addition is off so the grid holds exactly the rows added from the
            // instrument.
            grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.Columns.Add("Gas", ResourceStrings.GetString("resGas"));
            grid.Columns.Add("Value", ResourceStrings.GetString("resCalGas"));
            grid.Columns.Add("Unit", ResourceStrings.GetString("resUnit"));
            grid.Columns[0].ReadOnly = true;
            grid.Columns[2].ReadOnly = true;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            var close = new Button { Text = ResourceStrings.GetString("resClose"), DialogResult = DialogResult.Cancel, Width = 90 };
            var update = new Button { Text = ResourceStrings.GetString("resUpdate"), Width = 90 };
            update.Click += UpdateClick;
            buttons.Controls.AddRange(new Control[] { close, update });
            Controls.Add(grid);
            Controls.Add(buttons);
            CancelButton = close;
        }

        public override bool CustomInitialize(GasDetector instrument, IDeviceApi api)
        {
            // Without an API, or when the model cannot change calibration gas, the method returns
            // false before opening the adapter.
            if (api == null || !api.SupportsCalibrationGasModification()) return false;
            using (var ir = IrAdapter.New())
            {
                ir.ChangeBaud(9600);
                ir.Open();
                foreach (var sensor in api.GetSensorsArray(ir))
                {
                    var gas = api.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite((byte)sensor.Site), CalibrationGas.Deserialize, ir);
                    // A sensor whose query fails gets neither a row nor a sensors entry, which
                    // keeps the two aligned.
                    if (!gas.Item1) continue;
                    sensors.Add(sensor.SensorInfo);
                    // For example a raw value of 500 with a ResolutionFactor of 0.1 is shown as
                    // 50; the "0.##" format keeps at most two decimals.
                    var value = gas.Item2.Value * sensor.SensorInfo.ResolutionFactor;
                    grid.Rows.Add(sensor.SensorInfo.CellTypeName, value.ToString("0.##", ResourceStrings.GetCurrentResourceCulture()), sensor.SensorInfo.UnitLabel);
                }
            }
            return sensors.Count > 0;
        }

        private void UpdateClick(object sender, EventArgs e)
        {
            try
            {
                using (var ir = IrAdapter.New())
                {
                    ir.ChangeBaud(9600);
                    ir.Open();
                    var api = StellarDeviceBase.GetApi(ir);
                    for (var i = 0; i < sensors.Count; i++)
                    {
                        double entered;
                        // Parsing uses the same culture as the display, so the decimal separator
                        // round-trips; text that does not parse leaves entered at 0, which is then
                        // clipped like any other value.
                        double.TryParse(Convert.ToString(grid.Rows[i].Cells[1].Value), NumberStyles.Number, ResourceStrings.GetCurrentResourceCulture(), out entered);
                        var clipped = DeviceRuleHelper.ClipCalLimit(entered, sensors[i]);
                        // Reverses the display scaling: 50 with a factor of 0.1 gives 500.
                        // Math.Round's default rounds halves to the nearest even number.
                        var raw = (short)Math.Round(clipped / sensors[i].ResolutionFactor);
                        var result = api.CallEx<CalibrationGas>(CallType.SetCalibrationGas, new CalibrationGas((byte)sensors[i].Site, raw), CalibrationGas.Deserialize, ir);
                        // A refused write stops the loop; sensors written before it keep their new
                        // values, and the catch shows the failure dialog.
                        if (!result.Item1) throw new UpdateFailedException("resCalGas");
                    }
                }
                DialogHelper.ShowUpdateSuccessDialog(this).Show(this);
            }
            catch (Exception exception)
            {
                Logger.WriteLine("SetCalibrationGas: " + exception.Message);
                DialogHelper.ShowUpdateFailureDialog(this).Show(this);
            }
        }
    }
}

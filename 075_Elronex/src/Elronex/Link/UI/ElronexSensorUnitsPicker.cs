/*
 * Reads and writes a detector's gas-sensor unit settings over an infrared serial adapter. Refresh
 * and Update each pass a list of actions to InteractiveSequence. It opens a new adapter at 9600
 * baud, resolves the device api, and identifies the detector model, stopping if that model cannot
 * change sensor units. Refresh copies the toxic unit, combustible unit and combustible gas type
 * into the radio buttons and combo box, and Update writes them back. The Update button follows its
 * update with a refresh, so the controls show what the device then reports.
 */
using System;
using System.Windows.Forms;
using Elronex.Detector;
using Elronex.IrDA;
using Elronex.Link.Access;
using Elronex.Link.Configuration;
using Elronex.Link.Construction;
using Elronex.Link.Util;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.MeasureUnit;
using Elronex.Stellar.Primitives;
using Elronex.Trace;
using MELVATIA.StellarSeries;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.Internationalization;

namespace Elronex.Link.UI
{
    /// <summary>
    /// Control for the sensor units.
    /// </summary>
    public sealed class ElronexSensorUnitsPicker : ElronexUI
    {
        private GroupBox gbCombUnits;
        private ComboBox comCombGas;
        private RadioButton rbCh4;
        private RadioButton rbLel;
        private GroupBox gbUnits;
        private RadioButton rbMgm3;
        private RadioButton rbPpm;
        private Button btUpdate;
        private Button btRefresh;
        private Button btClose;
        private System.ComponentModel.IContainer components = null;

        public ElronexSensorUnitsPicker(IWin32Window owner)
        {
            // The owner is cast to Form, so an owner that is not a Form throws here; without an
            // owner the shared font setting is used.
            Font = owner == null ? FontSetting.GetFontSetting() : ((Form)owner).Font;

            InitializeComponent();
            SetUiText();
            // The combo is filled in the constructor, before Load runs the first refresh, so
            // SetCombustibleItem has items to match against.
            LoadCombustibleGasBox(comCombGas);
        }

        /// <summary>
        /// No detector-specific setup happens here; each sequence identifies the detector itself in
        /// VerifyInstrumentOrDie.
        /// </summary>
        public override bool CustomInitialize(GasDetector detector)
        {
            return true;
        }

        private void ElronexSensorUnitsPickerLoad(object sender, EventArgs e)
        {
            // Runs a refresh on load, so the form opens showing the device's current settings.
            RefreshSequence();
        }

        private void SetUiText()
        {
            Text = ResourceStrings.GetString("resProtectedSettings");
            gbUnits.Text = ResourceStrings.GetString("resUnit");
            gbCombUnits.Text = ResourceStrings.GetString("resUnit");
            btUpdate.Text = ResourceStrings.GetString("resUpdate");
            btClose.Text = ResourceStrings.GetString("resClose");
            btRefresh.Text = ResourceStrings.GetString("resRefresh");
            rbPpm.Text = ResourceStrings.GetString("PPM");
            rbMgm3.Text = ResourceStrings.GetString("mgm3");
        }

        internal void LoadCombustibleGasBox(ComboBox combustibleGasPicker)
        {
            foreach (var name in Enum.GetNames(typeof(CombustibleSensorGasType)))
            {
                // The Unknown member is never offered. Each item shows localized text but keeps
                // the enum member name as its Value, which Enum.Parse and SetCombustibleItem rely
                // on.
                if (name.Equals("Unknown")) continue;
                var item = ComboItem<string>.New(ResourceStrings.GetString(name), name);
                combustibleGasPicker.Items.Add(item);
            }
        }

        private void UpdateCombustibleCalibrationGas(
            GasDetector currentDetector, 
            ISerialCommunicator communicator, 
            IDeviceApi api)
        {
            // On models that fail this rule, the chosen gas is not sent.
            if (!DeviceRuleHelper.CanChangeCombustibleGasType(currentDetector)) return;

            // If nothing is selected the cast gives null and the dereference throws;
            // InteractiveSequence's catch turns that into the failure dialog.
            string strGasType = ((ComboItem<string>)comCombGas.SelectedItem).Value;
            var gasType = (CombustibleSensorGasType)Enum.Parse(typeof(CombustibleSensorGasType), strGasType);
            api.CallEx<CombustibleGasType>(
                CallType.SetCombustibleGasType,
                new CombustibleGasType(gasType),
                CombustibleGasType.Deserialize,
                communicator);
        }

        private void UpdateToxicUnits(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            // None is sent when neither button is checked, for example after RefreshToxicUnits
            // found the units unavailable and cleared both.
            var unitchange = SensorInfoSensorUnitKind.None;
            if (rbPpm.Checked)
            {
                unitchange = SensorInfoSensorUnitKind.PPM;
            }
            else if (rbMgm3.Checked)
            {
                unitchange = SensorInfoSensorUnitKind.MGM3;
            }

            // During Update, UpdateCombustibleUnits later sends the toxic unit again with the same
            // radio state.
            api.SetToxicUnit(unitchange, communicator);
        }

        private void RefreshToxicUnits(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            // Both buttons are cleared and disabled first, so a device that reports the unit
            // unavailable leaves the group blank and inert instead of showing stale values.
            rbPpm.Checked = false;
            rbMgm3.Checked = false;
            rbMgm3.Enabled = false;
            rbPpm.Enabled = false;

            bool available;
            SensorInfoSensorUnitKind unitKind;
            // Item1 is the availability flag and Item2 the unit kind; a kind other than PPM or
            // MGM3 leaves both buttons enabled but unchecked.
            var rs = api.GetToxicUnit(communicator);

            available = rs.Item1;
            unitKind = rs.Item2;

            if (available)
            {
                rbMgm3.Enabled = true;
                rbPpm.Enabled = true;

                if (unitKind == SensorInfoSensorUnitKind.PPM)
                {
                    rbPpm.Checked = true;
                    rbMgm3.Checked = false;
                }

                if (unitKind == SensorInfoSensorUnitKind.MGM3)
                {
                    rbPpm.Checked = false;
                    rbMgm3.Checked = true;
                }
            }
        }

        /// <summary>
        /// Matches by enum member name, since that is what the items store; with no match the
        /// current selection stays as it was. Setting SelectedItem raises
        /// comCombGas_SelectedValueChanged, which checks %LEL for any non-methane gas.
        /// </summary>
        private void SetCombustibleItem(CombustibleSensorGasType combustibleGas)
        {
            string s = Enum.GetName(typeof(CombustibleSensorGasType), combustibleGas);
            foreach (object item in comCombGas.Items)
            {
                if (((ComboItem<string>)item).Value.Equals(s))
                {
                    comCombGas.SelectedItem = item;
                    break;
                }
            }
        }

        private void RefreshCombustibleGasType(
            GasDetector detector, 
            ISerialCommunicator communicator, 
            IDeviceApi api)
        {
            if (DeviceRuleHelper.CanChangeCombustibleGasType(detector))
            {
                // RefreshSequence runs this after RefreshCombustibleUnits, so a non-methane gas
                // reported here can override a %CH4 check made there through the selection-change
                // handler.
                var rs = api.CallEx<CombustibleGasType>(
                    CallType.GetCombustibleGasType,
                    new ParameterlessCall(),
                    CombustibleGasType.Deserialize,
                    communicator);

                if (rs.Item1)
                {
                    CombustibleSensorGasType gasType = rs.Item2.GasType;
                    SetCombustibleItem(gasType);
                }
            }
        }

        private void RefreshCombustibleUnits(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            // Only Enabled is reset here. Checked keeps its earlier value when the device reports
            // the unit unavailable or a kind other than LEL or CH4.
            rbLel.Enabled = false;
            rbCh4.Enabled = false;

            var rs = api.GetCombustibleUnit(communicator);
            bool available = rs.Item1;
            SensorInfoSensorUnitKind unitKind = rs.Item2;

            if (available)
            {
                rbLel.Enabled = true;
                rbCh4.Enabled = true;

                if (unitKind == SensorInfoSensorUnitKind.LEL)
                {
                    rbLel.Checked = true;
                }
                else if (unitKind == SensorInfoSensorUnitKind.CH4)
                {
                    rbCh4.Checked = true;
                }
            }
        }

        /// <summary>
        /// Returns None when neither combustible button is checked; the two share a group box, so
        /// at most one is checked.
        /// </summary>
        private SensorInfoSensorUnitKind GetCombustibleUnitTypeChange()
        {
            var unitchange = SensorInfoSensorUnitKind.None;
            if (rbLel.Checked)
            {
                unitchange = SensorInfoSensorUnitKind.LEL;
            }
            else if (rbCh4.Checked)
            {
                unitchange = SensorInfoSensorUnitKind.CH4;
            }
            return unitchange;
        }

        private SensorInfoSensorUnitKind GetToxicUnitTypeChange()
        {
            var unitchange = SensorInfoSensorUnitKind.None;
            if (rbPpm.Checked)
            {
                unitchange = SensorInfoSensorUnitKind.PPM;
            }
            else if (rbMgm3.Checked)
            {
                unitchange = SensorInfoSensorUnitKind.MGM3;
            }
            return unitchange;
        }

        private void UpdateCombustibleUnits(GasDetector currentDetector, ISerialCommunicator communicator, IDeviceApi api)
        {
            // Inside a sequence this check always passes, because VerifyInstrumentOrDie has
            // already thrown FeatureUnavailableException for detectors that fail it.
            if (DeviceRuleHelper.CanChangeSensorUnits(currentDetector))
            {
                var localUnitKind = GetCombustibleUnitTypeChange();
                api.SetCombustibleUnit(localUnitKind, communicator);

                var toxUnitKind = GetToxicUnitTypeChange();
                api.SetToxicUnit(toxUnitKind, communicator);
            }
        }

        /// <summary>
        /// Wired to Click rather than CheckedChanged, so only a user click selects Methane. The
        /// Checked assignment in RefreshCombustibleUnits does not change the gas.
        /// </summary>
        private void rbCh4_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCh4.Checked)
            {
                var s = Enum.GetName(typeof(CombustibleSensorGasType), CombustibleSensorGasType.Methane);
                foreach (object item in comCombGas.Items)
                {
                    if (((ComboItem<string>)item).Value.Equals(s))
                    {
                        comCombGas.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        private void comCombGas_SelectedValueChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including those made in code by SetCombustibleItem
            // and rbCh4_CheckedChanged. Choosing any gas other than Methane forces %LEL.
            var cbox = ((ComboItem<string>)comCombGas.SelectedItem);
            var s = Enum.GetName(typeof(CombustibleSensorGasType), CombustibleSensorGasType.Methane);
            if (!cbox.Value.Equals(s))
            {
                rbLel.Checked = true;
            }
        }

        private void btRefresh_Click(object sender, EventArgs e)
        {
            RefreshSequence();
        }

        private void RefreshSequence()
        {
            // The form is disabled while the device I/O runs on the UI thread. InteractiveSequence
            // catches every exception, so the next line always re-enables it.
            Enabled = false;
            InteractiveSequence(
                false, 
                RefreshToxicUnits, 
                RefreshCombustibleUnits,
                RefreshCombustibleGasType);
            Enabled = true;
        }

        private void btUpdate_Click(object sender, EventArgs e)
        {
            UpdateSequence();
            // Reads the device back after writing, so the controls reflect the values the device
            // actually kept.
            RefreshSequence();
        }

        private void UpdateSequence()
        {
            Enabled = false;
            InteractiveSequence(
                true,
                UpdateToxicUnits,
                UpdateCombustibleCalibrationGas,
                UpdateCombustibleUnits);
            Enabled = true;
        }

        private void InteractiveSequence(
            bool showUpdateSuccessDialog,
            params Action<GasDetector, ISerialCommunicator, IDeviceApi>[] sequence)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Each sequence opens its own adapter and disposes it at the end of the using
                // block. The baud rate is changed before Open.
                using (var communicator = IrAdapter.New())
                {
                    communicator.ChangeBaud(9600);
                    communicator.Open();
                    var api = StellarDeviceBase.GetApi(communicator);

                    var detector = VerifyInstrumentOrDie(communicator, api);
                    // Null means verification already showed a dialog and closed the form.
                    // Returning here skips the success dialog, and finally still restores the
                    // cursor.
                    if (detector == null) return;
                    // Actions run in the given order over one connection. InvokeInstrument handles
                    // UpdateFailedException per action, so later actions still run after one
                    // fails; any other exception skips the rest.
                    foreach (var action in sequence)
                    {
                        InvokeInstrument(action, detector, communicator, api);
                    }
                }

                // The success dialog is shown only for updates, and it still appears when a step
                // reported an UpdateFailedException, since that was handled inside
                // InvokeInstrument.
                if (showUpdateSuccessDialog) DialogHelper.ShowUpdateSuccessDialog(this).Show(this);
            }
            catch(Exception e)
            {
                // Only the exception message is logged before the generic failure dialog is shown.
                Logger.WriteLine(string.Format("Update failed... {0}", e.Message));
                DialogHelper.ShowUpdateFailureDialog(this).Show(this);
            }
            finally
            {
                Cursor.Current = Cursors.Arrow;
            }
        }

        private GasDetector VerifyInstrumentOrDie(ISerialCommunicator communicator, IDeviceApi api)
        {
            GasDetector gasDetector = null;
            try
            {
                
                // The reported model name and revision choose the detector metadata that the later
                // rule checks use.
                var res = api.CallEx<Model>(CallType.GetModelSoftwareVersion, new ParameterlessCall(), Model.Deserialize, communicator);
                var supportedDevice = SupportedDeviceUtility.ToSupportedDevice(res.Item2.Name);

                gasDetector = DetectorMeta.LoadDetector(supportedDevice, res.Item2.Revision);

                CheckFeatureAvailability(gasDetector);
            }
            catch (FeatureUnavailableException)
            {
                // The form is closed while the sequence is still running; the null return tells
                // InteractiveSequence to stop. Exceptions other than these two propagate to its
                // catch.
                gasDetector = null;
                DialogHelper.ShowOptionUnavailableDialog(this).Show(this);
                Close();
            }
            catch (ConnectionFailedException)
            {
                DialogHelper.ShowConnectionRequiredDialog(this).Show(this);
                Close();
            }
            return gasDetector;
        }

        private static void CheckFeatureAvailability(GasDetector detector)
        {
            // Gates the whole window: a detector that cannot change sensor units gets no refresh
            // or update actions at all.
            if (!DeviceRuleHelper.CanChangeSensorUnits(detector))
            {
                throw new FeatureUnavailableException();
            }
        }

        private void InvokeInstrument(Action<GasDetector, ISerialCommunicator, IDeviceApi> action, GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            try
            {
                action.Invoke(detector, communicator, api);
            }
            catch (UpdateFailedException e)
            {
                // The exception's message is shown in an OK box. The return ends only this action,
                // and the sequence goes on to the next.
                string test = e.Message;
                var message = NMessageBoxFactory.GetOkBox(this, test);
                message.Show();
                return;
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Event wiring matters: rbCh4 uses Click, comCombGas uses SelectedValueChanged, and
        /// btClose is the CancelButton, so pressing Esc triggers it.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbCombUnits = new System.Windows.Forms.GroupBox();
            this.comCombGas = new System.Windows.Forms.ComboBox();
            this.rbCh4 = new System.Windows.Forms.RadioButton();
            this.rbLel = new System.Windows.Forms.RadioButton();
            this.gbUnits = new System.Windows.Forms.GroupBox();
            this.rbMgm3 = new System.Windows.Forms.RadioButton();
            this.rbPpm = new System.Windows.Forms.RadioButton();
            this.btUpdate = new System.Windows.Forms.Button();
            this.btRefresh = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.gbCombUnits.SuspendLayout();
            this.gbUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbCombUnits
            // 
            this.gbCombUnits.Controls.Add(this.comCombGas);
            this.gbCombUnits.Controls.Add(this.rbCh4);
            this.gbCombUnits.Controls.Add(this.rbLel);
            this.gbCombUnits.Location = new System.Drawing.Point(16, 16);
            this.gbCombUnits.Margin = new System.Windows.Forms.Padding(4);
            this.gbCombUnits.Name = "gbCombUnits";
            this.gbCombUnits.Padding = new System.Windows.Forms.Padding(4);
            this.gbCombUnits.Size = new System.Drawing.Size(257, 148);
            this.gbCombUnits.TabIndex = 4;
            this.gbCombUnits.TabStop = false;
            this.gbCombUnits.Text = "Sensor Units";
            // 
            // comCombGas
            // 
            this.comCombGas.FormattingEnabled = true;
            this.comCombGas.Location = new System.Drawing.Point(8, 90);
            this.comCombGas.Margin = new System.Windows.Forms.Padding(4);
            this.comCombGas.Name = "comCombGas";
            this.comCombGas.Size = new System.Drawing.Size(240, 25);
            this.comCombGas.TabIndex = 2;
            this.comCombGas.SelectedValueChanged += new System.EventHandler(this.comCombGas_SelectedValueChanged);
            // 
            // rbCh4
            // 
            this.rbCh4.AutoSize = true;
            this.rbCh4.Location = new System.Drawing.Point(8, 55);
            this.rbCh4.Margin = new System.Windows.Forms.Padding(4);
            this.rbCh4.Name = "rbCh4";
            this.rbCh4.Size = new System.Drawing.Size(68, 21);
            this.rbCh4.TabIndex = 1;
            this.rbCh4.TabStop = true;
            this.rbCh4.Text = "%CH4";
            this.rbCh4.UseVisualStyleBackColor = true;
            this.rbCh4.Click += new System.EventHandler(this.rbCh4_CheckedChanged);
            // 
            // rbLel
            // 
            this.rbLel.AutoSize = true;
            this.rbLel.Location = new System.Drawing.Point(8, 25);
            this.rbLel.Margin = new System.Windows.Forms.Padding(4);
            this.rbLel.Name = "rbLel";
            this.rbLel.Size = new System.Drawing.Size(66, 21);
            this.rbLel.TabIndex = 0;
            this.rbLel.TabStop = true;
            this.rbLel.Text = "%LEL";
            this.rbLel.UseVisualStyleBackColor = true;
            // 
            // gbUnits
            // 
            this.gbUnits.Controls.Add(this.rbMgm3);
            this.gbUnits.Controls.Add(this.rbPpm);
            this.gbUnits.Location = new System.Drawing.Point(16, 171);
            this.gbUnits.Margin = new System.Windows.Forms.Padding(4);
            this.gbUnits.Name = "gbUnits";
            this.gbUnits.Padding = new System.Windows.Forms.Padding(4);
            this.gbUnits.Size = new System.Drawing.Size(257, 102);
            this.gbUnits.TabIndex = 3;
            this.gbUnits.TabStop = false;
            this.gbUnits.Text = "Sensor Units";
            // 
            // rbMgm3
            // 
            this.rbMgm3.AutoSize = true;
            this.rbMgm3.Location = new System.Drawing.Point(8, 55);
            this.rbMgm3.Margin = new System.Windows.Forms.Padding(4);
            this.rbMgm3.Name = "rbMgm3";
            this.rbMgm3.Size = new System.Drawing.Size(71, 21);
            this.rbMgm3.TabIndex = 1;
            this.rbMgm3.TabStop = true;
            this.rbMgm3.Text = "mg/m3";
            this.rbMgm3.UseVisualStyleBackColor = true;
            // 
            // rbPpm
            // 
            this.rbPpm.AutoSize = true;
            this.rbPpm.Location = new System.Drawing.Point(8, 25);
            this.rbPpm.Margin = new System.Windows.Forms.Padding(4);
            this.rbPpm.Name = "rbPpm";
            this.rbPpm.Size = new System.Drawing.Size(58, 21);
            this.rbPpm.TabIndex = 0;
            this.rbPpm.TabStop = true;
            this.rbPpm.Text = "PPM";
            this.rbPpm.UseVisualStyleBackColor = true;
            // 
            // btUpdate
            // 
            this.btUpdate.Location = new System.Drawing.Point(16, 281);
            this.btUpdate.Margin = new System.Windows.Forms.Padding(4);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Size = new System.Drawing.Size(257, 37);
            this.btUpdate.TabIndex = 5;
            this.btUpdate.Text = "UPDATE";
            this.btUpdate.UseVisualStyleBackColor = true;
            this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
            // 
            // btRefresh
            // 
            this.btRefresh.Location = new System.Drawing.Point(16, 328);
            this.btRefresh.Margin = new System.Windows.Forms.Padding(4);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Size = new System.Drawing.Size(257, 41);
            this.btRefresh.TabIndex = 6;
            this.btRefresh.Text = "REFRESH";
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
            // 
            // btClose
            // 
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Location = new System.Drawing.Point(16, 377);
            this.btClose.Margin = new System.Windows.Forms.Padding(4);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(257, 37);
            this.btClose.TabIndex = 7;
            this.btClose.Text = "CLOSE";
            this.btClose.UseVisualStyleBackColor = true;
            // 
            // ElronexSensorUnitsPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btClose;
            this.ClientSize = new System.Drawing.Size(284, 435);
            this.CloseButton = false;
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btRefresh);
            this.Controls.Add(this.btUpdate);
            this.Controls.Add(this.gbCombUnits);
            this.Controls.Add(this.gbUnits);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElronexSensorUnitsPicker";
            this.Text = "ElronexSensorUnitsPicker";
            this.Load += new System.EventHandler(this.ElronexSensorUnitsPickerLoad);
            this.gbCombUnits.ResumeLayout(false);
            this.gbCombUnits.PerformLayout();
            this.gbUnits.ResumeLayout(false);
            this.gbUnits.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}

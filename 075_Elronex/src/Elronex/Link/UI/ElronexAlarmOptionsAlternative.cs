/*
 * Reads alarm setpoints, setpoint limits and the three device-wide alarm options from a gas
 * detector over an infrared serial link. It shows one editor per sensor site next to a column of
 * selectable sensor-name labels and writes the user's edits back. Each button handler opens its
 * own adapter at 9600 baud, gets the device API, then reads the site data (GetAlarms or
 * ReadDefaultAlarmData), rebuilds the controls with InitializeUsingDefaultData, and finally sets
 * the option checkboxes with SetAlarmOptions. alarmControls and alarmLabels are index-aligned:
 * label i shows editor i, and selectedIndex carries the chosen sensor across rebuilds.
 * CustomInitialize must succeed before the form is useful, because the editors exist only after a
 * read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Elronex.Detector;
using Elronex.IrDA;
using Elronex.Link.Access;
using Elronex.Link.Controls;
using Elronex.Link.Util;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Primitives;
using Nevron.UI.WinForm.Controls;

using MELVATIA.StellarSeries;
using MELVATIA.StellarSeries.StellarInteraction;

using Elronex.Trace;
using Elronex.Internationalization;


namespace Elronex.Link.UI
{
    public sealed class ElronexAlarmOptionsAlternative : ElronexUI
    {
        #region Variables
        /// <summary>
        /// Created anew on every rebuild; holds all sensor editors stacked at the same spot, and
        /// LabelSelected decides which one is visible.
        /// </summary>
        private BorderedPanel controlPanel;
        /// <summary>
        /// Index of the sensor whose editor is shown; it survives rebuilds, so Refresh keeps the
        /// same sensor selected while that index still exists.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// Detector description used for feature checks, not the serial port; GetAlarms and
        /// ReadDefaultAlarmData overwrite it from the device model, and InitializeUsingDefaultData
        /// overwrites it again with its argument.
        /// </summary>
        private GasDetector currentAdapter;
        /// <summary>
        /// One editor per sensor site, in the order the device lists its sites; position i matches
        /// alarmLabels[i] and that label's ControlIndex.
        /// </summary>
        private readonly List<SensorAlarmsControl> alarmControls;
        private readonly List<SelectableLabel> alarmLabels;
        #endregion

        #region Constructor
        /// <summary>
        /// owner is cast to Form, so any other IWin32Window throws InvalidCastException;
        /// GrowAndShrink auto-sizing lets the form follow the panel sizes set in
        /// InitializeUsingDefaultData.
        /// </summary>
        public ElronexAlarmOptionsAlternative(IWin32Window owner)
        {
            alarmControls = new List<SensorAlarmsControl>();
            alarmLabels = new List<SelectableLabel>();

            Font = ((Form)owner).Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AutoSize = true;

            // Must run before the localized texts below, which replace the designer's English
            // defaults.
            InitializeComponent();

            //localization
            Text = ResourceStrings.GetString("resAlarmSettings");
            btnUpdate.Text = ResourceStrings.GetString("resUpdateSensor");
            btnDefaults.Text = ResourceStrings.GetString("resReadDefaults");
            btnClose.Text = ResourceStrings.GetString("resClose");
            btnRefresh.Text = ResourceStrings.GetString("resRefresh");
            cbAudible.Text = ResourceStrings.GetString("resAudibleAlarm");
            cbVibrating.Text = ResourceStrings.GetString("resVibratingAlarm");
            cbVisual.Text = ResourceStrings.GetString("resVisualAlarm");
        }
        #endregion

        #region Base Class Override
        /// <summary>
        /// Returns true only when the whole read-and-build sequence finished; any exception is
        /// swallowed and false returned, possibly with the controls half rebuilt. The detector
        /// argument ends up back in currentAdapter because InitializeUsingDefaultData stores it
        /// after GetAlarms replaced it.
        /// </summary>
        public override bool CustomInitialize(GasDetector detector)
        {
            currentAdapter = detector;
            Cursor.Current = Cursors.WaitCursor;
            var result = false;

            try
            {
                // The using block disposes the adapter even when a device call throws.
                using (var communicator = IrAdapter.New())
                {
                    // The baud rate is set before Open, the same order every handler here uses.
                    communicator.ChangeBaud(BaudRate.Rate9600);
                    communicator.Open();

                    var api = StellarDeviceBase.GetApi(communicator);

                    List<AlarmData> alarms;
                    List<SensorInfo> sensorInfos;
                    List<AlarmLimits> limits;
                    GetAlarms(out alarms, out sensorInfos, out limits, communicator, api);

                    InitializeUsingDefaultData(detector, alarms, sensorInfos, limits);

                    SetAlarmOptions(communicator, api);

                    result = true;
                }
            }
            catch (Exception) { }
            finally { Cursor.Current = Cursors.Arrow; }

            return result;
        }

        /// <summary>
        /// Editors are all placed at (4,4) inside controlPanel, so they overlap. The return adds 8
        /// for a 4-pixel margin above and below: a 200-pixel editor gives 208. DataChanged is
        /// assigned after the editor's CustomInitialize, so this value is the one in force when the
        /// form shows; InitializeUsingDefaultData passes true, so every sensor counts as changed
        /// for the next Update.
        /// </summary>
        private int CreateSensorAlarmsControl(GasSensor sensor, bool initialDirtyState)
        {
            var alarmControl = new SensorAlarmsControl(this) { Font = Font, Location = new Point(4, 4) };
            controlPanel.Controls.Add(alarmControl);

            alarmControl.CustomInitialize(sensor, currentAdapter);
            alarmControl.DataChanged = initialDirtyState;

            alarmControls.Add(alarmControl);
            return alarmControl.Height + 8;
        }

        /// <summary>
        /// Splits sensorNamePanel's height evenly by alarmControls.Count, so it needs every editor
        /// created first, and zero editors would divide by zero. Example: height 208 with 4 sensors
        /// gives labels 52 pixels tall, and label 2 starts at y = 104; integer division leaves any
        /// remainder pixels empty at the bottom.
        /// </summary>
        private void CreateSensorLabelControl(GasSensor sensor, int index)
        {
            var sensorNameLabel = new SelectableLabel(SystemColors.Highlight,
                                                      SystemColors.HotTrack,
                                                      BackColor,
                                                      BackColor,
                                                      new Font(Font, FontStyle.Bold),
                                                      new Pen(Color.Black, 3))
                                      {
                                          ControlIndex = index,
                                          Location = new Point(0, (sensorNamePanel.Height/alarmControls.Count)*index),
                                          Text = sensor.SensorInfo.CellTypeName,
                                          Size =
                                              new Size(sensorNamePanel.Width, sensorNamePanel.Height/alarmControls.Count),
                                          TabStop = true
                                      };
            // Detached again in RemoveOldControls before the list is cleared.
            sensorNameLabel.Selected += LabelSelected;
            sensorNamePanel.Controls.Add(sensorNameLabel);
            alarmLabels.Add(sensorNameLabel);
        }

        /// <summary>
        /// Clearing panelAlarmsParent also removes sensorNamePanel along with the old controlPanel,
        /// so the name panel is added back at the end.
        /// </summary>
        private void RemoveOldControls()
        {
            foreach (var label in alarmLabels) { label.Selected -= LabelSelected; }
            alarmLabels.Clear();
            alarmControls.Clear();
            sensorNamePanel.Controls.Clear();
            panelAlarmsParent.Controls.Clear();
            panelAlarmsParent.Controls.Add(sensorNamePanel);
        }

        /// <summary>
        /// All three boxes are first reset with both flags false, so a detector without alarm
        /// options, or a device reply with no payload, leaves them that way. The detector check
        /// reads currentAdapter, so this runs after InitializeUsingDefaultData has set it.
        /// </summary>
        private void SetAlarmOptions(ISerialCommunicator adapter, IDeviceApi api)
        {
            var controlHelper = new ConfigurationUserInterfaceHelper();
            controlHelper.SetCheckBox(false, false, cbAudible);
            controlHelper.SetCheckBox(false, false, cbVibrating);
            controlHelper.SetCheckBox(false, false, cbVisual);


            if (this.currentAdapter.HasAlarmOptions())
            {
                // Item2 is the deserialized reply; a null reply is treated as unavailable.
                var options = api.CallEx(CallType.GetAlarmOptions, new ParameterlessCall(),
                                            AlarmOptions.Deserialize, adapter).Item2;

                if (options != null)
                {
                    var vibrate = options.Vibrate.GetBool();
                    var horn = options.Horn.GetBool();
                    var led = options.Led.GetBool();

                    controlHelper.SetCheckBox(true, vibrate, cbVibrating);
                    controlHelper.SetCheckBox(true, horn, cbAudible);
                    controlHelper.SetCheckBox(true, led, cbVisual);
                }
            }
        }
        #endregion

        #region Callbacks
        private void CloseButtonClicked(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads the factory defaults for every site and rebuilds the editors, all marked changed.
        /// Nothing goes to the device until Update is pressed, which then writes these defaults.
        /// </summary>
        private void ReadDefaultsClicked(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (var communicator = IrAdapter.New())
                {
                    communicator.ChangeBaud(BaudRate.Rate9600);
                    communicator.Open();

                    var api = StellarDeviceBase.GetApi(communicator);

                    var modelInfo = api.CallEx(CallType.GetModelSoftwareVersion,
                        new ParameterlessCall(), Model.Deserialize, communicator);


                    // The model name the device reports maps to a supported device, and together
                    // with the revision it loads the detector description.
                    var device = global::Elronex.Detector.SupportedDeviceUtility.ToSupportedDevice(modelInfo.Item2.Name);
                    var detector = DetectorMeta.LoadDetector(device, modelInfo.Item2.Revision);

                    // Get default alarm data from device
                    List<AlarmData> alarms;
                    List<SensorInfo> sensorInfos;
                    List<AlarmLimits> limits;
                    ReadDefaultAlarmData(out alarms, out sensorInfos, out limits, communicator, api);

                    InitializeUsingDefaultData(detector, alarms, sensorInfos, limits);

                    SetAlarmOptions(communicator, api);
                }
            }
            catch (Exception)
            {
                // Any failure, including a parse or data error, is reported as a connection
                // failure.
                DialogHelper.ShowFailureToConnectDialog(this).Show(this);
            }
            finally { Cursor.Current = Cursors.Arrow; }
        }

        /// <summary>
        /// Every editor is validated before the link opens, so one invalid editor means nothing is
        /// written. Setpoints are written before options, then the form reloads from the device.
        /// ReloadSettings handles its own exceptions, so failures there never reach this catch.
        /// </summary>
        private void UpdateClicked(object sender, EventArgs e)
        {
            foreach (var alarmControl in alarmControls)
            {
                if (!alarmControl.CheckValid()) { return; }
            }

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                using (var communicator = IrAdapter.New())
                {
                    communicator.ChangeBaud(BaudRate.Rate9600);
                    communicator.Open();

                    var api = StellarDeviceBase.GetApi(communicator);

                    var modelInfo = api.CallEx(CallType.GetModelSoftwareVersion,
                        new ParameterlessCall(), Model.Deserialize, communicator);


                    var device = global::Elronex.Detector.SupportedDeviceUtility.ToSupportedDevice(modelInfo.Item2.Name);
                    var detector = DetectorMeta.LoadDetector(device, modelInfo.Item2.Revision);

                    CommitAlarmSetPoints(detector, communicator, api);
                    CommitAlarmOptions(detector, communicator, api);

                    // Rebuilds the editors from what the device now holds, which resets every
                    // editor's changed flag to true.
                    ReloadSettings(communicator);
                }
                // Shown after the using block has closed the adapter.
                DialogHelper.ShowUpdateSuccessDialog(this).Show(this);
            }
            catch (Exception)
            {
                DialogHelper.ShowFailureToConnectDialog(this).Show(this);
            }
            finally { Cursor.Current = Cursors.Arrow; }
        }

        /// <summary>
        /// Only ChangeBaud and Open can throw here in practice, because ReloadSettings catches its
        /// own errors. ConnectionFailedException is caught before the general case, and both show
        /// the same dialog; only the general case is logged.
        /// </summary>
        private void RefreshClicked(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (var communicator = IrAdapter.New())
                {
                    communicator.ChangeBaud(BaudRate.Rate9600);
                    communicator.Open();

                    ReloadSettings(communicator);
                }
            }
            catch (ConnectionFailedException) { DialogHelper.ShowConnectionRequiredDialog(this).Show(this); }
            catch (Exception ex)
            {
                Logger.WriteLine(string.Format("Reload Failure... {0}", ex));
                DialogHelper.ShowConnectionRequiredDialog(this).Show(this);
            }
            finally { Cursor.Current = Cursors.Arrow; }
        }

        /// <summary>
        /// Shows the editor whose index equals the sender's ControlIndex, hides the rest and
        /// unselects their labels. The selected label's vertical band goes to SetNonDrawArea:
        /// height 208 with 4 labels and i = 1 gives 52 to 104.
        /// </summary>
        private void LabelSelected(object sender, EventArgs e)
        {
            var selectedLabel = (SelectableLabel)sender;
            for (var i = 0; i < alarmControls.Count; i++)
            {
                if (i == selectedLabel.ControlIndex)
                {
                    selectedIndex = i;
                    alarmControls[i].Visible = true;
                    var startHeight = (sensorNamePanel.Height / alarmLabels.Count) * i;
                    var endHeight = (sensorNamePanel.Height / alarmLabels.Count) * (i + 1);
                    controlPanel.SetNonDrawArea(startHeight, endHeight);
                }
                else
                {
                    alarmControls[i].Visible = false;
                    // The bound check keeps indexing inside alarmLabels if it has fewer entries
                    // than alarmControls.
                    if (i < alarmLabels.Count) alarmLabels[i].UnSelect();
                }
            }
        }
        #endregion

        #region Helper Methods
        
        /// <summary>
        /// Reads the current setpoints. The site list is the device's Sites value split on commas,
        /// so "1,2,4" gives sites 1, 2 and 4, each cast to a byte; a non-numeric entry makes
        /// Int32.Parse throw and ends the read. For each site, three calls append to the three
        /// lists in step, keeping them index-aligned.
        /// </summary>
        private void GetAlarms(out List<AlarmData> alarms, out List<SensorInfo> sensorInfos, out List<AlarmLimits> limits,
            ISerialCommunicator adapter, IDeviceApi api)
        {
            alarms = new List<AlarmData>();
            sensorInfos = new List<SensorInfo>();
            limits = new List<AlarmLimits>();
            
            var siteResult = api.CallEx(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(),
                                        InstrumentInfo.Deserialize, adapter);
            var info = siteResult.Item2;
            var strings = info.Sites.ToString().Split(',');
            var sites = new List<int>();

            foreach (var s in strings)
            {
                sites.Add(Int32.Parse(s));
            }

            // 가자드 타입을 확보한다
            var modelInfo = api.CallEx(CallType.GetModelSoftwareVersion, 
                new ParameterlessCall(), Model.Deserialize, adapter);
            // Replaces currentAdapter with the detector matching the connected device's model and
            // revision.
            currentAdapter = DetectorMeta.LoadDetector(
                    global::Elronex.Detector.SupportedDeviceUtility.ToSupportedDevice(modelInfo.Item2.Name), modelInfo.Item2.Revision);
            
            foreach (var site in sites)
            {
                var sensorSite = new SensorSite((byte)site);

                var alarmResult = api.CallEx(CallType.GetAlarmSetpoints, sensorSite,
                                                AlarmData.Deserialize, adapter);
                var datum = alarmResult.Item2;
                alarms.Add(datum);


                var sensorInfoResult = api.CallEx(CallType.GetSensorBasicInfo, sensorSite,
                                                    SensorInfo.Deserialize, adapter);
                var sensorInfo = sensorInfoResult.Item2;
                sensorInfos.Add(sensorInfo);

                var limitResult = api.CallEx(CallType.GetAlarmSetpointLimits, sensorSite,
                                                AlarmLimits.Deserialize, adapter);
                if (limitResult.Item1)
                {
                    var limit = limitResult.Item2;
                    limits.Add(limit);
                }
                else
                {
                    // A failed limits read still appends null, so limits[i] keeps lining up with
                    // alarms[i] and sensorInfos[i].
                    limits.Add(null);
                }
            }
        }

         /// <summary>
         /// Works like GetAlarms step for step, except that it asks each site for its default alarm
         /// data instead of its current setpoints.
         /// </summary>
         private void ReadDefaultAlarmData(out List<AlarmData> alarms, out List<SensorInfo> sensorInfos, out List<AlarmLimits> limits,
            ISerialCommunicator adapter, IDeviceApi api)
        {
            alarms = new List<AlarmData>();
            sensorInfos = new List<SensorInfo>();
            limits = new List<AlarmLimits>();

            var siteResult = api.CallEx(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(),
                                        InstrumentInfo.Deserialize, adapter);
            var info = siteResult.Item2;
            var strings = info.Sites.ToString().Split(',');
            var sites = new List<int>();

            foreach (var s in strings)
            {
                sites.Add(Int32.Parse(s));
            }

            var modelInfo = api.CallEx(CallType.GetModelSoftwareVersion,
                new ParameterlessCall(), Model.Deserialize, communicator: adapter);
            this.currentAdapter =
                DetectorMeta.LoadDetector(global::Elronex.Detector.SupportedDeviceUtility.ToSupportedDevice(modelInfo.Item2.Name), modelInfo.Item2.Revision);
            
            foreach (var site in sites)
            {
                var sensorSite = new SensorSite((byte)site);

                var alarmResult = api.CallEx(CallType.GetAlarmDefaults, sensorSite, 
                                             AlarmData.Deserialize, communicator: adapter);
                var datum = alarmResult.Item2;
                alarms.Add(datum);


                var sensorInfoResult = api.CallEx(CallType.GetSensorBasicInfo, sensorSite,
                                                  SensorInfo.Deserialize, communicator: adapter);
                var sensorInfo = sensorInfoResult.Item2;
                sensorInfos.Add(sensorInfo);

                var limitResult = api.CallEx(CallType.GetAlarmSetpointLimits, sensorSite,
                                                AlarmLimits.Deserialize, communicator: adapter);
                if (limitResult.Item1)
                {
                    var limit = limitResult.Item2;
                    limits.Add(limit);
                }
                else
                {
                    limits.Add(null);
                }
            }
        }

     
        /// <summary>
        /// Rebuilds the whole alarm area. Order matters: clear the old controls, create
        /// controlPanel to the right of the name column, create the editors, size both panels to
        /// the tallest editor, then create the labels, which need that final height and count. An
        /// empty alarms list throws at alarmControls[0], and sinfo and limits must be at least as
        /// long as alarms.
        /// </summary>
        private void InitializeUsingDefaultData(GasDetector detector, List<AlarmData> alarms, List<SensorInfo> sinfo, List<AlarmLimits> limits)
        {
            currentAdapter = detector;
            RemoveOldControls();

            controlPanel = new BorderedPanel(new Pen(Color.Black, 3))
            {
                Location = new Point(sensorNamePanel.Width, 3),
                Size = new Size()
            };
            panelAlarmsParent.Controls.Add(controlPanel);


            var height = 0;
            for (int i = 0; i < alarms.Count; ++i)
            {
                var controlHeight = CreateSensorAlarmsControl(new GasSensor(sinfo[i],
                                alarms[i], (CalibrationInfo)null, limits[i]), true);
                // Keeps the tallest editor height: editors of 208 and 240 give 240.
                if (height < controlHeight) height = controlHeight;
            }
            controlPanel.Size = new Size(alarmControls[0].Width + 8, height);
            sensorNamePanel.Size = new Size(sensorNamePanel.Width, height);

            for (int i = 0; i < alarms.Count; ++i)
            {
                // These GasSensor objects carry no limits because the label reads only the
                // sensor's cell type name.
                CreateSensorLabelControl(new GasSensor(sinfo[i], alarms[i], (CalibrationInfo)null), i);
            }


            // Restores the previous selection when it is still in range, otherwise selects the
            // first label; with no labels nothing is selected.
            if (alarmLabels.Count > selectedIndex) alarmLabels[selectedIndex].Select();
            else if (alarmLabels.Count > 0) alarmLabels[0].Select();


            // Width is the name column plus the editor panel plus 10: 213 + 300 + 10 = 523. The
            // button area is then moved to sit right below it.
            panelAlarmsParent.Size = new Size(sensorNamePanel.Width + controlPanel.Width + 10, sensorNamePanel.Height + 15);
            panelOtherControls.Location = new Point(0, panelAlarmsParent.Height);
        }
        
        /// <summary>
        /// Reads the device's current options first, so only the three flags change and every other
        /// field goes back as read. A null reply throws at the first assignment, which
        /// UpdateClicked reports as a connection failure. The checkboxes are then set from the
        /// object that was sent, not from the set call's reply.
        /// </summary>
        private void CommitAlarmOptions(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            if (!detector.HasAlarmOptions()) return;

            var options = api.CallEx(CallType.GetAlarmOptions, new ParameterlessCall(),
                                     AlarmOptions.Deserialize, communicator).Item2;

            options.Vibrate = cbVibrating.Checked.FromBool();
            options.Horn = cbAudible.Checked.FromBool();
            options.Led = cbVisual.Checked.FromBool();

            api.CallEx(CallType.SetAlarmOptions, options, AlarmOptions.Deserialize, communicator);

            cbVibrating.Checked = options.Vibrate.GetBool();
            cbAudible.Checked = options.Horn.GetBool();
            cbVisual.Checked = options.Led.GetBool();
        }

        /// <summary>
        /// Only editors with DataChanged set are written. When the device echoes the stored data
        /// back, that echo is loaded into the editor; a null echo leaves the editor unchanged.
        /// </summary>
        private void CommitAlarmSetPoints(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            foreach (var alarmControl in alarmControls)
            {
                if (alarmControl.DataChanged)
                {
                    var alarmData = CreateAlarmData(alarmControl, detector);
                    var returnedItem = api.CallEx(CallType.SetAlarmSetpoints, alarmData,
                                                  AlarmData.Deserialize, communicator).Item2;
                    if (returnedItem != null)
                    {
                        alarmControl.ReLoadAlarmData(detector, returnedItem);
                    }
                }
            }
        }


        /// <summary>
        /// Builds four alarms from editor slots 1 to 4 in that order. The payload type depends on
        /// the detector rule helper: a plain AlarmData when the helper does not match, and the
        /// other payload type with the same four alarms when it does.
        /// </summary>
        private IStellarSerializable CreateAlarmData(SensorAlarmsControl alarmControl, GasDetector detector)
        {
            if (!DeviceRuleHelper.IsAltairOrAltPro(detector))
            {
                return new AlarmData(alarmControl.Sensor.Site,
                          new Alarm(alarmControl.AlarmType1, alarmControl.Enable1, alarmControl.Latch1, alarmControl.AlarmThreshold1),
                          new Alarm(alarmControl.AlarmType2, alarmControl.Enable2, alarmControl.Latch2, alarmControl.AlarmThreshold2),
                          new Alarm(alarmControl.AlarmType3, alarmControl.Enable3, alarmControl.Latch3, alarmControl.AlarmThreshold3),
                          new Alarm(alarmControl.AlarmType4, alarmControl.Enable4, alarmControl.Latch4, alarmControl.AlarmThreshold4)
                          );
                
            }

            return new AltairProAlarmData(alarmControl.Sensor.Site,
                            new Alarm(alarmControl.AlarmType1, alarmControl.Enable1, alarmControl.Latch1, alarmControl.AlarmThreshold1),
                            new Alarm(alarmControl.AlarmType2, alarmControl.Enable2, alarmControl.Latch2, alarmControl.AlarmThreshold2),
                            new Alarm(alarmControl.AlarmType3, alarmControl.Enable3, alarmControl.Latch3, alarmControl.AlarmThreshold3),
                            new Alarm(alarmControl.AlarmType4, alarmControl.Enable4, alarmControl.Latch4, alarmControl.AlarmThreshold4)
                            );
        }


        /// <summary>
        /// Uses the caller's already opened communicator. Unlike CustomInitialize, it passes the
        /// device-derived detector to InitializeUsingDefaultData. It catches and reports its own
        /// errors, so callers never see them.
        /// </summary>
        private void ReloadSettings(ISerialCommunicator communicator)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var api = StellarDeviceBase.GetApi(communicator);

                var modelInfo = api.CallEx(CallType.GetModelSoftwareVersion,
                new ParameterlessCall(), Model.Deserialize, communicator);


                var device = global::Elronex.Detector.SupportedDeviceUtility.ToSupportedDevice(modelInfo.Item2.Name);
                var detector = DetectorMeta.LoadDetector(device, modelInfo.Item2.Revision);


                List<AlarmData> alarms;
                List<SensorInfo> sensorInfos;
                List<AlarmLimits> limits;
                GetAlarms(out alarms, out sensorInfos, out limits, communicator, api);

                InitializeUsingDefaultData(detector, alarms, sensorInfos, limits);

                SetAlarmOptions(communicator, api);
            }
            catch (ConnectionFailedException) { DialogHelper.ShowConnectionRequiredDialog(this).Show(this); }
            catch (Exception ex)
            {
                Logger.WriteLine(string.Format("Reload Failure... {0}", ex));
                DialogHelper.ShowConnectionRequiredDialog(this).Show(this);
            }
            finally { Cursor.Current = Cursors.Arrow; }
        }
        #endregion

        #region Windows Form Designer generated code

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructor replaces these texts with localized ones, and
        /// InitializeUsingDefaultData later resizes panelAlarmsParent and moves panelOtherControls.
        /// btnClose has DialogResult Cancel and is the form's CancelButton, so Escape closes the
        /// form.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelOtherControls = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new Nevron.UI.WinForm.Controls.NButton();
            this.btnDefaults = new Nevron.UI.WinForm.Controls.NButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cbVibrating = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.cbAudible = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.cbVisual = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRefresh = new Nevron.UI.WinForm.Controls.NButton();
            this.btnUpdate = new Nevron.UI.WinForm.Controls.NButton();
            this.panelAlarmsParent = new System.Windows.Forms.Panel();
            this.sensorNamePanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.nButton1 = new Nevron.UI.WinForm.Controls.NButton();
            this.nButton2 = new Nevron.UI.WinForm.Controls.NButton();
            this.panelOtherControls.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelAlarmsParent.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelOtherControls
            // 
            this.panelOtherControls.Controls.Add(this.tableLayoutPanel4);
            this.panelOtherControls.Controls.Add(this.tableLayoutPanel2);
            this.panelOtherControls.Controls.Add(this.tableLayoutPanel1);
            this.panelOtherControls.Location = new System.Drawing.Point(0, 118);
            this.panelOtherControls.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelOtherControls.Name = "panelOtherControls";
            this.panelOtherControls.Size = new System.Drawing.Size(689, 183);
            this.panelOtherControls.TabIndex = 4;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.Controls.Add(this.btnClose, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnDefaults, 0, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 111);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(689, 67);
            this.tableLayoutPanel4.TabIndex = 4;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.Location = new System.Drawing.Point(364, 13);
            this.btnClose.Margin = new System.Windows.Forms.Padding(20, 13, 20, 20);
            this.btnClose.Name = "btnClose";
            this.btnClose.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btnClose.Size = new System.Drawing.Size(305, 34);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.CloseButtonClicked);
            // 
            // btnDefaults
            // 
            this.btnDefaults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDefaults.Location = new System.Drawing.Point(20, 13);
            this.btnDefaults.Margin = new System.Windows.Forms.Padding(20, 13, 20, 20);
            this.btnDefaults.Name = "btnDefaults";
            this.btnDefaults.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btnDefaults.Size = new System.Drawing.Size(304, 34);
            this.btnDefaults.TabIndex = 8;
            this.btnDefaults.Text = "Defaults";
            this.btnDefaults.UseVisualStyleBackColor = false;
            this.btnDefaults.Click += new System.EventHandler(this.ReadDefaultsClicked);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.Controls.Add(this.cbVibrating, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbAudible, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbVisual, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(689, 43);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // cbVibrating
            // 
            this.cbVibrating.AutoSize = true;
            this.cbVibrating.ButtonProperties.BorderOffset = 2;
            this.cbVibrating.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbVibrating.Location = new System.Drawing.Point(466, 8);
            this.cbVibrating.Margin = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this.cbVibrating.Name = "cbVibrating";
            this.cbVibrating.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.cbVibrating.Size = new System.Drawing.Size(215, 27);
            this.cbVibrating.TabIndex = 2;
            this.cbVibrating.Text = "Vibrate Alarm";
            this.cbVibrating.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbAudible
            // 
            this.cbAudible.AutoSize = true;
            this.cbAudible.ButtonProperties.BorderOffset = 2;
            this.cbAudible.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbAudible.Location = new System.Drawing.Point(237, 8);
            this.cbAudible.Margin = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this.cbAudible.Name = "cbAudible";
            this.cbAudible.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.cbAudible.Size = new System.Drawing.Size(214, 27);
            this.cbAudible.TabIndex = 1;
            this.cbAudible.Text = "Audible Alarm";
            this.cbAudible.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbVisual
            // 
            this.cbVisual.AutoSize = true;
            this.cbVisual.ButtonProperties.BorderOffset = 2;
            this.cbVisual.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbVisual.Location = new System.Drawing.Point(8, 8);
            this.cbVisual.Margin = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this.cbVisual.Name = "cbVisual";
            this.cbVisual.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.cbVisual.Size = new System.Drawing.Size(214, 27);
            this.cbVisual.TabIndex = 0;
            this.cbVisual.Text = "Visual Alarm";
            this.cbVisual.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.btnRefresh, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnUpdate, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 44);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(689, 67);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRefresh.Location = new System.Drawing.Point(364, 13);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(20, 13, 20, 20);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btnRefresh.Size = new System.Drawing.Size(305, 34);
            this.btnRefresh.TabIndex = 9;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.RefreshClicked);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnUpdate.Location = new System.Drawing.Point(20, 13);
            this.btnUpdate.Margin = new System.Windows.Forms.Padding(20, 13, 20, 20);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btnUpdate.Size = new System.Drawing.Size(304, 34);
            this.btnUpdate.TabIndex = 7;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = false;
            this.btnUpdate.Click += new System.EventHandler(this.UpdateClicked);
            // 
            // panelAlarmsParent
            // 
            this.panelAlarmsParent.Controls.Add(this.sensorNamePanel);
            this.panelAlarmsParent.Location = new System.Drawing.Point(0, 0);
            this.panelAlarmsParent.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelAlarmsParent.Name = "panelAlarmsParent";
            this.panelAlarmsParent.Size = new System.Drawing.Size(267, 69);
            this.panelAlarmsParent.TabIndex = 5;
            // 
            // sensorNamePanel
            // 
            this.sensorNamePanel.ForeColor = System.Drawing.Color.Black;
            this.sensorNamePanel.Location = new System.Drawing.Point(3, 3);
            this.sensorNamePanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.sensorNamePanel.Name = "sensorNamePanel";
            this.sensorNamePanel.Size = new System.Drawing.Size(213, 27);
            this.sensorNamePanel.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.Controls.Add(this.nButton1, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // nButton1
            // 
            this.nButton1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nButton1.Location = new System.Drawing.Point(15, 15);
            this.nButton1.Margin = new System.Windows.Forms.Padding(15);
            this.nButton1.Name = "nButton1";
            this.nButton1.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nButton1.Size = new System.Drawing.Size(20, 70);
            this.nButton1.TabIndex = 5;
            this.nButton1.Text = "Refresh";
            this.nButton1.UseVisualStyleBackColor = false;
            // 
            // nButton2
            // 
            this.nButton2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nButton2.Location = new System.Drawing.Point(402, 15);
            this.nButton2.Margin = new System.Windows.Forms.Padding(15);
            this.nButton2.Name = "nButton2";
            this.nButton2.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nButton2.Size = new System.Drawing.Size(100, 21);
            this.nButton2.TabIndex = 6;
            this.nButton2.Text = "Close";
            this.nButton2.UseVisualStyleBackColor = false;
            // 
            // ElronexAlarmOptionsAlternative
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(991, 454);
            this.Controls.Add(this.panelAlarmsParent);
            this.Controls.Add(this.panelOtherControls);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ElronexAlarmOptionsAlternative";
            this.panelOtherControls.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelAlarmsParent.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel panelOtherControls;
        private TableLayoutPanel tableLayoutPanel2;
        private NCheckBox cbVibrating;
        private NCheckBox cbAudible;
        private NCheckBox cbVisual;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Holds sensorNamePanel and the current controlPanel; RemoveOldControls empties it on
        /// every rebuild and puts the name panel back.
        /// </summary>
        private Panel panelAlarmsParent;
        /// <summary>
        /// Its height is set to the tallest editor, then split evenly among the sensor labels.
        /// </summary>
        private Panel sensorNamePanel;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel3;
        private NButton nButton1;
        private NButton nButton2;
        private NButton btnClose;
        private NButton btnDefaults;
        private NButton btnRefresh;
        private NButton btnUpdate;
    }
}

/*
 * Reads and writes the settings of one instrument through an infrared adapter and shows them in
 * the form's controls. Loading the form and pressing Refresh run RefreshFromInstrument. It opens a
 * new adapter at 9600 baud and calls each Refresh method in turn with the same communicator and
 * device API; each one makes a get call and copies the answer into controls. Pressing Update runs
 * UpdateDevice, which opens its own adapter, runs the updateActions list in order (each step
 * builds a request from the controls and makes a set call), then reads the device again. Both
 * paths hold syncLock and show a wait cursor while the adapter is open. Failed writes are only
 * logged, whereas failed reads are gathered into a message shown to the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELVATIA.StellarSeries;
using Elronex.IrDA;
using Elronex.Link.Elronex.Stellar.Data;
using Elronex.Link.Util;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Primitives;
using Elronex.Internationalization;
using DialogHelper = Elronex.Link.Util.DialogHelper;
using Logger = Elronex.Trace.Logger;
using System.Text;

namespace Elronex.Link.UI
{
    // ReSharper disable InconsistentNaming
    public partial class A2XConfig : ElronexUI
    {
        // ReSharper enable InconsistentNaming
        // ReSharper disable CloseBraceMustBeFollowedByLineBreak
        // ReSharper disable MapIsUnreachable
        // ReSharper disable RedundantEmptyFinallyBlock
        private readonly ConfigurationUserInterfaceHelper uiHelper;
        /// <summary>
        /// Ordered write steps run by UpdateDevice. The connection check sits first so that a wrong
        /// model throws before any setting is written.
        /// </summary>
        private readonly List<Action<ISerialCommunicator, IDeviceApi>> updateActions;
        /// <summary>
        /// Held by UpdateDevice and RefreshFromInstrument for as long as an adapter is open, so two
        /// passes on different threads cannot use the link at the same time.
        /// </summary>
        private readonly object syncLock = new object();

        #region Constructors

        /// <summary>
        /// SetUiText writes to labels and combo boxes that InitializeComponent creates, so it must
        /// follow it. The write order is fixed only after the controls are ready.
        /// </summary>
        public A2XConfig()
        {
            // must be first or things will fail anon!
            InitializeComponent();

            this.uiHelper = new ConfigurationUserInterfaceHelper();

            SetUiText();

            // List order is the order of set calls on the device: calibration due, general
            // options, backlight, periodic log, the three labels, then UI pages.
            this.updateActions = new List<Action<ISerialCommunicator, IDeviceApi>>
                                      {
                                          this.EnsureThatCurrentInstrumentIsConnected,
                                          this.UpdateCalDue,
                                          this.UpdateGeneralOptions,
                                          this.UpdateBacklight,
                                          this.UpdatePeriodicOptions,
                                          this.UpdateName,
                                          this.UpdateDepartment,
                                          this.UpdateCompany,
                                          this.UpdateUiPages
                                      };
        }

        /// <summary>
        /// Fills every control from the device before the form is first shown. An exception other
        /// than UpdateFailedException raised by a read propagates out of this handler.
        /// </summary>
        private void ElronexDetectorConfigLoad(object sender, EventArgs e)
        {
            RefreshFromInstrument();
        }


        #endregion

        /// <summary>
        /// Replaces the designer's placeholder text, including the ## marked checkbox captions,
        /// with localized strings and rebuilds both combo item lists.
        /// </summary>
        private void SetUiText()
        {
            this.Text = ResourceStrings.GetString("resInstrumentSetup");

            lbName.Text = ResourceStrings.GetString("resName");
            lbCompany.Text = ResourceStrings.GetString("resCompany");
            lbDepartment.Text = ResourceStrings.GetString("resDepartment");

            cbFreshAir.Text = ResourceStrings.GetString("resFreshAirSetup");
            cbFlowTest.Text = ResourceStrings.GetString("FLOW_TEST_ENABLED");
            cbAutoOff.Text = ResourceStrings.GetString("AUTO_SLEEP_MODE");
            cbLed.Text = ResourceStrings.GetString("resConfidenceLed");

            cbCalDue.Text = ResourceStrings.GetString("resCalDue");
            cbAverage.Text = ResourceStrings.GetString("resAverage");
            cbPeak.Text = ResourceStrings.GetString("resPeak");

            gbBacklight.Text = ResourceStrings.GetString("resBacklight");
            gbCalibration.Text = ResourceStrings.GetString("resCalibration");
            gbLabel.Text = ResourceStrings.GetString("resLabel");
            gbPeriodic.Text = ResourceStrings.GetString("resPeriodicLog");

            btUpdate.Text = ResourceStrings.GetString("resUpdate");
            btClose.Text = ResourceStrings.GetString("resClose");
            btRefresh.Text = ResourceStrings.GetString("resRefresh");

            #region Backlight
            // Clearing first keeps a repeated call from duplicating the entries.
            if (comBacklight.Items.Count != 0)
                comBacklight.Items.Clear();

            // Each item pairs a display label with the value that UpdateBacklight passes to
            // BacklightOptions. Only the labels are localized; the values stay fixed.
            comBacklight.Items.Add(ComboItem.New(string.Format("{0}", ResourceStrings.GetString("resOff")), 0));
            comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 10, ResourceStrings.GetString("resSS")), 110));
            comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 30, ResourceStrings.GetString("resSS")), 130));
            comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 1, ResourceStrings.GetString("resMM")), 1));
            comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 3, ResourceStrings.GetString("resMM")), 3));
            comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 5, ResourceStrings.GetString("resMM")), 5));
            comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 10, ResourceStrings.GetString("resMM")), 10));
            comBacklight.Items.Add(ComboItem.New(string.Format("{0}", ResourceStrings.GetString("resOn")), 249));

            #endregion
            #region Periodic
            if (comPeriodic.Items.Count != 0)
                comPeriodic.Items.Clear();

            // ComPeriodicSelectedIndexChanged compares these values, not the labels. Value 4
            // belongs to the one-minute entry, the only entry that lets Average stay checked.
            comPeriodic.Items.Add(ComboItem.New(string.Format("{0}", ResourceStrings.GetString("resOff")), 0));
            comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 15, ResourceStrings.GetString("resSS")), 1));
            comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 30, ResourceStrings.GetString("resSS")), 2));
            comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 1, ResourceStrings.GetString("resMM")), 4));
            comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 3, ResourceStrings.GetString("resMM")), 12));
            comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 5, ResourceStrings.GetString("resMM")), 20));
            comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 10, ResourceStrings.GetString("resMM")), 40));
            comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 15, ResourceStrings.GetString("resMM")), 60));
            #endregion

            // The model name is fixed text and is not read from the device.
            detectorLabel.Text = "Altair 2X";
        }

        private void CloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes the form to the device, then reads everything back so the controls show what the
        /// device stored; labels, for example, come back trimmed and upper-cased. A failed write
        /// shows only the failure dialog and skips the read-back. A read-back with errors shows
        /// those errors instead of the success message.
        /// </summary>
        private void UpdateClick(object sender, EventArgs e)
        {

            var success = this.UpdateDevice();

            if (!success)
            {
                DialogHelper.ShowUpdateFailureDialog(this).Show(this);
            }
            else
            {
                var refreshErrors = this.RefreshFromInstrument();

                if (refreshErrors.Length != 0)
                    DialogHelper.ShowErrorDetail(this, refreshErrors.ToString()).Show(this);
                else
                    DialogHelper.ShowUpdateSuccessDialog(this).Show(this);
            }
        }

        /// <summary>
        /// Reads all settings again. A dialog appears only when at least one read reported an
        /// error.
        /// </summary>
        private void RefreshClick(object sender, EventArgs e)
        {
            var refreshErrors = this.RefreshFromInstrument();
            if (refreshErrors.Length != 0)
            {
                DialogHelper.ShowErrorDetail(this, refreshErrors.ToString()).Show(this);
                return;
            }
        }

        /// <summary>
        /// Returns true only when every update action ran without throwing. Any exception, such as
        /// InvalidDeviceException from the model check or an adapter error, stops the remaining
        /// actions and gives false. Set calls that merely report failure are logged inside each
        /// action and still count as success here.
        /// </summary>
        private bool UpdateDevice()
        {
            try
            {
                lock (syncLock)
                {
                    try
                    {
                        // The finally block restores the arrow cursor whether the write pass
                        // finishes or throws.
                        Cursor.Current = Cursors.WaitCursor;

                        // The using block disposes the adapter after the pass, so each update
                        // opens a new connection.
                        using (var adapter = IrAdapter.New())
                        {
                            // The baud rate is set before Open, matching the rate
                            // RefreshTargetList uses.
                            adapter.ChangeBaud(9600);
                            adapter.Open();

                            // Every action receives this same device API and adapter, so all
                            // writes in one pass share one connection.
                            var device = StellarDeviceBase.GetApi(adapter);

                            foreach (var action in updateActions)
                                action(adapter, device);
                        }

                        return true;
                    }
                    finally
                    {
                        // ReSharper disable RedundantEmptyFinallyBlock
                        Cursor.Current = Cursors.Arrow;
                        // ReSharper restore RedundantEmptyFinallyBlock
                    }

                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads model and software version and throws InvalidDeviceException unless the trimmed
        /// model name equals "ALT2X"; a padded "ALT2X  " passes. It heads updateActions, so a
        /// different instrument aborts the update before any setting changes. The refresh path does
        /// not call it.
        /// </summary>
        void EnsureThatCurrentInstrumentIsConnected(ISerialCommunicator communicator, IDeviceApi api)
        {
            var result = api.CallEx<Model>(StellarInteraction.CallType.GetModelSoftwareVersion,
                                           new ParameterlessCall(),
                                           Model.Deserialize,
                                           communicator);

            if (result.Item2.Name.Trim() != "ALT2X")
            {
                throw new InvalidDeviceException();
            }
        }

        /// <summary>
        /// Read-modify-write: only the four checkbox fields are overwritten on the object read from
        /// the device, so any other values it holds are sent back as read. If the read fails,
        /// nothing is written and the failure is only logged.
        /// </summary>
        void UpdateGeneralOptions(ISerialCommunicator communicator, IDeviceApi api)
        {
            var optionResults = api.CallEx<GeneralOptions>(StellarInteraction.CallType.GetGeneralOptions,
                                                               new ParameterlessCall(),
                                                               GeneralOptions.Deserialize,
                                                               communicator);

            if (optionResults.Item1)
            {
                var generalOptions = optionResults.Item2;

                generalOptions.FreshAirSetup = OptionStateHelper.FromBool(this.cbFreshAir.Checked);
                generalOptions.SafeLed = OptionStateHelper.FromBool(this.cbLed.Checked);
                generalOptions.FlowCheck = OptionStateHelper.FromBool(this.cbFlowTest.Checked);
                generalOptions.SleepMode = OptionStateHelper.FromBool(this.cbAutoOff.Checked);

                var setOptionResults = api.CallEx<GeneralOptions>(StellarInteraction.CallType.SetGeneralOptions,
                                                                    generalOptions,
                                                                    GeneralOptions.Deserialize,
                                                                    communicator);

                if (!setOptionResults.Item1)
                    Logger.WriteLine(string.Format("Could not set general options {0}", generalOptions));
            }
            else
                Logger.WriteLine(string.Format("Could not read general options for A2X"));
        }

        /// <summary>
        /// Sends the text box content as it stands. RefreshCompany displays the label upper-cased,
        /// so after a refresh the upper-case form is what gets written back.
        /// </summary>
        void UpdateCompany(ISerialCommunicator communicator, IDeviceApi api)
        {
            var companyResult = api.CallEx<DeviceLabel>(StellarInteraction.CallType.SetCompanyName,
                                           new DeviceLabel(txCompany.Text),
                                           DeviceLabel.Deserialize,
                                           communicator);

            if (!companyResult.Item1)
            {
                Logger.WriteLine("Could not set Company String");
            }
        }

        /// <summary>
        /// Same pattern as UpdateCompany, for the department label. A failed set is logged, not
        /// thrown.
        /// </summary>
        void UpdateDepartment(ISerialCommunicator communicator, IDeviceApi api)
        {
            var departmentResult = api.CallEx<DeviceLabel>(StellarInteraction.CallType.SetDepartmentName,
                                                           new DeviceLabel(txDepartment.Text),
                                                           DeviceLabel.Deserialize,
                                                           communicator);

            if (!departmentResult.Item1)
            {
                Logger.WriteLine("Could not set Department String");
            }
        }

        /// <summary>
        /// Same pattern as UpdateCompany, for the user name label. A failed set is logged, not
        /// thrown.
        /// </summary>
        void UpdateName(ISerialCommunicator communicator, IDeviceApi api)
        {
            var nameResult = api.CallEx<DeviceLabel>(StellarInteraction.CallType.SetUserName,
                                                     new DeviceLabel(txName.Text),
                                                     DeviceLabel.Deserialize,
                                                     communicator);

            if (!nameResult.Item1)
            {
                Logger.WriteLine("Could not set Name String");
            }
        }

        /// <summary>
        /// Starts from the page status read from the device, sets or clears each of the eleven
        /// flags from its checkbox, then writes the whole set back. Checkboxes that RefreshUiPages
        /// disabled still contribute their Checked state.
        /// </summary>
        void UpdateUiPages(ISerialCommunicator communicator, IDeviceApi api)
        {
            var uiPagesResults = api.CallEx<UIPages>(StellarInteraction.CallType.GetUiPageStatus, new ParameterlessCall(), UIPages.Deserialize, communicator);
            var uiPages = uiPagesResults.Item2;
            uiPages.ToggleFlag(UIPagesFlags.LowAlarm, cbUiLowAlarm.Checked);
            uiPages.ToggleFlag(UIPagesFlags.HighAlarm, cbUiHighAlarm.Checked);
            uiPages.ToggleFlag(UIPagesFlags.TwaAlarm, cbUiTwaAlarm.Checked);
            uiPages.ToggleFlag(UIPagesFlags.StelAlarm, cbUiStelAlarm.Checked);
            uiPages.ToggleFlag(UIPagesFlags.CalibrationGasValue, cbUiCalGasVal.Checked);
            uiPages.ToggleFlag(UIPagesFlags.LastCalibrationDate, cbUiLastCal.Checked);
            uiPages.ToggleFlag(UIPagesFlags.StealthModeWarning, cbUiStealthModeWarning.Checked);
            uiPages.ToggleFlag(UIPagesFlags.Max, cbUiMax.Checked);
            uiPages.ToggleFlag(UIPagesFlags.Twa, cbUiTwa.Checked);
            uiPages.ToggleFlag(UIPagesFlags.Stel, cbUiStel.Checked);
            uiPages.ToggleFlag(UIPagesFlags.StealthGasType, cbUiStealthGasType.Checked);

            // The modified flag set goes back in one call, so all eleven pages change together or
            // not at all.
            var setUiPages = api.CallEx<UIPages>(StellarInteraction.CallType.SetUiPageStatus, uiPages, UIPages.Deserialize, communicator);

            if (!setUiPages.Item1)
            {
                Logger.WriteLine("Could not set UI Pages State!");
            }
        }

        void UpdatePeriodicOptions(ISerialCommunicator communicator, IDeviceApi api)
        {
            // With nothing selected, index 0 (the Off entry) is chosen first. That raises
            // ComPeriodicSelectedIndexChanged, which unchecks Average because 0 is not 4, so the
            // DatalogOptions built next carry Average off.
            if (comPeriodic.SelectedItem == null)
                comPeriodic.SelectedIndex = 0;

            var datalogOptions = new DatalogOptions(cbAverage.Checked, cbPeak.Checked, comPeriodic.SelectedPeriodicLogInterval);

            var results = api.CallEx<DatalogOptions>(StellarInteraction.CallType.SetDatalogOptions,
                                                     datalogOptions,
                                                     DatalogOptions.Deserialize,
                                                     communicator);

            if (!results.Item1)
            {
                Logger.WriteLine(string.Format("Could not set periodic options - {0}", datalogOptions));
            }
        }

        void UpdateBacklight(ISerialCommunicator communicator, IDeviceApi api)
        {
            // With no backlight entry selected, the step returns without any call and leaves the
            // device's timeout as it was.
            var comboItem = comBacklight.SelectedItem as ComboItem;
            if (comboItem == null) return;
            var backlightOptions = new BacklightOptions(comboItem.Value);

            var results = api.CallEx<BacklightOptions>(StellarInteraction.CallType.SetBacklightTimeout,
                                                       backlightOptions,
                                                       BacklightOptions.Deserialize,
                                                       communicator);

            if (!results.Item1)
            {
                Logger.WriteLine(string.Format("Could not set backlight options - {0}", backlightOptions));
            }
        }

        void UpdateCalDue(ISerialCommunicator communicator, IDeviceApi api)
        {
            // The designer caps nudCalDays at 180, so the cast to byte keeps the value; 180 days
            // sends 180.
            var calDueParameters = new CalDueParameters(cbCalDue.Checked, (byte)nudCalDays.Value);

            var results = api.CallEx<CalDueParameters>(StellarInteraction.CallType.SetCalibrationDue,
                calDueParameters,
                CalDueParameters.Deserialize,
                communicator);

            if (!results.Item1)
            {
                Logger.WriteLine(string.Format("Could not set cal due parameters - {0}", calDueParameters));
            }
        }

        /// <summary>
        /// Runs every read step over one adapter and returns the collected error lines; an empty
        /// builder means all reads succeeded. The finally block resets the cursor even when opening
        /// the adapter throws, and that exception then leaves this method.
        /// </summary>
        private StringBuilder RefreshFromInstrument()
        {
            try
            {
                lock (syncLock)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // Order of reads: calibration due, general options, backlight, periodic log,
                    // the three labels, then UI pages.
                    return RefreshTargetList(
                        this.RefreshCalDue,
                        this.RefreshGeneralOptions,
                        this.RefreshBacklight,
                        this.RefreshPeriodicOptions,
                        this.RefreshName,
                        this.RefreshDepartment,
                        this.RefreshCompany,
                        this.RefreshUiPages

                    );
                }
            }
            finally
            {
                Cursor.Current = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Opens one adapter for all operations, runs them in the given order and appends one line
        /// for each operation that threw UpdateFailedException. Other exceptions are not caught
        /// here; they end the pass and leave later controls unrefreshed.
        /// </summary>
        private static StringBuilder RefreshTargetList(params Action<ISerialCommunicator, IDeviceApi>[] operations)
        {
            var output = new StringBuilder();

            using (var adapter = IrAdapter.New())
            {
                adapter.ChangeBaud(9600);
                adapter.Open();

                var device = StellarDeviceBase.GetApi(adapter);

                foreach (var operation in operations)
                {
                    var failureReason = TryRefreshingItem(operation, adapter, device);

                    if (failureReason != string.Empty)
                    {
                        output.AppendLine(failureReason);
                    }
                }

                return output;
            }
        }

        /// <summary>
        /// Returns an empty string on success. Otherwise it returns the localized text for the
        /// resource key carried as the exception message, such as "resCompany" from RefreshCompany.
        /// </summary>
        private static string TryRefreshingItem(Action<ISerialCommunicator, IDeviceApi> operation, ISerialCommunicator communicator, IDeviceApi api)
        {
            var failureReason = string.Empty;

            try
            {
                operation(communicator, api);
            }
            catch (UpdateFailedException exception)
            {
                failureReason = ResourceStrings.GetString(exception.Message);
            }

            return failureReason;
        }

        /// <summary>
        /// A failed call throws UpdateFailedException with a resource key, which TryRefreshingItem
        /// turns into an error line. The label is trimmed and upper-cased before display.
        /// </summary>
        private void RefreshCompany(ISerialCommunicator communicator, IDeviceApi api)
        {
            var nameResult = api.CallEx<DeviceLabel>(StellarInteraction.CallType.GetCompanyName,
                                                     new ParameterlessCall(),
                                                     DeviceLabel.Deserialize,
                                                     communicator);

            if (!nameResult.Item1)
                throw new UpdateFailedException("resCompany");

            var companyString = nameResult.Item2.Label.Trim().ToUpper();


            uiHelper.SetTextBox(true, companyString, txCompany);
        }

        /// <summary>
        /// Same pattern as RefreshCompany; a failure is reported under the key resDepartment.
        /// </summary>
        private void RefreshDepartment(ISerialCommunicator communicator, IDeviceApi api)
        {
            var nameResult = api.CallEx<DeviceLabel>(StellarInteraction.CallType.GetDepartmentName,
                                                     new ParameterlessCall(),
                                                     DeviceLabel.Deserialize,
                                                     communicator);

            if (!nameResult.Item1)
                throw new UpdateFailedException("resDepartment");

            var departmentString = nameResult.Item2.Label.Trim().ToUpper();


            uiHelper.SetTextBox(true, departmentString, txDepartment);
        }

        /// <summary>
        /// Same pattern as RefreshCompany; a failure is reported under the key resName.
        /// </summary>
        private void RefreshName(ISerialCommunicator communicator, IDeviceApi api)
        {
            var nameResult = api.CallEx<DeviceLabel>(StellarInteraction.CallType.GetUserName,
                                                     new ParameterlessCall(),
                                                     DeviceLabel.Deserialize,
                                                     communicator);

            if (!nameResult.Item1)
                throw new UpdateFailedException("resName");

            var nameString = nameResult.Item2.Label.Trim().ToUpper();


            uiHelper.SetTextBox(true, nameString, txName);
        }

        /// <summary>
        /// Copies the four option states into their checkboxes. A failure is reported under the key
        /// resGeneralOptions.
        /// </summary>
        private void RefreshGeneralOptions(ISerialCommunicator communicator, IDeviceApi api)
        {
            var result = api.CallEx<GeneralOptions>(StellarInteraction.CallType.GetGeneralOptions,
                                                     new ParameterlessCall(),
                                                     GeneralOptions.Deserialize,
                                                     communicator);

            if (!result.Item1)
                throw new UpdateFailedException("resGeneralOptions");

            var generalOptions = result.Item2;

            uiHelper.SetCheckBox(true, generalOptions.FreshAirSetup, cbFreshAir);
            uiHelper.SetCheckBox(true, generalOptions.SafeLed, cbLed);
            uiHelper.SetCheckBox(true, generalOptions.FlowCheck, cbFlowTest);
            uiHelper.SetCheckBox(true, generalOptions.SleepMode, cbAutoOff);
        }

        private void RefreshPeriodicOptions(ISerialCommunicator communicator, IDeviceApi api)
        {
            var result = api.CallEx<DatalogOptions>(StellarInteraction.CallType.GetDatalogOptions,
                                                     new ParameterlessCall(),
                                                     DatalogOptions.Deserialize,
                                                     communicator);

            if (!result.Item1)
                throw new UpdateFailedException("resDatalogOptions");

            var datalogOptions = result.Item2;

            uiHelper.SetCheckBox(true, datalogOptions.AverageEnable, cbAverage);
            uiHelper.SetCheckBox(true, datalogOptions.PeakEnable, cbPeak);
            // The combo itself maps the device's interval to an index. Average is set before the
            // combo; if the combo's selection then changes to an entry whose value is not 4,
            // ComPeriodicSelectedIndexChanged unchecks Average again.
            var periodicComboIndex = comPeriodic.GetPeriodicComboIndex(datalogOptions.Interval);
            uiHelper.SetComboBox(true, periodicComboIndex, comPeriodic);
        }

        /// <summary>
        /// Shows whether the due reminder is active and its day count. A failure is reported under
        /// the key resCalDue.
        /// </summary>
        private void RefreshCalDue(ISerialCommunicator communicator, IDeviceApi api)
        {
            var calDueResult = api.CallEx<CalDueParameters>(StellarInteraction.CallType.GetCalibrationDue,
                                                     new ParameterlessCall(),
                                                     CalDueParameters.Deserialize,
                                                     communicator);

            if (!calDueResult.Item1)
                throw new UpdateFailedException("resCalDue");

            var calDueOptions = calDueResult.Item2;

            uiHelper.SetCheckBox(true, calDueOptions.Active, cbCalDue);
            uiHelper.SetNumericUpDown(true, calDueOptions.DaysTill, nudCalDays);
        }

        private void RefreshBacklight(ISerialCommunicator communicator, IDeviceApi api)
        {
            var bktResult = api.CallEx<BacklightOptions>(StellarInteraction.CallType.GetBacklightTimeout,
                                                     new ParameterlessCall(),
                                                     BacklightOptions.Deserialize,
                                                     communicator);

            if (!bktResult.Item1)
                throw new UpdateFailedException("resBacklightTimeout");

            // The helper first resets the combo to index 0. A device that reports inactive
            // backlight keeps the first entry (Off); otherwise the combo looks up the entry for
            // the reported options.
            uiHelper.SetComboBox(true, 0, comBacklight);

            if (!bktResult.Item2.Activity.GetBool())
            {
                comBacklight.SelectedIndex = 0;
            }
            else
            {
                comBacklight.SelectedItem = comBacklight.GetBacklightComboIndex(bktResult.Item2);
            }

        }

        /// <summary>
        /// Makes two reads. The supported-pages mask enables or disables each checkbox, then the
        /// current status sets their check marks. A failed status read logs and returns, leaving
        /// the check marks unchanged though enablement is already updated. This step never throws
        /// UpdateFailedException, so it never adds to the error list.
        /// </summary>
        private void RefreshUiPages(ISerialCommunicator communicator, IDeviceApi api)
        {
            var deviceSupportsWhichPagesResults = api.CallEx<UIPages>(StellarInteraction.CallType.GetSupportedUiPages, new ParameterlessCall(), UIPages.Deserialize, communicator);
            var deviceKnowsWhat = deviceSupportsWhichPagesResults.Item2;

            cbUiLowAlarm.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.LowAlarm);
            cbUiHighAlarm.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.HighAlarm);
            cbUiTwaAlarm.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.TwaAlarm);
            cbUiStelAlarm.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.StelAlarm);
            cbUiCalGasVal.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.CalibrationGasValue);
            cbUiLastCal.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.LastCalibrationDate);
            cbUiStealthModeWarning.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.StealthModeWarning);
            cbUiMax.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.Max);
            cbUiTwa.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.Twa);
            cbUiStel.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.Stel);
            cbUiStealthGasType.Enabled = deviceKnowsWhat.GetFlag(UIPagesFlags.StealthGasType);

            // Get current settings, update the view.
            var uiPagesResults = api.CallEx<UIPages>(StellarInteraction.CallType.GetUiPageStatus, new ParameterlessCall(), UIPages.Deserialize, communicator);

            if (!uiPagesResults.Item1)
            {
                Logger.WriteLine("Could not set UI Pages State!");
                return;
            }
            var uiPages = uiPagesResults.Item2;

            cbUiLowAlarm.Checked = uiPages.GetFlag(UIPagesFlags.LowAlarm);
            cbUiHighAlarm.Checked = uiPages.GetFlag(UIPagesFlags.HighAlarm);
            cbUiTwaAlarm.Checked = uiPages.GetFlag(UIPagesFlags.TwaAlarm);
            cbUiStelAlarm.Checked = uiPages.GetFlag(UIPagesFlags.StelAlarm);
            cbUiCalGasVal.Checked = uiPages.GetFlag(UIPagesFlags.CalibrationGasValue);
            cbUiLastCal.Checked = uiPages.GetFlag(UIPagesFlags.LastCalibrationDate);
            cbUiStealthModeWarning.Checked = uiPages.GetFlag(UIPagesFlags.StealthModeWarning);
            cbUiMax.Checked = uiPages.GetFlag(UIPagesFlags.Max);
            cbUiTwa.Checked = uiPages.GetFlag(UIPagesFlags.Twa);
            cbUiStel.Checked = uiPages.GetFlag(UIPagesFlags.Stel);
            cbUiStealthGasType.Checked = uiPages.GetFlag(UIPagesFlags.StealthGasType);
        }

        /// <summary>
        /// Keeps Average only with the entry whose value is 4 (the one-minute entry). Picking any
        /// other interval, including one chosen in code, unchecks it.
        /// </summary>
        private void ComPeriodicSelectedIndexChanged(object sender, EventArgs e)
        {
            var comboItem = comPeriodic.SelectedItem as ComboItem;
            if (comboItem == null) return;

            if (comboItem.Value != 4)
                cbAverage.Checked = false;
        }

        /// <summary>
        /// Checking Average asks the combo to select the interval used for average mode. Unchecking
        /// changes nothing.
        /// </summary>
        private void AverageCheckChanged(object sender, EventArgs e)
        {
            if (cbAverage.Checked)
            {
                comPeriodic.SetIndexForAverageMeasureMode();
            }
        }
    }
}
// ReSharper restore CloseBraceMustBeFollowedByLineBreak
// ReSharper restore MapIsUnreachable
// ReSharper restore RedundantEmptyFinallyBlock

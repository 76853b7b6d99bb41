/*
 * Windows Forms dialog that finds a gas detector over an infrared adapter, shows the options that
 * model supports, reads its current settings into the controls and writes edited settings back. On
 * load, a thread-pool timer polls for a detector every two seconds. When one answers, the UI
 * thread adapts the controls to that model, stops polling and reads every section back from the
 * device. Update runs an ordered list of write actions in one adapter session, then reads the
 * sections back again to show what the device now holds. Polling, writing and reading each open
 * and close their adapter session while holding one shared lock, so no two sessions overlap on the
 * adapter.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MELVATIA.StellarSeries;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.Detector;
using Elronex.IrDA;
using Elronex.Link.Access;
using Elronex.Link.Controls;
using Elronex.Link.Elronex.Stellar.Data;
using Elronex.Link.Util;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Primitives;
using Elronex.Trace;
using Elronex.Link.Properties;
using Nevron.UI.WinForm.Controls;
using Elronex.Internationalization;
using Timer = System.Threading.Timer;

#endregion

namespace Elronex.Link.UI
{
    /// <summary>
    /// Until a detector answers, CurrentDetector is null and the option controls are disabled; once
    /// ChangeInstrument accepts a detector, polling stops and the Refresh button runs detection
    /// again by hand.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public class ElronexDetectorConfig : ElronexEncodingUI
    {
        /// <summary>
        /// Polling timer whose callbacks run on thread-pool threads rather than the UI thread,
        /// which is why CheckDetector hands its result to the form through InvokeChangeInstrument.
        /// It is stopped once a detector is accepted and disposed when the form closes.
        /// </summary>
        private Timer pinger;
        // multiple operations to perform on detector
        private delegate void SetInstrument(GasDetector model);

        /// <summary>
        /// Held for every adapter session, so polling, writing and reading never talk to the
        /// detector at the same time; it also orders the formClosing write against the check in
        /// CheckDetector.
        /// </summary>
        private readonly object adapterLock = new object();
        /// <summary>
        /// Write steps that UpdateDevice runs in list order against one open adapter.
        /// </summary>
        private readonly List<Action<ISerialCommunicator, IDeviceApi>> updateActions;

        // check whether or not we're actively interacting with the detector to avoid
        // conflicting detector communications
        private volatile bool querying;
        /// <summary>
        /// Written under adapterLock when the form closes and read under the same lock in
        /// CheckDetector, so a late tick does not touch a closing form.
        /// </summary>
        private bool formClosing;

        /// <summary>
        /// The model check is added first so that, if a different detector now sits on the adapter,
        /// its InvalidDeviceException stops UpdateDevice before any setting is written; a throw
        /// from any later step likewise skips the steps after it while keeping the writes already
        /// made.
        /// </summary>
        public ElronexDetectorConfig()
        {
            InitializeComponent();
            InitHelperAndFields(txCompany, txDepartment, txName);
            SetUiText();
            // The language list is filled once here, before Load resets its selection to index 0.
            UIHelper.LoadLanguageBox(comLanguage);

            updateActions = new List<Action<ISerialCommunicator, IDeviceApi>>();
            updateActions.Add(EnsureThatCurrentInstrumentIsConnected);
            updateActions.Add(UpdateCalDue);
            updateActions.Add(UpdateGeneralOptions);
            updateActions.Add(UpdateAlarmOptions);
            updateActions.Add(UpdateBacklight);
            updateActions.Add(UpdatePeriodicOptions);
            updateActions.Add(UpdateName);
            updateActions.Add(UpdateDepartment);
            updateActions.Add(UpdateCompany);
            updateActions.Add(UpdateLanguage);
        }

        /// <summary>
        /// CurrentDetector starts as null so no model rules apply until a detector answers. The
        /// timer's first tick comes one second after load and later ticks every two seconds,
        /// passing this form as the state object.
        /// </summary>
        private void ElronexDetectorConfigLoad(object sender, EventArgs e)
        {
            CurrentDetector = null;

            // disable everything and set visual defaults
            SetAllUIElements(false);
            pinger = new Timer(CheckDetector, this, 1000, 2000);
        }

        /// <summary>
        /// Sets localized captions and rebuilds both option lists. Each item pairs a localized
        /// label with the raw value that UpdateBacklight or UpdatePeriodicOptions sends; for
        /// example the 30 second backlight item sends 130 and the 30 second periodic item sends 2.
        /// Index 0 of both lists is the Off item, which SetAllUIElements, SetPeriodicOptions and
        /// RefreshBacklight select when resetting.
        /// </summary>
        private void SetUiText()
        {
            Text = ResourceStrings.GetString("resInstrumentSetup");
            lbName.Text = ResourceStrings.GetString("resName");
            lbCompany.Text = ResourceStrings.GetString("resCompany");
            lbDepartment.Text = ResourceStrings.GetString("resDepartment");
            cbOperatingBeep.Text = ResourceStrings.GetString("resOperatingBeep");
            cbFreshAir.Text = ResourceStrings.GetString("resFreshAirSetup");
            cbMilTime.Text = ResourceStrings.GetString("resMilitaryTime");
            cbShowPeak.Text = ResourceStrings.GetString("resShowPeakPage");
            cbShowStel.Text = ResourceStrings.GetString("resShowStelPage");
            cbShowTwa.Text = ResourceStrings.GetString("resShowTwaPage");
            cbLed.Text = ResourceStrings.GetString("resConfidenceLed");
            cbCalDue.Text = ResourceStrings.GetString("resCalDue");
            cbAverage.Text = ResourceStrings.GetString("resAverage");
            cbPeak.Text = ResourceStrings.GetString("resPeak");
            gbBacklight.Text = ResourceStrings.GetString("resBacklight");
            gbCalibration.Text = ResourceStrings.GetString("resCalibration");
            gbLabel.Text = ResourceStrings.GetString("resLabel");
            gbLanguage.Text = ResourceStrings.GetString("resLanguages");
            gbPeriodic.Text = ResourceStrings.GetString("resPeriodicLog");
            btUpdate.Text = ResourceStrings.GetString("resUpdate");
            btClose.Text = ResourceStrings.GetString("resClose");
            btRefresh.Text = ResourceStrings.GetString("resRefresh");

            // add the backlight and peridoc items again to pick up new language if it was changed
            if (comBacklight.Items.Count != 0)
                comBacklight.Items.Clear();

            comBacklight.Items.Add(ComboItem.New(
                $"{ResourceStrings.GetString("resOff")}", 0));
            comBacklight.Items.Add(ComboItem.New(
                $"{10} {ResourceStrings.GetString("resSS")}", 110));
            comBacklight.Items.Add(ComboItem.New(
                $"{30} {ResourceStrings.GetString("resSS")}", 130));
            comBacklight.Items.Add(ComboItem.New(
                $"{1} {ResourceStrings.GetString("resMM")}", 1));
            comBacklight.Items.Add(ComboItem.New(
                $"{3} {ResourceStrings.GetString("resMM")}", 3));
            comBacklight.Items.Add(ComboItem.New(
                $"{5} {ResourceStrings.GetString("resMM")}", 5));
            comBacklight.Items.Add(ComboItem.New(
                $"{10} {ResourceStrings.GetString("resMM")}", 10));
            comBacklight.Items.Add(ComboItem.New(
                $"{ResourceStrings.GetString("resOn")}", 249));

            // Clearing the items drops the current selection, so a rebuilt list has nothing
            // selected until code or the user picks an item.
            if (comPeriodic.Items.Count != 0)
                comPeriodic.Items.Clear();

            comPeriodic.Items.Add(ComboItem.New(
                $"{ResourceStrings.GetString("resOff")}", 0));
            comPeriodic.Items.Add(ComboItem.New(
                $"{15} {ResourceStrings.GetString("resSS")}", 1));
            comPeriodic.Items.Add(ComboItem.New(
                $"{30} {ResourceStrings.GetString("resSS")}", 2));
            comPeriodic.Items.Add(ComboItem.New(
                $"{1} {ResourceStrings.GetString("resMM")}", 4));
            comPeriodic.Items.Add(ComboItem.New(
                $"{3} {ResourceStrings.GetString("resMM")}", 12));
            comPeriodic.Items.Add(ComboItem.New(
                $"{5} {ResourceStrings.GetString("resMM")}", 20));
            comPeriodic.Items.Add(ComboItem.New(
                $"{10} {ResourceStrings.GetString("resMM")}", 40));
            comPeriodic.Items.Add(ComboItem.New(
                $"{15} {ResourceStrings.GetString("resMM")}", 60));
        }

        /// <summary>
        /// Opens a fresh adapter session at 9600 baud, asks for the model and software version, and
        /// turns the reported name and revision into a GasDetector. Any failure, including a
        /// refused call, leaves model null, and the finally block hands the result, found or null,
        /// to the form so the header label tracks whether anything is attached. Called from the
        /// timer with this form as state, and directly by RefreshClick on the UI thread.
        /// </summary>
        private void CheckDetector(object stateInfo)
        {
            // Checked before taking the lock, so an overlapping tick returns at once instead of
            // queueing. UpdateDevice and RefreshFromInstrument hold adapterLock without setting this
            // flag, so a tick that arrives during them waits on the lock.
            if (querying)
                return;
            lock (adapterLock)
            {
                // A null or foreign state object, or a form already closing, ends the tick before
                // the try block, so nothing is opened and the form is not updated.
                var configDisplay = stateInfo as ElronexDetectorConfig;
                if (configDisplay == null || configDisplay.formClosing)
                    return;

                GasDetector model = null;
                try
                {
                    // Set inside the lock so ticks that arrive while this session is open return
                    // at once; the finally block clears it even when the query throws.
                    querying = true;
                    // try to talk to the detector
                    using (var irAdapter = IrAdapter.New())
                    {
                        irAdapter.ChangeBaud(9600);
                        irAdapter.Open();

                        var api = StellarDeviceBase.GetApi(irAdapter);

                        // try to ask the detector for it's model
                        var callReturn = api.CallEx(CallType.GetModelSoftwareVersion,
                            new ParameterlessCall(), Model.Deserialize, irAdapter);
                        if (!callReturn.Item1)
                        {
                            // if we have a problem communicating with the detector we throw an error
                            throw new ConnectionFailedException();
                        }
                        var supportedDevice = SupportedDeviceUtility.ToSupportedDevice(callReturn.Item2.Name);
                        model = DetectorMeta.LoadDetector(supportedDevice, callReturn.Item2.Revision);
                    }
                }
                catch (ConnectionFailedException)
                {
                    // this is normal, the detector has been removed or we just haven't found it
                    // ignore and wait 2 seconds before checking for detector again
                }
                catch (TimeoutException)
                {
                    // this should happen rarely and due to bad electrical noise
                }
                catch (Exception)
                {
                    // GetApi throws a plain Exception when no detector answers the model query
                }
                finally
                {
                    querying = false;
                    // if the detector has changed, update the UI, if its null, we show some message
                    // saying to connect the detector
                    configDisplay.InvokeChangeInstrument(model);
                }
            }
        }

        /// <summary>
        /// BeginInvoke queues ChangeInstrument on the UI thread and returns at once, so the timer
        /// thread leaves CheckDetector and releases adapterLock before ChangeInstrument runs and
        /// takes the lock again through RefreshFromInstrument. Waiting with Invoke here would hold
        /// the lock on the timer thread while the UI thread waited for it. On the UI thread, as
        /// from RefreshClick, the call runs directly, still inside CheckDetector's lock.
        /// </summary>
        private void InvokeChangeInstrument(GasDetector model)
        {
            if (InvokeRequired)
            {
                SetInstrument setInstrument = ChangeInstrument;
                BeginInvoke(setInstrument, new object[] {model});
            }
            else
                ChangeInstrument(model);
        }

        /// <summary>
        /// Turns the option controls and the Refresh and Update buttons on or off; the language
        /// list is enabled only through SetLanguageOptions. With false it also clears checks and
        /// text, resets both option lists to their Off items, the language list to index 0 and the
        /// calibration days to 30, so no values from an earlier detector stay on screen.
        /// </summary>
        private void SetAllUIElements(bool enabled)
        {
            cbOperatingBeep.Enabled = enabled;
            cbFreshAir.Enabled = enabled;
            cbMilTime.Enabled = enabled;
            cbLed.Enabled = enabled;
            cbShowPeak.Enabled = enabled;
            cbShowStel.Enabled = enabled;
            cbShowTwa.Enabled = enabled;
            comPeriodic.Enabled = enabled;
            cbAverage.Enabled = enabled;
            cbPeak.Enabled = enabled;
            cbCalDue.Enabled = enabled;
            txName.Enabled = enabled;
            txCompany.Enabled = enabled;
            txDepartment.Enabled = enabled;

            btRefresh.Enabled = enabled;
            btUpdate.Enabled = enabled;

            SetCalDueOptions(enabled);

            SetBacklightComboEnable(enabled);

            // clear everything out if not enabled
            if (!enabled)
            {
                cbOperatingBeep.Checked = false;
                cbFreshAir.Checked = false;
                cbAverage.Checked = false;
                cbCalDue.Checked = false;
                cbLed.Checked = false;
                cbMilTime.Checked = false;
                cbPeak.Checked = false;
                cbShowPeak.Checked = false;
                cbShowStel.Checked = false;
                cbShowTwa.Checked = false;
                txName.Text = "";
                txDepartment.Text = "";
                txCompany.Text = "";
                comBacklight.SelectedIndex = 0;
                comPeriodic.SelectedIndex = 0;
                comLanguage.SelectedIndex = 0;
                nudCalDays.Value = 30;
            }
        }

        /// <summary>
        /// Runs on the UI thread. A null detector only changes the header to the attach prompt and
        /// leaves the timer and CurrentDetector as they were. A real detector stops the timer,
        /// becomes CurrentDetector, enables all controls and then disables per model what it does
        /// not offer. The list of failed sections returned by the final read-back is ignored here.
        /// </summary>
        private void ChangeInstrument(GasDetector detector)
        {
            detectorLabel.Text = string.Empty;
            detectorLabel.Text = (detector == null) ? 
                ResourceStrings.GetString("resAttachRemote") : detector.FriendlyName;
            if (detector == null)
                return;

            pinger.Change(Timeout.Infinite, Timeout.Infinite);
            // Set the member variable that other code relies on
            CurrentDetector = detector;

            SetAllUIElements(true);

            // Each model block only disables or resets controls, and all of them come after
            // SetAllUIElements(true); moving them before that call would undo their effect.
            if (CurrentDetector.Is("SIRIUS"))
            {
                // no options
                SetAlarmOptions(false);
                SetGeneralOptions(false);
                SetLanguageOptions(false);
                SetUserTextOptions(false);
                SetCalDueOptions(false);
            }

            if (CurrentDetector.Is("ALTAIR"))
            {
                // no options
                UIHelper.SetCheckBox(false, false, cbLed);
                UIHelper.SetCheckBox(false, false, cbMilTime);
                UIHelper.SetCheckBox(true, false, cbFreshAir);
                UIHelper.SetCheckBox(false, false, cbShowPeak);
                UIHelper.SetCheckBox(false, false, cbShowStel);
                UIHelper.SetCheckBox(false, false, cbShowTwa);
                UIHelper.SetCheckBox(false, false, cbOperatingBeep);
                SetBacklightComboEnable(false);
                SetCalDueOptions(false);
                SetUserTextOptions(false);
                SetLanguageOptions(false);
                SetPeriodicOptions(false);
            }

            if (CurrentDetector.Is("ALTPRO"))
            {
                UIHelper.SetCheckBox(false, false, cbMilTime);
                UIHelper.SetCheckBox(false, true, cbShowPeak);
                SetCalDueOptions(true);
                SetUserTextOptions(false);
                SetLanguageOptions(false);
            }

            // solaris only has periodic log, uncheck everything else (not really necessary by
            // we have to disable certain elements)
            if (CurrentDetector.Is("SOLARS"))
            {
                SetCalDueOptions(false);
                UncheckGeneralOptions();
                SetGeneralOptions(false);
                UncheckAlarmOptions();
                SetAlarmOptions(false);
                SetUserTextOptions(false);
                SetLanguageOptions(false);
            }

            // orion only has periodic log, uncheck everything else (not really necessary but we have
            // to disable certain elements)
            if (CurrentDetector.Is("ORION") || CurrentDetector.Is("ORIONG"))
            {
                SetCalDueOptions(false);
                UncheckGeneralOptions();
                SetGeneralOptions(false);
                UncheckAlarmOptions();
                SetAlarmOptions(false);
                SetUserTextOptions(false);
                SetLanguageOptions(false);
                SetBacklightComboEnable(false);
            }

            // Applied after the model blocks, so the language rule can still switch the box off
            // for a model those blocks left enabled.
            if (!DeviceRuleHelper.CanChangeLanguage(CurrentDetector))
            {
                SetLanguageOptions(false);
            }

            // The adapter opened in CheckDetector is already disposed by the time its finally
            // runs, so this read opens a fresh session. When reached from RefreshClick, the UI
            // thread already holds adapterLock, and the nested lock succeeds because Monitor locks
            // are re-entrant.
            RefreshFromInstrument();
        }

        /// <summary>
        /// Refresh forces an immediate repaint of the custom combo so the new enabled state shows
        /// at once.
        /// </summary>
        private void SetBacklightComboEnable(bool enabled)
        {
            comBacklight.Enabled = enabled;
            comBacklight.Refresh();
        }

        /// <summary>
        /// Disabling first resets the interval to the Off item, so UpdatePeriodicOptions, which has
        /// no feature check, sends the Off selection for such a model.
        /// </summary>
        private void SetPeriodicOptions(bool enabled)
        {
            if (!enabled)
            {
                comPeriodic.SelectedIndex = 0;
            }
            comPeriodic.Enabled = enabled;
            cbAverage.Enabled = enabled;
            cbPeak.Enabled = enabled;
        }

        /// <summary>
        /// Resets to index 0 before disabling, so a model that cannot change language shows the
        /// first entry of the list.
        /// </summary>
        private void SetLanguageOptions(bool enabled)
        {
            if (!enabled)
            {
                comLanguage.SelectedIndex = 0;
            }
            comLanguage.Enabled = enabled;
        }

        /// <summary>
        /// Only clears the check marks; enabling is left to SetAlarmOptions, which the model blocks
        /// call right after.
        /// </summary>
        private void UncheckAlarmOptions()
        {
            cbShowPeak.Checked = false;
            cbShowStel.Checked = false;
            cbShowTwa.Checked = false;
        }

        /// <summary>
        /// Needs CurrentDetector set. For ALTAIR the three page boxes are always passed through
        /// UIHelper.SetCheckBox(false, false, ...) whatever the argument, so passing true does not
        /// restore them for that model.
        /// </summary>
        private void SetAlarmOptions(bool enabled)
        {
            cbShowPeak.Enabled = enabled;
            cbShowStel.Enabled = enabled;
            cbShowTwa.Enabled = enabled;

            if (CurrentDetector.Is("ALTAIR"))
            {
                UIHelper.SetCheckBox(false, false, cbShowPeak);
                UIHelper.SetCheckBox(false, false, cbShowStel);
                UIHelper.SetCheckBox(false, false, cbShowTwa);
            }
        }

        /// <summary>
        /// Only clears the check marks; enabling is left to SetGeneralOptions, which the model
        /// blocks call right after.
        /// </summary>
        private void UncheckGeneralOptions()
        {
            cbOperatingBeep.Checked = false;
            cbFreshAir.Checked = false;
            cbMilTime.Checked = false;
            cbLed.Checked = false;
        }

        /// <summary>
        /// Needs CurrentDetector set. For ALTAIR the beep and fresh-air boxes end unchecked and
        /// disabled even when enabled is true; the time and LED boxes follow the argument.
        /// </summary>
        private void SetGeneralOptions(bool enabled)
        {
            cbOperatingBeep.Enabled = enabled;
            cbFreshAir.Enabled = enabled;
            cbMilTime.Enabled = enabled;
            cbLed.Enabled = enabled;

            if (CurrentDetector.Is("ALTAIR"))
            {
                cbOperatingBeep.Checked = false;
                cbFreshAir.Checked = false;
                cbOperatingBeep.Enabled = false;
                cbFreshAir.Enabled = false;
            }
        }

        /// <summary>
        /// Covers both the on/off box and the day count together.
        /// </summary>
        private void SetCalDueOptions(bool enabled)
        {
            cbCalDue.Enabled = enabled;
            nudCalDays.Enabled = enabled;
        }

        /// <summary>
        /// Company and department follow the argument; the name box is enabled in every case.
        /// </summary>
        private void SetUserTextOptions(bool enabled)
        {
            txCompany.Enabled = enabled;
            txDepartment.Enabled = enabled;
            txName.Enabled = true;
        }

        /// <summary>
        /// Taking adapterLock waits for a poll already in its session to finish, and setting
        /// formClosing under it makes any later tick return without opening the adapter. The timer
        /// is stopped before it is disposed.
        /// </summary>
        private void ElronexDetectorConfigFormClosing(object sender, FormClosingEventArgs e)
        {
            lock (adapterLock)
            {
                formClosing = true;
                pinger.Change(Timeout.Infinite, Timeout.Infinite);
                pinger.Dispose();
            }
        }

        private void CloseClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes first, then reads everything back. A write failure shows the failure dialog
        /// without a read; after a good write, any section that could not be read is listed in the
        /// error dialog instead of the success one. Refused set calls are only logged, so the
        /// read-back is what shows the values the device now holds.
        /// </summary>
        private void UpdateClick(object sender, EventArgs e)
        {
            var updated = UpdateDevice();
            if (!updated)
            {
                DialogHelper.ShowUpdateFailureDialog(this)
                    .Show(this);
            }
            else
            {
                var failure = RefreshFromInstrument();
                if (failure.Length != 0)
                    DialogHelper.ShowErrorDetail(this, failure.ToString())
                        .Show(this);
                else
                    DialogHelper.ShowUpdateSuccessDialog(this)
                        .Show(this);
            }
        }

        /// <summary>
        /// Runs detection synchronously on the UI thread. If a detector answers, ChangeInstrument
        /// already reads it back inside that call, and the read below repeats it to collect
        /// failures for the dialog. If nothing answers, the header shows the attach prompt but
        /// CurrentDetector keeps its earlier value and the read below still runs. The button stays
        /// disabled until a first detector is found, so CurrentDetector is set by the time this
        /// runs.
        /// </summary>
        private void RefreshClick(object sender, EventArgs e)
        {
            CheckDetector(this);
            var failure = RefreshFromInstrument();
            if (failure.Length != 0)
                DialogHelper.ShowErrorDetail(this, failure.ToString())
                    .Show(this);
        }

        /// <summary>
        /// Opens one adapter session under adapterLock and runs the update actions in order. Any
        /// exception from opening the adapter or from an action is caught and turns into false, and
        /// the remaining actions are skipped; actions that merely log a refused call do not count
        /// as a failure. The wait cursor is restored in every case.
        /// </summary>
        private bool UpdateDevice()
        {
            var ok = false;
            lock (adapterLock)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    using (var communicator = IrAdapter.New())
                    {
                        communicator.ChangeBaud(9600);
                        communicator.Open();

                        var api = StellarDeviceBase.GetApi(communicator);
                        foreach (var action in updateActions)
                            action(communicator, api);
                    }
                    ok = true;
                }
                catch (Exception)
                {
                    ok = false;
                }
                finally
                {
                    Cursor.Current = Cursors.Arrow;
                }
            }
            return ok;
        }

        /// <summary>
        /// Last in the update list. Sends the selected ComboItem's value only when the model allows
        /// a language change; for a model that cannot change language it only moves the box to its
        /// first entry and sends nothing to the device.
        /// </summary>
        private void UpdateLanguage(ISerialCommunicator communicator, IDeviceApi api)
        {
            if (DeviceRuleHelper.CanChangeLanguage(CurrentDetector))
            {
                // nothing selected
                if (comLanguage.SelectedItem.GetType() != typeof (string))
                {
                    var item = comLanguage.SelectedItem as ComboItem;
                    if (item == null) return;
                    api.CallEx(CallType.SetLanguage,
                        new LanguageParameter(item.Value), LanguageParameter.Deserialize,
                        communicator);
                }
            }
            else // make sure language for modified language detectors (i.e. not english) is switched to english when commanded to do so
            {
                UIHelper.SetLanguageInComboBox(comLanguage, 0);
            }
        }

        /// <summary>
        /// Reads the model again on the already open session and compares model names with
        /// CurrentDetector; a mismatch throws, which UpdateDevice turns into a failed update before
        /// any setting is written.
        /// </summary>
        private void EnsureThatCurrentInstrumentIsConnected(ISerialCommunicator communicator, IDeviceApi api)
        {
            // assumed that communicator is already setup
            var resp = 
                api.CallEx(CallType.GetModelSoftwareVersion, new ParameterlessCall(),
                Model.Deserialize, communicator);
            var supportedDevice = 
                SupportedDeviceUtility.ToSupportedDevice(resp.Item2.Name);
            var detector = DetectorMeta.LoadDetector(supportedDevice, resp.Item2.Revision);
            if (detector.ModelName != CurrentDetector.ModelName)
            {
                throw new InvalidDeviceException();
            }
        }

        /// <summary>
        /// Read-modify-write: the current options are read first so fields this form does not show
        /// go back unchanged, then the four flags are taken from the boxes. A refused read or write
        /// is only logged, so UpdateDevice still reports success.
        /// </summary>
        private void UpdateGeneralOptions(ISerialCommunicator communicator, IDeviceApi api)
        {
            if (DeviceRuleHelper.HasGeneralOptions(CurrentDetector))
            {
                var response = api.CallEx(CallType.GetGeneralOptions, 
                    new ParameterlessCall(), GeneralOptions.Deserialize, communicator);
                if (response.Item1)
                {
                    var generalOption = response.Item2;
                    generalOption.MilitaryTime = OptionStateHelper.FromBool(cbMilTime.Checked);
                    generalOption.OperatingBeep = OptionStateHelper.FromBool(cbOperatingBeep.Checked);
                    generalOption.FreshAirSetup = OptionStateHelper.FromBool(cbFreshAir.Checked);
                    generalOption.SafeLed = OptionStateHelper.FromBool(cbLed.Checked);
                    var resp =api.CallEx(CallType.SetGeneralOptions,
                        generalOption, GeneralOptions.Deserialize, communicator);
                    if (!resp.Item1)
                    {
                        Logger.WriteLine($"Could not set general options {generalOption.ToString()}");
                    }
                }
                else
                {
                    Logger.WriteLine($"Could not read general options {CurrentDetector.ToString()}");
                }
            }
        }

        /// <summary>
        /// Sent for every model with no feature check; a missing selection is first reset to the
        /// Off item at index 0 so an interval is always available.
        /// </summary>
        private void UpdatePeriodicOptions(ISerialCommunicator communicator, IDeviceApi api)
        {
            if (comPeriodic.SelectedItem == null) comPeriodic.SelectedIndex = 0;
            var options = new DatalogOptions(
                cbAverage.Checked, cbPeak.Checked, comPeriodic.SelectedPeriodicLogInterval);
            var resp = 
                api.CallEx(CallType.SetDatalogOptions, options, DatalogOptions.Deserialize, communicator);
            if (!resp.Item1)
            {
                Logger.WriteLine($"Could not set periodic options - {options}");
            }
        }

        /// <summary>
        /// With no ComboItem selected, for example right after the list was rebuilt, the backlight
        /// write is skipped. Otherwise the item's raw value from SetUiText goes to the device, for
        /// instance 130 for the 30 second item.
        /// </summary>
        private void UpdateBacklight(ISerialCommunicator communicator, IDeviceApi api)
        {
            var selectedItem = comBacklight.SelectedItem as ComboItem;
            if (selectedItem == null) return;
            var options = new BacklightOptions(selectedItem.Value);
            var response = api.CallEx(CallType.SetBacklightTimeout,
                options, BacklightOptions.Deserialize, communicator);
            if (!response.Item1)
            {
                Logger.WriteLine($"Could not set backlight options - {options}");
            }
        }

        /// <summary>
        /// Same read-modify-write pattern as UpdateGeneralOptions, limited to the three page flags;
        /// models without alarm options are skipped.
        /// </summary>
        private void UpdateAlarmOptions(ISerialCommunicator communicator, IDeviceApi api)
        {
            if (!DeviceRuleHelper.HasAlarmOptions(CurrentDetector)) return;
            var response = api.CallEx(CallType.GetAlarmOptions,
                new ParameterlessCall(), AlarmOptions.Deserialize, communicator);
            if (response.Item1)
            {
                var alarmOptions = response.Item2;
                alarmOptions.PeakPage = OptionStateHelper.FromBool(cbShowPeak.Checked);
                alarmOptions.StelPage = OptionStateHelper.FromBool(cbShowStel.Checked);
                alarmOptions.TwaPage = OptionStateHelper.FromBool(cbShowTwa.Checked);
                response = api.CallEx(CallType.SetAlarmOptions,
                    alarmOptions, AlarmOptions.Deserialize, communicator);
                if (!response.Item1)
                {
                    Logger.WriteLine($"Could not set alarm options - {alarmOptions}");
                }
            }
            else
            {
                Logger.WriteLine("Could not read alarm options");
            }
        }

        /// <summary>
        /// Gated by what the API reports rather than by DeviceRuleHelper. The day count is cast to
        /// byte; the designer limits the box to 0 through 180, so a value such as 30 arrives as the
        /// byte 30.
        /// </summary>
        private void UpdateCalDue(ISerialCommunicator communicator, IDeviceApi api)
        {
            if (!api.SupportsCalibrationDueModification()) return;
            var parameters = new CalDueParameters(cbCalDue.Checked, (byte) nudCalDays.Value);
            var response = api.CallEx(CallType.SetCalibrationDue,
                parameters, CalDueParameters.Deserialize, communicator);
            if (!response.Item1)
            {
                Logger.WriteLine($"Could not set cal due parameters - {parameters}");
            }
        }

        /// <summary>
        /// Reads the sections in the listed order under adapterLock and returns one line for each
        /// section that could not be read.
        /// </summary>
        private StringBuilder RefreshFromInstrument()
        {
            StringBuilder sb;
            // The wait cursor is set inside the lock, so it shows only once the session can start.
            // The language box is not among the sections read back.
            lock (adapterLock)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Every section gets the same CurrentDetector and resets its own controls
                    // before reading; the order sets the order of the device calls and of the
                    // lines in the failure list.
                    sb = RefreshFromInstrument(CurrentDetector,
                        RefreshCalDue, RefreshGeneralOptions, RefreshAlarmOptions,
                        RefreshBacklight, RefreshPeriodicOptions, RefreshName,
                        RefreshDepartment, RefreshCompany);
                }
                finally
                {
                    Cursor.Current = Cursors.Arrow;
                }
            }
            return sb;
        }

        /// <summary>
        /// Opens its own adapter session at 9600 baud and runs each section through
        /// TryRefreshingItem, so one unreadable section adds a line and the rest still run. Any
        /// other exception, such as a failed open, leaves this method, disposes the adapter and
        /// skips the remaining sections. An empty builder means every section was read back.
        /// </summary>
        private static StringBuilder RefreshFromInstrument(
            GasDetector detector,
            params Action<GasDetector, ISerialCommunicator, IDeviceApi>[] operations)
        {
            var sb = new StringBuilder();
            using (var communicator = IrAdapter.New())
            {
                communicator.ChangeBaud(9600);
                communicator.Open();
                var api = StellarDeviceBase.GetApi(communicator);
                foreach (var operation in operations)
                {
                    var content = TryRefreshingItem(detector, operation, communicator, api);
                    if (content != String.Empty)
                    {
                        sb.AppendLine(content);
                    }
                }
            }
            return sb;
        }

        /// <summary>
        /// Turns an UpdateFailedException into the localized text for the resource key in its
        /// message; for example a failed RefreshCalDue yields the string for resCalDue. Success
        /// returns the empty string, which the caller skips.
        /// </summary>
        private static string TryRefreshingItem(
            GasDetector detector, Action<GasDetector, ISerialCommunicator, IDeviceApi> operation, ISerialCommunicator communicator, IDeviceApi api)
        {
            var content = string.Empty;
            try
            {
                operation(detector, communicator, api);
            }
            catch (UpdateFailedException exception)
            {
                content = ResourceStrings.GetString(exception.Message);
            }
            return content;
        }

        /// <summary>
        /// The three boxes are reset before any call, so a model without general options, or a
        /// failed read, does not keep values from an earlier detector. The safe LED box is handled
        /// by RefreshAlarmOptions.
        /// </summary>
        private void RefreshGeneralOptions(GasDetector detector, ISerialCommunicator communicator,
            IDeviceApi api)
        {
            UIHelper.SetCheckBox(false, false, cbFreshAir, cbMilTime, cbOperatingBeep);
            if (!DeviceRuleHelper.HasGeneralOptions(detector)) return;
            var response = api.CallEx(CallType.GetGeneralOptions,
                new ParameterlessCall(), GeneralOptions.Deserialize, communicator);
            if (!response.Item1) throw new UpdateFailedException("resGeneralOptions");
            var options = response.Item2;
            UIHelper.RefreshCheckBoxItem(DeviceRuleHelper.HasMilitaryTimeFeature, detector, options.MilitaryTime, cbMilTime);
            UIHelper.RefreshCheckBoxItem(DeviceRuleHelper.HasOperatingBeepFeature, detector, options.OperatingBeep, cbOperatingBeep);
            UIHelper.RefreshCheckBoxItem(DeviceRuleHelper.HasFreshAirSetupFeature, detector, options.FreshAirSetup, cbFreshAir);
        }

        /// <summary>
        /// Resets the LED box together with the page boxes and fills it from a second
        /// general-options read. That second read is skipped for models without alarm options, and
        /// if it is refused the LED box stays reset with no failure line.
        /// </summary>
        private void RefreshAlarmOptions(
            GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            UIHelper.SetCheckBox(false, false, cbLed, cbShowPeak, cbShowStel, cbShowTwa);
            if (!DeviceRuleHelper.HasAlarmOptions(CurrentDetector)) return;
            var response = api.CallEx(CallType.GetAlarmOptions, new ParameterlessCall(), 
                AlarmOptions.Deserialize, communicator);
            if (!response.Item1) 
                throw new UpdateFailedException("resAlarmSettings");
            var options = response.Item2;
            UIHelper.RefreshCheckBoxItem(DeviceRuleHelper.HasPeakPageOnStartupFeature, detector, options.PeakPage, cbShowPeak);
            UIHelper.RefreshCheckBoxItem(DeviceRuleHelper.HasStelPageOnStartupFeature, detector, options.StelPage, cbShowStel);
            UIHelper.RefreshCheckBoxItem(DeviceRuleHelper.HasTwaPageOnStartupFeature, detector, options.TwaPage, cbShowTwa);
            // safe led needs a separate call
            if (DeviceRuleHelper.HasGeneralOptions(CurrentDetector))
            {
                var resp = api.CallEx(CallType.GetGeneralOptions, 
                    new ParameterlessCall(), GeneralOptions.Deserialize,communicator);
                if (resp.Item1)
                {
                    var generalOptions = resp.Item2;
                    UIHelper.RefreshCheckBoxItem(DeviceRuleHelper.HasConfidenceLedFeature, 
                        detector, generalOptions.SafeLed, cbLed);
                }
            }
        }

        /// <summary>
        /// The reported interval is mapped to an index by the custom combo, then applied under the
        /// same periodic feature rule that gates the whole section.
        /// </summary>
        private void RefreshPeriodicOptions(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            UIHelper.SetCheckBox(false, false, cbAverage, cbPeak);
            UIHelper.SetComboBox(false, 0, comPeriodic);
            if (!DeviceRuleHelper.HasPeriodicFeature(detector)) return;
            var response = api.CallEx(CallType.GetDatalogOptions,
                new ParameterlessCall(), DatalogOptions.Deserialize, communicator);
            if (!response.Item1) throw new UpdateFailedException("resDatalogOptions");
            var flags = response.Item2;
            UIHelper.RefreshCheckBoxItem(DeviceRuleHelper.HasPeriodicAverageFeature, detector, flags.AverageEnable, cbAverage);
            UIHelper.RefreshCheckBoxItem(DeviceRuleHelper.HasPeriodicPeakFeature, detector, flags.PeakEnable, cbPeak);
            var index = comPeriodic.GetPeriodicComboIndex(flags.Interval);
            UIHelper.RefreshComboBoxItem(DeviceRuleHelper.HasPeriodicFeature, detector, index, comPeriodic);
        }

        /// <summary>
        /// Reset before reading, so a model without the calibration-due feature shows the box off;
        /// the feature check here uses DeviceRuleHelper, while UpdateCalDue asks the API.
        /// </summary>
        private void RefreshCalDue(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            UIHelper.SetCheckBox(false, false, cbCalDue);
            UIHelper.SetNumericUpDown(false, 0, nudCalDays);
            if (!DeviceRuleHelper.HasCalibrationDueFeature(detector)) return;
            var response = api.CallEx(CallType.GetCalibrationDue, 
                new ParameterlessCall(), CalDueParameters.Deserialize, communicator);
            if (!response.Item1) throw new UpdateFailedException("resCalDue");
            var calDueParameters = response.Item2;
            UIHelper.RefreshCheckBoxItem(DeviceRuleHelper.HasCalibrationDueFeature, detector, calDueParameters.Active, cbCalDue);
            UIHelper.RefreshNumericUpDownItem(DeviceRuleHelper.HasCalibrationDueFeature, detector, calDueParameters.DaysTill, nudCalDays);
        }

        /// <summary>
        /// Unlike the other sections, the list is not reset before the read, so a refused read
        /// throws before the list is touched and its previous selection stays. When the device
        /// reports backlight activity off, the Off item at index 0 is chosen; otherwise the item is
        /// looked up from the reply.
        /// </summary>
        private void RefreshBacklight(GasDetector detector, ISerialCommunicator communicator, IDeviceApi api)
        {
            if (!DeviceRuleHelper.HasBacklightFeature(detector))
            {
                UIHelper.SetComboBox(false, 0, comBacklight);
            } 
            else
            {
                var resp = api.CallEx(CallType.GetBacklightTimeout, 
                    new ParameterlessCall(), BacklightOptions.Deserialize, communicator);
                if (!resp.Item1) throw new UpdateFailedException("resBacklightTimeout");
                UIHelper.SetComboBox(true, 0, comBacklight);
                if (!OptionStateHelper.GetBool(resp.Item2.Activity))
                {
                    comBacklight.SelectedIndex = 0;
                }
                else
                {
                    comBacklight.SelectedItem = comBacklight.GetBacklightComboIndex(resp.Item2);
                }
            }
        }

        /// <summary>
        /// Only the item with value 4, the 1 minute entry in SetUiText, keeps Average checked;
        /// picking any other interval clears it.
        /// </summary>
        private void ComPeriodicSelectedIndexChanged(object sender, EventArgs e)
        {
            var item = comPeriodic.SelectedItem as ComboItem;
            if (item == null) return;
            if (item.Value != 4)
            {
                cbAverage.Checked = false;
            }
        }

        /// <summary>
        /// Checking Average asks the periodic combo to move to its average-mode interval;
        /// unchecking does nothing here. Any selection change it makes raises
        /// ComPeriodicSelectedIndexChanged, which clears Average again if the new item's value is
        /// not 4.
        /// </summary>
        private void AverageCheckChanged(object sender, EventArgs e)
        {
            if (cbAverage.Checked)
            {
                comPeriodic.SetIndexForAverageMeasureMode();
            }
        }

        #region Form Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container; the polling timer is disposed in the
            // FormClosing handler instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbLabel = new System.Windows.Forms.GroupBox();
            this.lbCompany = new System.Windows.Forms.Label();
            this.txCompany = new System.Windows.Forms.TextBox();
            this.txDepartment = new System.Windows.Forms.TextBox();
            this.lbDepartment = new System.Windows.Forms.Label();
            this.txName = new System.Windows.Forms.TextBox();
            this.lbName = new System.Windows.Forms.Label();
            this.gbPeriodic = new System.Windows.Forms.GroupBox();
            this.comPeriodic = new global::Elronex.Link.Controls.PeriodicIntervalComboBox();
            this.cbAverage = new System.Windows.Forms.CheckBox();
            this.cbPeak = new System.Windows.Forms.CheckBox();
            this.gbCalibration = new System.Windows.Forms.GroupBox();
            this.cbCalDue = new System.Windows.Forms.CheckBox();
            this.nudCalDays = new System.Windows.Forms.NumericUpDown();
            this.cbShowTwa = new System.Windows.Forms.CheckBox();
            this.cbShowStel = new System.Windows.Forms.CheckBox();
            this.cbShowPeak = new System.Windows.Forms.CheckBox();
            this.cbLed = new System.Windows.Forms.CheckBox();
            this.cbMilTime = new System.Windows.Forms.CheckBox();
            this.cbFreshAir = new System.Windows.Forms.CheckBox();
            this.cbOperatingBeep = new System.Windows.Forms.CheckBox();
            this.btUpdate = new Nevron.UI.WinForm.Controls.NButton();
            this.btRefresh = new Nevron.UI.WinForm.Controls.NButton();
            this.btClose = new Nevron.UI.WinForm.Controls.NButton();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.comLanguage = new System.Windows.Forms.ComboBox();
            this.gbLanguage = new System.Windows.Forms.GroupBox();
            this.gbBacklight = new System.Windows.Forms.GroupBox();
            this.comBacklight = new global::Elronex.Link.Controls.BacklightComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.configBanner = new System.Windows.Forms.PictureBox();
            this.detectorLabel = new System.Windows.Forms.Label();
            this.gbLabel.SuspendLayout();
            this.gbPeriodic.SuspendLayout();
            this.gbCalibration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCalDays)).BeginInit();
            this.gbOptions.SuspendLayout();
            this.gbLanguage.SuspendLayout();
            this.gbBacklight.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.configBanner)).BeginInit();
            this.SuspendLayout();
            // 
            // gbLabel
            // 
            this.gbLabel.Controls.Add(this.lbCompany);
            this.gbLabel.Controls.Add(this.txCompany);
            this.gbLabel.Controls.Add(this.txDepartment);
            this.gbLabel.Controls.Add(this.lbDepartment);
            this.gbLabel.Controls.Add(this.txName);
            this.gbLabel.Controls.Add(this.lbName);
            this.gbLabel.Location = new System.Drawing.Point(301, 109);
            this.gbLabel.Margin = new System.Windows.Forms.Padding(4);
            this.gbLabel.Name = "gbLabel";
            this.gbLabel.Padding = new System.Windows.Forms.Padding(4);
            this.gbLabel.Size = new System.Drawing.Size(257, 247);
            this.gbLabel.TabIndex = 0;
            this.gbLabel.TabStop = false;
            this.gbLabel.Text = "Label";
            // 
            // lbCompany
            // 
            this.lbCompany.AutoSize = true;
            this.lbCompany.Location = new System.Drawing.Point(21, 165);
            this.lbCompany.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbCompany.Name = "lbCompany";
            this.lbCompany.Size = new System.Drawing.Size(67, 17);
            this.lbCompany.TabIndex = 5;
            this.lbCompany.Text = "Company";
            // 
            // txCompany
            // 
            this.txCompany.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.txCompany.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.txCompany.Location = new System.Drawing.Point(8, 188);
            this.txCompany.Margin = new System.Windows.Forms.Padding(4);
            this.txCompany.Name = "txCompany";
            this.txCompany.Size = new System.Drawing.Size(240, 23);
            this.txCompany.TabIndex = 4;
            // 
            // txDepartment
            // 
            this.txDepartment.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.txDepartment.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.txDepartment.Location = new System.Drawing.Point(8, 124);
            this.txDepartment.Margin = new System.Windows.Forms.Padding(4);
            this.txDepartment.Name = "txDepartment";
            this.txDepartment.Size = new System.Drawing.Size(240, 23);
            this.txDepartment.TabIndex = 3;
            // 
            // lbDepartment
            // 
            this.lbDepartment.AutoSize = true;
            this.lbDepartment.Location = new System.Drawing.Point(21, 97);
            this.lbDepartment.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbDepartment.Name = "lbDepartment";
            this.lbDepartment.Size = new System.Drawing.Size(82, 17);
            this.lbDepartment.TabIndex = 2;
            this.lbDepartment.Text = "Department";
            // 
            // txName
            // 
            this.txName.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.txName.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.txName.Location = new System.Drawing.Point(8, 59);
            this.txName.Margin = new System.Windows.Forms.Padding(4);
            this.txName.Name = "txName";
            this.txName.Size = new System.Drawing.Size(240, 23);
            this.txName.TabIndex = 1;
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(21, 38);
            this.lbName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(45, 17);
            this.lbName.TabIndex = 0;
            this.lbName.Text = "Name";
            // 
            // gbPeriodic
            // 
            this.gbPeriodic.Controls.Add(this.comPeriodic);
            this.gbPeriodic.Controls.Add(this.cbAverage);
            this.gbPeriodic.Controls.Add(this.cbPeak);
            this.gbPeriodic.Location = new System.Drawing.Point(575, 314);
            this.gbPeriodic.Margin = new System.Windows.Forms.Padding(4);
            this.gbPeriodic.Name = "gbPeriodic";
            this.gbPeriodic.Padding = new System.Windows.Forms.Padding(4);
            this.gbPeriodic.Size = new System.Drawing.Size(257, 139);
            this.gbPeriodic.TabIndex = 2;
            this.gbPeriodic.TabStop = false;
            this.gbPeriodic.Text = "Periodic Log";
            // 
            // comPeriodic
            // 
            this.comPeriodic.FormattingEnabled = true;
            this.comPeriodic.Location = new System.Drawing.Point(9, 26);
            this.comPeriodic.Margin = new System.Windows.Forms.Padding(4);
            this.comPeriodic.Name = "comPeriodic";
            this.comPeriodic.Size = new System.Drawing.Size(237, 25);
            this.comPeriodic.TabIndex = 2;
            this.comPeriodic.SelectedIndexChanged += new System.EventHandler(this.ComPeriodicSelectedIndexChanged);
            // 
            // cbAverage
            // 
            this.cbAverage.AutoSize = true;
            this.cbAverage.Location = new System.Drawing.Point(8, 65);
            this.cbAverage.Margin = new System.Windows.Forms.Padding(4);
            this.cbAverage.Name = "cbAverage";
            this.cbAverage.Size = new System.Drawing.Size(83, 21);
            this.cbAverage.TabIndex = 1;
            this.cbAverage.Text = "Average";
            this.cbAverage.UseVisualStyleBackColor = true;
            this.cbAverage.CheckedChanged += new System.EventHandler(this.AverageCheckChanged);
            // 
            // cbPeak
            // 
            this.cbPeak.AutoSize = true;
            this.cbPeak.Location = new System.Drawing.Point(8, 95);
            this.cbPeak.Margin = new System.Windows.Forms.Padding(4);
            this.cbPeak.Name = "cbPeak";
            this.cbPeak.Size = new System.Drawing.Size(62, 21);
            this.cbPeak.TabIndex = 0;
            this.cbPeak.Text = "Peak";
            this.cbPeak.UseVisualStyleBackColor = true;
            // 
            // gbCalibration
            // 
            this.gbCalibration.Controls.Add(this.cbCalDue);
            this.gbCalibration.Controls.Add(this.nudCalDays);
            this.gbCalibration.Location = new System.Drawing.Point(575, 194);
            this.gbCalibration.Margin = new System.Windows.Forms.Padding(4);
            this.gbCalibration.Name = "gbCalibration";
            this.gbCalibration.Padding = new System.Windows.Forms.Padding(4);
            this.gbCalibration.Size = new System.Drawing.Size(257, 97);
            this.gbCalibration.TabIndex = 3;
            this.gbCalibration.TabStop = false;
            this.gbCalibration.Text = "Calibration";
            // 
            // cbCalDue
            // 
            this.cbCalDue.AutoSize = true;
            this.cbCalDue.Location = new System.Drawing.Point(8, 25);
            this.cbCalDue.Margin = new System.Windows.Forms.Padding(4);
            this.cbCalDue.Name = "cbCalDue";
            this.cbCalDue.Size = new System.Drawing.Size(127, 21);
            this.cbCalDue.TabIndex = 1;
            this.cbCalDue.Text = "Calibration Due";
            this.cbCalDue.UseVisualStyleBackColor = true;
            // 
            // nudCalDays
            // 
            this.nudCalDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nudCalDays.Location = new System.Drawing.Point(9, 54);
            this.nudCalDays.Margin = new System.Windows.Forms.Padding(4);
            this.nudCalDays.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nudCalDays.Name = "nudCalDays";
            this.nudCalDays.Size = new System.Drawing.Size(68, 29);
            this.nudCalDays.TabIndex = 0;
            this.nudCalDays.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            // 
            // cbShowTwa
            // 
            this.cbShowTwa.AutoSize = true;
            this.cbShowTwa.Location = new System.Drawing.Point(19, 205);
            this.cbShowTwa.Margin = new System.Windows.Forms.Padding(4);
            this.cbShowTwa.Name = "cbShowTwa";
            this.cbShowTwa.Size = new System.Drawing.Size(136, 21);
            this.cbShowTwa.TabIndex = 6;
            this.cbShowTwa.Text = "Show TWA Page";
            this.cbShowTwa.UseVisualStyleBackColor = true;
            // 
            // cbShowStel
            // 
            this.cbShowStel.AutoSize = true;
            this.cbShowStel.Location = new System.Drawing.Point(19, 175);
            this.cbShowStel.Margin = new System.Windows.Forms.Padding(4);
            this.cbShowStel.Name = "cbShowStel";
            this.cbShowStel.Size = new System.Drawing.Size(140, 21);
            this.cbShowStel.TabIndex = 5;
            this.cbShowStel.Text = "Show STEL Page";
            this.cbShowStel.UseVisualStyleBackColor = true;
            // 
            // cbShowPeak
            // 
            this.cbShowPeak.AutoSize = true;
            this.cbShowPeak.Location = new System.Drawing.Point(19, 145);
            this.cbShowPeak.Margin = new System.Windows.Forms.Padding(4);
            this.cbShowPeak.Name = "cbShowPeak";
            this.cbShowPeak.Size = new System.Drawing.Size(137, 21);
            this.cbShowPeak.TabIndex = 4;
            this.cbShowPeak.Text = "Show Peak Page";
            this.cbShowPeak.UseVisualStyleBackColor = true;
            // 
            // cbLed
            // 
            this.cbLed.AutoSize = true;
            this.cbLed.Location = new System.Drawing.Point(19, 115);
            this.cbLed.Margin = new System.Windows.Forms.Padding(4);
            this.cbLed.Name = "cbLed";
            this.cbLed.Size = new System.Drawing.Size(90, 21);
            this.cbLed.TabIndex = 3;
            this.cbLed.Text = "Safe LED";
            this.cbLed.UseVisualStyleBackColor = true;
            // 
            // cbMilTime
            // 
            this.cbMilTime.AutoSize = true;
            this.cbMilTime.Location = new System.Drawing.Point(19, 85);
            this.cbMilTime.Margin = new System.Windows.Forms.Padding(4);
            this.cbMilTime.Name = "cbMilTime";
            this.cbMilTime.Size = new System.Drawing.Size(116, 21);
            this.cbMilTime.TabIndex = 2;
            this.cbMilTime.Text = "24 Hour Time";
            this.cbMilTime.UseVisualStyleBackColor = true;
            // 
            // cbFreshAir
            // 
            this.cbFreshAir.AutoSize = true;
            this.cbFreshAir.Location = new System.Drawing.Point(19, 55);
            this.cbFreshAir.Margin = new System.Windows.Forms.Padding(4);
            this.cbFreshAir.Name = "cbFreshAir";
            this.cbFreshAir.Size = new System.Drawing.Size(128, 21);
            this.cbFreshAir.TabIndex = 1;
            this.cbFreshAir.Text = "Fresh Air Setup";
            this.cbFreshAir.UseVisualStyleBackColor = true;
            // 
            // cbOperatingBeep
            // 
            this.cbOperatingBeep.AutoSize = true;
            this.cbOperatingBeep.Location = new System.Drawing.Point(19, 25);
            this.cbOperatingBeep.Margin = new System.Windows.Forms.Padding(4);
            this.cbOperatingBeep.Name = "cbOperatingBeep";
            this.cbOperatingBeep.Size = new System.Drawing.Size(130, 21);
            this.cbOperatingBeep.TabIndex = 0;
            this.cbOperatingBeep.Text = "Operating Beep";
            this.cbOperatingBeep.UseVisualStyleBackColor = true;
            // 
            // btUpdate
            // 
            this.btUpdate.Location = new System.Drawing.Point(16, 460);
            this.btUpdate.Margin = new System.Windows.Forms.Padding(4);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btUpdate.Size = new System.Drawing.Size(199, 42);
            this.btUpdate.TabIndex = 5;
            this.btUpdate.Text = "Update";
            this.btUpdate.UseVisualStyleBackColor = false;
            this.btUpdate.Click += new System.EventHandler(this.UpdateClick);
            // 
            // btRefresh
            // 
            this.btRefresh.Location = new System.Drawing.Point(223, 460);
            this.btRefresh.Margin = new System.Windows.Forms.Padding(4);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btRefresh.Size = new System.Drawing.Size(199, 42);
            this.btRefresh.TabIndex = 6;
            this.btRefresh.Text = "Refresh";
            this.btRefresh.UseVisualStyleBackColor = false;
            this.btRefresh.Click += new System.EventHandler(this.RefreshClick);
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(633, 460);
            this.btClose.Margin = new System.Windows.Forms.Padding(4);
            this.btClose.Name = "btClose";
            this.btClose.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btClose.Size = new System.Drawing.Size(199, 42);
            this.btClose.TabIndex = 7;
            this.btClose.Tag = "NoClose";
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = false;
            this.btClose.Click += new System.EventHandler(this.CloseClick);
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add(this.cbShowTwa);
            this.gbOptions.Controls.Add(this.cbShowStel);
            this.gbOptions.Controls.Add(this.cbShowPeak);
            this.gbOptions.Controls.Add(this.cbLed);
            this.gbOptions.Controls.Add(this.cbMilTime);
            this.gbOptions.Controls.Add(this.cbFreshAir);
            this.gbOptions.Controls.Add(this.cbOperatingBeep);
            this.gbOptions.Location = new System.Drawing.Point(20, 106);
            this.gbOptions.Margin = new System.Windows.Forms.Padding(4);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Padding = new System.Windows.Forms.Padding(4);
            this.gbOptions.Size = new System.Drawing.Size(257, 250);
            this.gbOptions.TabIndex = 4;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "Options";
            // 
            // comLanguage
            // 
            this.comLanguage.FormattingEnabled = true;
            this.comLanguage.Location = new System.Drawing.Point(8, 25);
            this.comLanguage.Margin = new System.Windows.Forms.Padding(4);
            this.comLanguage.Name = "comLanguage";
            this.comLanguage.Size = new System.Drawing.Size(240, 25);
            this.comLanguage.TabIndex = 8;
            this.comLanguage.Text = "Language";
            // 
            // gbLanguage
            // 
            this.gbLanguage.Controls.Add(this.comLanguage);
            this.gbLanguage.Location = new System.Drawing.Point(575, 109);
            this.gbLanguage.Margin = new System.Windows.Forms.Padding(4);
            this.gbLanguage.Name = "gbLanguage";
            this.gbLanguage.Padding = new System.Windows.Forms.Padding(4);
            this.gbLanguage.Size = new System.Drawing.Size(257, 77);
            this.gbLanguage.TabIndex = 10;
            this.gbLanguage.TabStop = false;
            this.gbLanguage.Text = "Language";
            // 
            // gbBacklight
            // 
            this.gbBacklight.Controls.Add(this.comBacklight);
            this.gbBacklight.Location = new System.Drawing.Point(20, 364);
            this.gbBacklight.Margin = new System.Windows.Forms.Padding(4);
            this.gbBacklight.Name = "gbBacklight";
            this.gbBacklight.Padding = new System.Windows.Forms.Padding(4);
            this.gbBacklight.Size = new System.Drawing.Size(257, 77);
            this.gbBacklight.TabIndex = 11;
            this.gbBacklight.TabStop = false;
            this.gbBacklight.Text = "Backlight";
            // 
            // comBacklight
            // 
            this.comBacklight.FormattingEnabled = true;
            this.comBacklight.Location = new System.Drawing.Point(12, 30);
            this.comBacklight.Margin = new System.Windows.Forms.Padding(4);
            this.comBacklight.Name = "comBacklight";
            this.comBacklight.Size = new System.Drawing.Size(235, 25);
            this.comBacklight.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.configBanner);
            this.panel1.Controls.Add(this.detectorLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(847, 101);
            this.panel1.TabIndex = 12;
            // 
            // configBanner
            // 
            this.configBanner.Image = global::Elronex.Link.Properties.Resources._2_D_Green_Tab;
            this.configBanner.InitialImage = global::Elronex.Link.Properties.Resources._2_D_Green_Tab;
            this.configBanner.Location = new System.Drawing.Point(4, 4);
            this.configBanner.Margin = new System.Windows.Forms.Padding(4);
            this.configBanner.Name = "configBanner";
            this.configBanner.Size = new System.Drawing.Size(88, 93);
            this.configBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.configBanner.TabIndex = 1;
            this.configBanner.TabStop = false;
            // 
            // detectorLabel
            // 
            this.detectorLabel.AutoSize = true;
            this.detectorLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.detectorLabel.Location = new System.Drawing.Point(100, 25);
            this.detectorLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.detectorLabel.Name = "detectorLabel";
            this.detectorLabel.Size = new System.Drawing.Size(0, 42);
            this.detectorLabel.TabIndex = 0;
            // 
            // ElronexDetectorConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(847, 519);
            this.Controls.Add(this.gbCalibration);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gbBacklight);
            this.Controls.Add(this.gbLanguage);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btRefresh);
            this.Controls.Add(this.btUpdate);
            this.Controls.Add(this.gbOptions);
            this.Controls.Add(this.gbPeriodic);
            this.Controls.Add(this.gbLabel);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "ElronexDetectorConfig";
            this.Text = "ElronexDetectorConfig";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ElronexDetectorConfigFormClosing);
            this.Load += new System.EventHandler(this.ElronexDetectorConfigLoad);
            this.gbLabel.ResumeLayout(false);
            this.gbLabel.PerformLayout();
            this.gbPeriodic.ResumeLayout(false);
            this.gbPeriodic.PerformLayout();
            this.gbCalibration.ResumeLayout(false);
            this.gbCalibration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCalDays)).EndInit();
            this.gbOptions.ResumeLayout(false);
            this.gbOptions.PerformLayout();
            this.gbLanguage.ResumeLayout(false);
            this.gbBacklight.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.configBanner)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer-created controls, built and laid out in InitializeComponent.
        /// </summary>
        private GroupBox gbLabel;
        private Label lbCompany;
        private TextBox txCompany;
        private TextBox txDepartment;
        private Label lbDepartment;
        private TextBox txName;
        private Label lbName;
        private GroupBox gbPeriodic;
        private CheckBox cbAverage;
        private CheckBox cbPeak;
        private GroupBox gbCalibration;
        private CheckBox cbLed;
        private CheckBox cbMilTime;
        private CheckBox cbFreshAir;
        private CheckBox cbOperatingBeep;
        private CheckBox cbShowTwa;
        private CheckBox cbShowStel;
        private CheckBox cbShowPeak;
        private NButton btUpdate;
        private NButton btRefresh;
        private NButton btClose;
        private CheckBox cbCalDue;
        /// <summary>
        /// Day count; the designer limits it to 0 through 180, which keeps the byte cast in
        /// UpdateCalDue in range.
        /// </summary>
        private NumericUpDown nudCalDays;
        private GroupBox gbOptions;
        private ComboBox comLanguage;
        private GroupBox gbLanguage;
        private GroupBox gbBacklight;
        /// <summary>
        /// Backlight list; its items come from SetUiText and its GetBacklightComboIndex helper
        /// picks the item for a device reply.
        /// </summary>
        private BacklightComboBox comBacklight;
        private Panel panel1;
        /// <summary>
        /// Header text showing the detector's friendly name, or the attach prompt while no detector
        /// answers.
        /// </summary>
        private Label detectorLabel;
        private PictureBox configBanner;
        /// <summary>
        /// Periodic list; GetPeriodicComboIndex, SelectedPeriodicLogInterval and
        /// SetIndexForAverageMeasureMode on this custom type carry the value mapping used by
        /// refresh, update and the Average handler.
        /// </summary>
        private PeriodicIntervalComboBox comPeriodic;
    }
}

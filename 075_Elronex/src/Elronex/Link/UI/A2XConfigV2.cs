/*
 * Reads and writes an instrument's settings over an IR adapter at 9600 baud; the check boxes,
 * combo boxes and up-down control on the form mirror the device's option blocks. Refresh opens a
 * new adapter connection and runs a fixed list of Refresh steps, each fetching one block with a
 * Get call and copying it into the controls; a step that throws UpdateFailedException adds a
 * translated message to the returned text, and the list goes on. Update opens its own connection
 * and runs updateActions in order, each reading a block, overwriting fields from the controls and
 * writing it back; the first exception stops the list and reports failure. Both paths hold
 * syncLock and show a wait cursor while they run. User-click handlers keep some option pairs from
 * being checked together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MELVATIA.StellarSeries;
using Elronex.Internationalization;
using Elronex.IrDA;
using Elronex.Link.Controls;
using Elronex.Link.Elronex.Stellar.Data;
using Elronex.Link.Util;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Primitives;
using Elronex.Trace;
using Nevron.UI.WinForm.Controls;

namespace Elronex.Link.UI
{
  public partial class A2XConfigV2 : ElronexEncodingUI
  {
    #region Fields
    /// <summary>
    /// Ordered steps that UpdateDevice runs on one open connection. The order matters: the model
    /// check comes first, so a wrong device stops the update before anything is written, and the
    /// clearing step comes before the steps that set the same options from the form.
    /// </summary>
    private readonly List<Action<ISerialCommunicator, IDeviceApi>> updateActions;
    #endregion

    public A2XConfigV2()
    {
      // Creates the controls that SetUiText and InitHelperAndFields use, so it must come first.
      InitializeComponent();
      InitHelperAndFields(txCompany, txDepartment, txName);
      SetUiText();
      // Steps that are not defined in this file (UpdateName, UpdateDepartment, UpdateCompany) run
      // in the same sequence as the others and get the same communicator and api.
      updateActions = new List<Action<ISerialCommunicator, IDeviceApi>>
      {
        EnsureThatCurrentInstrumentIsConnected,
        ClearMutuallyExclusiveOptions,
        UpdateCalDue,
        UpdateMotionAlert,
        UpdateGeneralOptions,
        UpdateGeneralOptions2,
        UpdateAlwaysOnMode,
        UpdateBacklight,
        UpdatePeriodicOptions,
        UpdateName,
        UpdateDepartment,
        UpdateCompany,
        UpdateUiPages
      };
    }

    private void ElronexDetectorConfigLoad(object sender, EventArgs e)
    {
      // Fills the form from the device as soon as it opens. Any exception other than
      // UpdateFailedException, such as a failure while opening the adapter, reaches this handler
      // and is not caught here.
      RefreshFromInstrument();
    }

    #region Translation Support
    /// <summary>
    /// Replaces the designer's placeholder texts with localized strings and rebuilds both combo
    /// lists. Each ComboItem pairs a displayed label with the raw value that is sent to or matched
    /// against the device.
    /// </summary>
    private void SetUiText()
    {
      Text = ResourceStrings.GetString("resInstrumentSetup");
      lbName.Text = ResourceStrings.GetString("resName");
      lbCompany.Text = ResourceStrings.GetString("resCompany");
      lbDepartment.Text = ResourceStrings.GetString("resDepartment");
      cbOperatingBeep.Text = ResourceStrings.GetString("resOperatingBeep");
      cbFreshAir.Text = ResourceStrings.GetString("resFreshAirSetup");
      cbAlwaysOnMode.Text = ResourceStrings.GetString("resAlwaysOnMode");
      cbComplianceMode.Text = ResourceStrings.GetString("resComplianceMode");
      cbUnitsHiding.Text = ResourceStrings.GetString("resUnitsHiding");
      cbPersistentAlarm.Text = ResourceStrings.GetString("resPersistentAlarm");
      cbMotionAlarm.Text = ResourceStrings.GetString("resMotionAlert");
      cbFlowTest.Text = ResourceStrings.GetString("FLOW_TEST_ENABLED");
      cbAutoSleepMode.Text = ResourceStrings.GetString("AUTO_SLEEP_MODE");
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

      // Clearing first means that calling this again, for example after a language change, does
      // not add the items a second time.
      if (comBacklight.Items.Count != 0)
        comBacklight.Items.Clear();

      // Backlight values are stored as given and are not in label order. For example, "10 s" is
      // stored as 110, while "10 min" is stored as 10.
      comBacklight.Items.Add(ComboItem.New(string.Format("{0}", ResourceStrings.GetString("resOff")), 0));
      comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 10, ResourceStrings.GetString("resSS")), 110));
      comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 30, ResourceStrings.GetString("resSS")), 130));
      comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 1, ResourceStrings.GetString("resMM")), 1));
      comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 3, ResourceStrings.GetString("resMM")), 3));
      comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 5, ResourceStrings.GetString("resMM")), 5));
      comBacklight.Items.Add(ComboItem.New(string.Format("{0} {1}", 10, ResourceStrings.GetString("resMM")), 10));
      comBacklight.Items.Add(ComboItem.New(string.Format("{0}", ResourceStrings.GetString("resOn")), 249));

      if (comPeriodic.Items.Count != 0)
        comPeriodic.Items.Clear();

      // In the periodic list, each value equals the label's duration divided by 15 seconds. For
      // example, 3 minutes is 180 s / 15 = 12, and 15 minutes is 900 / 15 = 60. Off is 0.
      comPeriodic.Items.Add(ComboItem.New(string.Format("{0}", ResourceStrings.GetString("resOff")), 0));
      comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 15, ResourceStrings.GetString("resSS")), 1));
      comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 30, ResourceStrings.GetString("resSS")), 2));
      comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 1, ResourceStrings.GetString("resMM")), 4));
      comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 3, ResourceStrings.GetString("resMM")), 12));
      comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 5, ResourceStrings.GetString("resMM")), 20));
      comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 10, ResourceStrings.GetString("resMM")), 40));
      comPeriodic.Items.Add(ComboItem.New(string.Format("{0} {1}", 15, ResourceStrings.GetString("resMM")), 60));

      // A fixed heading, not translated and not read from the device.
      detectorLabel.Text = "Altair 2X";
    }
    #endregion

    #region Actions
    private void CloseClick(object sender, EventArgs e)
    {
      Close();
    }

    private void UpdateClick(object sender, EventArgs e)
    {
      // UpdateDevice catches every exception and returns false, so this call does not throw.
      var updated = UpdateDevice();
      if (!updated)
      {
        // When the update fails, the form is not refreshed. The controls then still show what the
        // user entered, not what the device holds, so it is unknown which steps were applied
        // before the failure.
        var updateFailedDialog = DialogHelper.ShowUpdateFailureDialog(this);
        updateFailedDialog.Show(this);
        return;
      }

      // After a successful write, the device is read back so the form shows what it actually
      // stored. If any refresh step reported a problem, the error detail is shown instead of the
      // success dialog.
      var refreshResult = RefreshFromInstrument();
      if (refreshResult.Length != 0)
        DialogHelper.ShowErrorDetail(this, refreshResult.ToString()).Show(this);
      else
        DialogHelper.ShowUpdateSuccessDialog(this).Show(this);
    }

    private void RefreshClick(object sender, EventArgs e)
    {
      // An empty builder means every refresh step either succeeded or failed without reporting.
      // Only UpdateFailedException messages are collected here.
      var details = RefreshFromInstrument();
      if (details.Length != 0)
      {
        DialogHelper.ShowErrorDetail(this, details.ToString()).Show(this);
      }
    }
    #endregion

    #region Update
    /// <summary>
    /// Runs every entry of updateActions in order on a single connection. It returns true only when
    /// all steps finish without throwing. A step that merely logs a failed Set call still counts as
    /// success. The lock keeps an update from overlapping a refresh that runs on another thread.
    /// </summary>
    private bool UpdateDevice()
    {
      bool status;
      lock (syncLock)
      {
        Cursor.Current = Cursors.WaitCursor;
        try
        {
          // The using block disposes the adapter even when a step throws, before the catch block
          // sets status to false.
          using (var communicator = IrAdapter.New())
          {
            communicator.ChangeBaud(9600);
            communicator.Open();
            var api = StellarDeviceBase.GetApi(communicator);
            // An exception thrown by any step skips all remaining steps. Settings written by
            // earlier steps stay on the device.
            foreach (var updateAction in updateActions)
            {
              updateAction.Invoke(communicator, api);
            }
          }

          status = true;
        }
        catch (Exception)
        {
          status = false;
        }
        finally
        {
          Cursor.Current = Cursors.Arrow;
        }
      }

      return status;
    }

    /// <summary>
    /// Reads the model and software version and compares the trimmed model name with "ALT2X". Any
    /// other name throws InvalidDeviceException, which UpdateDevice turns into a false result
    /// before any setting has been written.
    /// </summary>
    private void EnsureThatCurrentInstrumentIsConnected(ISerialCommunicator communicator, IDeviceApi api)
    {
      var modelReturn = api.CallEx<Model>(StellarInteraction.CallType.GetModelSoftwareVersion,
        new ParameterlessCall(), Model.Deserialize, communicator);

      if (modelReturn.Item2.Name.Trim() != "ALT2X")
      {
        throw new InvalidDeviceException();
      }
    }

    /// <summary>
    /// Switches off ManDown in the alarm options, SleepMode in the general options, and the forced
    /// always-on mode. Later steps then set each of these from its check box. A failed read or
    /// write here is only logged, and the update continues.
    /// </summary>
    private void ClearMutuallyExclusiveOptions(ISerialCommunicator communicator, IDeviceApi api)
    {
      var alarmOptionsReturn = api.CallEx<AlarmOptions>(StellarInteraction.CallType.GetAlarmOptions,
        new ParameterlessCall(), AlarmOptions.Deserialize, communicator);

      if (alarmOptionsReturn.Item1)
      {
        var updatedAlarmOptions = alarmOptionsReturn.Item2;
        // The block that was read is written back with only ManDown changed, so the other alarm
        // settings keep their device values.
        updatedAlarmOptions.ManDown = OptionState.Inactive;
        var indicator =
          api.CallEx<AlarmOptions>(StellarInteraction.CallType.SetAlarmOptions,
            updatedAlarmOptions, AlarmOptions.Deserialize, communicator);

        if (!indicator.Item1)
        {
          Logger.WriteLine(string.Format("Could not set alarm options {0}", updatedAlarmOptions));
        }
      }
      else
      {
        Logger.WriteLine(string.Format("Could not read AlarmOptions for the A2X"));
      }

      var generalOptionsReturn =
        api.CallEx<global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions>(StellarInteraction.CallType.GetGeneralOptions,
          new ParameterlessCall(), global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions.Deserialize, communicator);

      if (generalOptionsReturn.Item1)
      {
        var generalOptions = generalOptionsReturn.Item2;
        // As with the alarm options, only SleepMode changes here, and the rest of the general
        // options block is sent back unchanged.
        generalOptions.SleepMode = OptionState.Inactive;
        var indicator = api.CallEx<global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions>(StellarInteraction.CallType.SetGeneralOptions, generalOptions,
          global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions.Deserialize, communicator);

        if (!indicator.Item1)
        {
          Logger.WriteLine(string.Format("Could not set general options {0}", generalOptions));
        }
      }
      else
      {
        Logger.WriteLine(string.Format("Could not read general options for A2X"));
      }

      var forceAlwaysOnReturn =
        api.CallEx<AlwaysOnOption>(StellarInteraction.CallType.GetForceAlwaysOn,
          new ParameterlessCall(), AlwaysOnOption.Deserialize, communicator);


      if (forceAlwaysOnReturn.Item1)
      {
        var forceAlwaysOn = forceAlwaysOnReturn.Item2;
        // The forced always-on setting is read first so that the exact block returned by the
        // device is written back with the mode switched off.
        forceAlwaysOn.AlwaysOnMode = OptionState.Inactive;
        var newForceAlwaysOnReturn = api.CallEx<AlwaysOnOption>(StellarInteraction.CallType.SetForceAlwaysOn,
          forceAlwaysOn, AlwaysOnOption.Deserialize, communicator);

        if (!newForceAlwaysOnReturn.Item1)
        {
          Logger.WriteLine(string.Format("Could not set Always On Mode to {0}", forceAlwaysOn));
        }
      }
      else
      {
        Logger.WriteLine(string.Format("Could not read Always On Mode for A2X"));
      }
    }

    /// <summary>
    /// Runs after ClearMutuallyExclusiveOptions has cleared ManDown, and before
    /// UpdateGeneralOptions sets SleepMode. The check-box click handlers try to keep these two from
    /// both being checked.
    /// </summary>
    private void UpdateMotionAlert(ISerialCommunicator communicator, IDeviceApi api)
    {
      var alarmReturn = api.CallEx<AlarmOptions>(StellarInteraction.CallType.GetAlarmOptions,
        new ParameterlessCall(), AlarmOptions.Deserialize, communicator);

      if (alarmReturn.Item1)
      {
        var alarmOptions = alarmReturn.Item2;
        // OptionStateHelper.FromBool turns the check box state into the device's OptionState. The
        // remaining alarm option fields keep the values that were just read.
        alarmOptions.ManDown = OptionStateHelper.FromBool(cbMotionAlarm.Checked);
        var indicator =
          api.CallEx<AlarmOptions>(StellarInteraction.CallType.SetAlarmOptions,
            alarmOptions, AlarmOptions.Deserialize, communicator);

        if (!indicator.Item1)
          Logger.WriteLine(string.Format("Could not set alarm options {0}", alarmOptions));
      }
      else
      {
        Logger.WriteLine(string.Format("Could not read alarm options for A2X"));
      }
    }

    /// <summary>
    /// Read, modify, write: only the five fields backed by check boxes change, and any other field
    /// in the block is written back as read. If the read fails, nothing is written and the step
    /// only logs.
    /// </summary>
    private void UpdateGeneralOptions(ISerialCommunicator communicator, IDeviceApi api)
    {
      var generalOptionsReturn =
        api.CallEx<global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions>(StellarInteraction.CallType.GetGeneralOptions,
          new ParameterlessCall(), global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions.Deserialize, communicator);

      if (generalOptionsReturn.Item1)
      {
        var generalOptions = generalOptionsReturn.Item2;
        generalOptions.OperatingBeep = OptionStateHelper.FromBool(cbOperatingBeep.Checked);
        generalOptions.FreshAirSetup = OptionStateHelper.FromBool(cbFreshAir.Checked);
        generalOptions.SafeLed = OptionStateHelper.FromBool(cbLed.Checked);
        generalOptions.FlowCheck = OptionStateHelper.FromBool(cbFlowTest.Checked);
        // The sleep mode comes from the Auto-Sleep check box and overwrites the Inactive state
        // written during the clearing step.
        generalOptions.SleepMode = OptionStateHelper.FromBool(cbAutoSleepMode.Checked);
        var indication =
          api.CallEx<global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions>(StellarInteraction.CallType.SetGeneralOptions, generalOptions,
            global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions.Deserialize, communicator);

        if (!indication.Item1)
          Logger.WriteLine(string.Format("Could not set general options {0}", generalOptions));
      }
      else
      {
        Logger.WriteLine(string.Format("Could not read general options for A2X"));
      }
    }

    /// <summary>
    /// Same read-modify-write pattern as UpdateGeneralOptions, applied to the second general
    /// options block and its three check boxes.
    /// </summary>
    private void UpdateGeneralOptions2(ISerialCommunicator communicator, IDeviceApi api)
    {
      var generalOptionsReturn =
        api.CallEx<GeneralOptions2>(StellarInteraction.CallType.GetGeneralOptions2,
          new ParameterlessCall(), GeneralOptions2.Deserialize, communicator);

      if (generalOptionsReturn.Item1)
      {
        var generalOptions = generalOptionsReturn.Item2;
        generalOptions.ComplianceMode = OptionStateHelper.FromBool(cbComplianceMode.Checked);
        generalOptions.UnitsHiding = OptionStateHelper.FromBool(cbUnitsHiding.Checked);
        generalOptions.PersistentAlarm = OptionStateHelper.FromBool(cbPersistentAlarm.Checked);
        var indication =
          api.CallEx<GeneralOptions2>(StellarInteraction.CallType.SetGeneralOptions2, generalOptions,
            GeneralOptions2.Deserialize, communicator);

        if (!indication.Item1)
          Logger.WriteLine(string.Format("Could not set general options 2 {0}", generalOptions));
      }
      else
      {
        Logger.WriteLine(string.Format("Could not read general options 2 for A2X"));
      }
    }

    /// <summary>
    /// The Set call sends a new AlwaysOnOption built directly from the check box. The copy that was
    /// read and modified is used only in the log message. If the read fails, nothing is sent.
    /// </summary>
    private void UpdateAlwaysOnMode(ISerialCommunicator communicator, IDeviceApi api)
    {
      var forceAlwaysOnReturn =
        api.CallEx<AlwaysOnOption>(StellarInteraction.CallType.GetForceAlwaysOn,
          new ParameterlessCall(), AlwaysOnOption.Deserialize, communicator);


      if (forceAlwaysOnReturn.Item1)
      {
        var forceAlwaysOn = forceAlwaysOnReturn.Item2;
        forceAlwaysOn.AlwaysOnMode = OptionStateHelper.FromBool(cbAlwaysOnMode.Checked);
        var newForceAlwaysOnReturn = api.CallEx<AlwaysOnOption>(StellarInteraction.CallType.SetForceAlwaysOn,
          new AlwaysOnOption(cbAlwaysOnMode.Checked), AlwaysOnOption.Deserialize, communicator);

        if (!newForceAlwaysOnReturn.Item1)
        {
          Logger.WriteLine(string.Format("Could not set Always On Mode to {0}", forceAlwaysOn));
        }
      }
      else
      {
        Logger.WriteLine(string.Format("Could not read Always On Mode for A2X"));
      }
    }

    /// <summary>
    /// Starts from the device's current page status and sets or clears one flag per check box, so
    /// flags without a check box here keep their read value. Disabled check boxes, whose pages
    /// RefreshUiPages found unsupported, still contribute their Checked state.
    /// </summary>
    private void UpdateUiPages(ISerialCommunicator communicator, IDeviceApi api)
    {
      var uiPagesReturn = api.CallEx<UIPages>(StellarInteraction.CallType.GetUiPageStatus, new ParameterlessCall(),
        UIPages.Deserialize, communicator);

      var uiPages = uiPagesReturn.Item2;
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

      var indication = api.CallEx<UIPages>(StellarInteraction.CallType.SetUiPageStatus, 
        uiPages, UIPages.Deserialize, communicator);

      if (!indication.Item1)
      {
        Logger.WriteLine("Could not set UI Pages State!");
      }
    }

    private void UpdatePeriodicOptions(ISerialCommunicator communicator, IDeviceApi api)
    {
      // When nothing is selected, selecting index 0 (Off, value 0) raises
      // ComPeriodicSelectedIndexChanged. Because 0 is not 4, that handler clears Average before
      // the next line reads cbAverage.Checked.
      if (comPeriodic.SelectedItem == null)
        comPeriodic.SelectedIndex = 0;
      var result = new DatalogOptions(cbAverage.Checked, cbPeak.Checked, comPeriodic.SelectedPeriodicLogInterval);

      var indicator = api.CallEx<DatalogOptions>(StellarInteraction.CallType.SetDatalogOptions, 
        result, DatalogOptions.Deserialize, communicator);

      if (!indicator.Item1)
        Logger.WriteLine(string.Format("Could not set periodic options - {0}", result));
    }

    private void UpdateBacklight(ISerialCommunicator communicator, IDeviceApi api)
    {
      // With no backlight item selected, this step sends nothing and the device keeps its current
      // timeout.
      var timeout = comBacklight.SelectedItem as ComboItem;
      if (timeout == null)
        return;
      var backlightOption = new BacklightOptions(timeout.Value);

      var indicator = api.CallEx<BacklightOptions>(StellarInteraction.CallType.SetBacklightTimeout, 
        backlightOption, BacklightOptions.Deserialize, communicator);

      if (!indicator.Item1)
        Logger.WriteLine(string.Format("Could not set backlight options - {0}", backlightOption));
    }

    private void UpdateCalDue(ISerialCommunicator communicator, IDeviceApi api)
    {
      // The cast to byte cannot overflow, because the designer limits the up-down to 0..180.
      var calDueParameters = new CalDueParameters(cbCalDue.Checked, (byte)nudCalDays.Value);
      var ieee = api.CallEx<CalDueParameters>(StellarInteraction.CallType.SetCalibrationDue,
        calDueParameters, CalDueParameters.Deserialize, communicator);
      if (!ieee.Item1)
        Logger.WriteLine(string.Format("Could not set cal due parameters - {0}", calDueParameters));
    }
    #endregion

    #region Refresh
    /// <summary>
    /// Runs the read steps and returns the collected error messages; an empty builder means no step
    /// reported a problem. Unlike the update list, this list has no model check and no clearing
    /// step. Exceptions other than UpdateFailedException reach the caller, although the finally
    /// block still restores the cursor.
    /// </summary>
    private StringBuilder RefreshFromInstrument()
    {
      StringBuilder indicator;
      lock (syncLock)
      {
        try
        {
          Cursor.Current = Cursors.WaitCursor;
          // RefreshGeneralOptions sets cbAlwaysOnMode from the general options.
          // RefreshAlwaysOnMode runs after it and overwrites the check box from the forced
          // always-on block, so the latter decides what is shown.
          indicator = RefreshTargetList(
            RefreshCalDue,
            RefreshMotionAlert,
            RefreshGeneralOptions,
            RefreshGeneralOptions2,
            RefreshAlwaysOnMode,
            RefreshBacklight,
            RefreshPeriodicOptions,
            RefreshName,
            RefreshDepartment,
            RefreshCompany,
            RefreshUiPages);
        }
        finally
        {
          Cursor.Current = Cursors.Arrow;
        }
      }

      return indicator;
    }

    /// <summary>
    /// Opens one adapter connection, runs each operation through TryRefreshingItem, and adds one
    /// line per reported failure. A failure in one operation does not skip the ones after it.
    /// </summary>
    private static StringBuilder RefreshTargetList(params Action<ISerialCommunicator, IDeviceApi>[] operations)
    {
      var stringBuilder = new StringBuilder();
      using (var communicator = IrAdapter.New())
      {
        communicator.ChangeBaud(9600);
        communicator.Open();
        var api = StellarDeviceBase.GetApi(communicator);

        foreach (var operation in operations)
        {
          var exceptionMessage = TryRefreshingItem(operation, communicator, api);
          // TryRefreshingItem returns string.Empty when nothing was reported, so only steps that
          // failed add a line.
          if (exceptionMessage != string.Empty)
          {
            stringBuilder.AppendLine(exceptionMessage);
          }
        }
      }

      return stringBuilder;
    }

    /// <summary>
    /// Runs one read step. The message of UpdateFailedException is a resource key, for example
    /// "resGeneralOptions", which is turned into localized text here. Other exception types are not
    /// caught; they stop the whole list and pass up through RefreshTargetList.
    /// </summary>
    private static string TryRefreshingItem(Action<ISerialCommunicator, IDeviceApi> operation, ISerialCommunicator communicator, IDeviceApi api)
    {
      var indicator = string.Empty;
      try
      {
        operation.Invoke(communicator, api);
      }
      catch (UpdateFailedException e)
      {
        indicator = ResourceStrings.GetString(e.Message);
      }

      return indicator;
    }

    /// <summary>
    /// A failed read here throws nothing and reports nothing. The check box keeps its earlier
    /// state, and nothing is added to the error text.
    /// </summary>
    private void RefreshMotionAlert(ISerialCommunicator communicator, IDeviceApi api)
    {
      var options = api.CallEx<AlarmOptions>(StellarInteraction.CallType.GetAlarmOptions,
        new ParameterlessCall(), AlarmOptions.Deserialize, communicator);

      if (options.Item1)
      {
        var alarmOptions = options.Item2;
        UIHelper.SetCheckBox(true, alarmOptions.ManDown, cbMotionAlarm);
      }
    }

    private void RefreshGeneralOptions(ISerialCommunicator communicator, IDeviceApi api)
    {
      var generalOptions = api.CallEx<global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions>(StellarInteraction.CallType.GetGeneralOptions,
        new ParameterlessCall(), global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions.Deserialize, communicator);

      // Throws so that TryRefreshingItem records the failure and the remaining refresh steps still
      // run. The check boxes keep their earlier state.
      if (!generalOptions.Item1)
        throw new UpdateFailedException("resGeneralOptions");
      var options = generalOptions.Item2;
      UIHelper.SetCheckBox(true, options.OperatingBeep, cbOperatingBeep);
      UIHelper.SetCheckBox(true, options.FreshAirSetup, cbFreshAir);
      UIHelper.SetCheckBox(true, options.SafeLed, cbLed);
      UIHelper.SetCheckBox(true, options.FlowCheck, cbFlowTest);
      UIHelper.SetCheckBox(true, options.SleepMode, cbAutoSleepMode);
      // This value is set again by RefreshAlwaysOnMode, which runs later in the list.
      UIHelper.SetCheckBox(true, options.AlwaysOn, cbAlwaysOnMode);
    }

    private void RefreshGeneralOptions2(ISerialCommunicator communicator, IDeviceApi api)
    {
      var generalOptions = api.CallEx<GeneralOptions2>(StellarInteraction.CallType.GetGeneralOptions2,
        new ParameterlessCall(), GeneralOptions2.Deserialize, communicator);

      // Uses the same resource key as the first general options block, so a failure in either
      // block produces the same message.
      if (!generalOptions.Item1)
        throw new UpdateFailedException("resGeneralOptions");
      var options = generalOptions.Item2;
      UIHelper.SetCheckBox(true, options.ComplianceMode, cbComplianceMode);
      UIHelper.SetCheckBox(true, options.UnitsHiding, cbUnitsHiding);
      UIHelper.SetCheckBox(true, options.PersistentAlarm, cbPersistentAlarm);
    }

    private void RefreshAlwaysOnMode(ISerialCommunicator communicator, IDeviceApi api)
    {
      var forceAlwaysOnOption = api
        .CallEx<AlwaysOnOption>(StellarInteraction.CallType.GetForceAlwaysOn, new ParameterlessCall(),
          AlwaysOnOption.Deserialize, communicator);

      if (!forceAlwaysOnOption.Item1)
        throw new UpdateFailedException("resAlwaysOnMode");
      var forceAlwaysOnReturn = forceAlwaysOnOption.Item2;
      UIHelper.SetCheckBox(true, forceAlwaysOnReturn.AlwaysOnMode, cbAlwaysOnMode);
    }

    /// <summary>
    /// Sets the Average and Peak check boxes first and then selects the combo item that matches the
    /// device's interval. Because the combo comes last, the device's interval is not replaced by
    /// the index that AverageCheckChanged picks.
    /// </summary>
    private void RefreshPeriodicOptions(ISerialCommunicator communicator, IDeviceApi api)
    {
      var dataLoggingResult = api.CallEx<DatalogOptions>(StellarInteraction.CallType.GetDatalogOptions,
        new ParameterlessCall(), DatalogOptions.Deserialize, communicator);

      if (!dataLoggingResult.Item1)
        throw new UpdateFailedException("resDatalogOptions");
      var dataLoggingOptions = dataLoggingResult.Item2;
      UIHelper.SetCheckBox(true, dataLoggingOptions.AverageEnable, cbAverage);
      UIHelper.SetCheckBox(true, dataLoggingOptions.PeakEnable, cbPeak);
      var comboPeriodicIndex = comPeriodic.GetPeriodicComboIndex(dataLoggingOptions.Interval);
      UIHelper.SetComboBox(true, comboPeriodicIndex, comPeriodic);
    }

    /// <summary>
    /// Copies the calibration-due flag and the day count into the form. The day count goes into
    /// nudCalDays, whose range is 0..180.
    /// </summary>
    private void RefreshCalDue(ISerialCommunicator communicator, IDeviceApi api)
    {
      var calDueTuple = api.CallEx<CalDueParameters>(StellarInteraction.CallType.GetCalibrationDue,
        new ParameterlessCall(), CalDueParameters.Deserialize, communicator);
      if (!calDueTuple.Item1)
        throw new UpdateFailedException("resCalDue");
      var calDueParameters = calDueTuple.Item2;
      UIHelper.SetCheckBox(true, calDueParameters.Active, cbCalDue);
      UIHelper.SetNumericUpDown(true, calDueParameters.DaysTill, nudCalDays);
    }

    private void RefreshBacklight(ISerialCommunicator communicator, IDeviceApi api)
    {
      var backlightTimeout = api.CallEx<BacklightOptions>(StellarInteraction.CallType.GetBacklightTimeout,
        new ParameterlessCall(),
        BacklightOptions.Deserialize, communicator);

      if (!backlightTimeout.Item1)
        throw new UpdateFailedException("resBacklightTimeout");
      // Index 0 is the Off item. It is selected first, so the combo always has a selection before
      // the branch below.
      UIHelper.SetComboBox(true, 0, comBacklight);
      // When the device reports the backlight as inactive, the combo shows Off, whatever timeout
      // value the device holds. Otherwise the item is looked up from the full options.
      if (!OptionStateHelper.GetBool(backlightTimeout.Item2.Activity))
        comBacklight.SelectedIndex = 0;
      else
      {
        comBacklight.SelectedItem = comBacklight.GetBacklightComboIndex(backlightTimeout.Item2);
      }
    }

    /// <summary>
    /// Two reads are made. The supported pages decide which check boxes are enabled, and the
    /// current page status decides which are checked. If the status read fails, this is only logged
    /// and the check boxes keep their earlier state, without adding to the returned error text.
    /// </summary>
    private void RefreshUiPages(ISerialCommunicator communicator, IDeviceApi api)
    {
      var supportedUiPages = api.CallEx<UIPages>(StellarInteraction.CallType.GetSupportedUiPages,
        new ParameterlessCall(), UIPages.Deserialize, communicator);

      var uiPages = supportedUiPages.Item2;
      cbUiLowAlarm.Enabled = uiPages.GetFlag(UIPagesFlags.LowAlarm);
      cbUiHighAlarm.Enabled = uiPages.GetFlag(UIPagesFlags.HighAlarm);
      cbUiTwaAlarm.Enabled = uiPages.GetFlag(UIPagesFlags.TwaAlarm);
      cbUiStelAlarm.Enabled = uiPages.GetFlag(UIPagesFlags.StelAlarm);
      cbUiCalGasVal.Enabled = uiPages.GetFlag(UIPagesFlags.CalibrationGasValue);
      cbUiLastCal.Enabled = uiPages.GetFlag(UIPagesFlags.LastCalibrationDate);
      cbUiStealthModeWarning.Enabled = uiPages.GetFlag(UIPagesFlags.StealthModeWarning);
      cbUiMax.Enabled = uiPages.GetFlag(UIPagesFlags.Max);
      cbUiTwa.Enabled = uiPages.GetFlag(UIPagesFlags.Twa);
      cbUiStel.Enabled = uiPages.GetFlag(UIPagesFlags.Stel);
      cbUiStealthGasType.Enabled = uiPages.GetFlag(UIPagesFlags.StealthGasType);

      var uiPagesResult = api.CallEx<UIPages>(StellarInteraction.CallType.GetUiPageStatus,
        new ParameterlessCall(), UIPages.Deserialize, communicator);

      if (!uiPagesResult.Item1)
      {
        Logger.WriteLine("Could not set UI Pages State!");
      }
      else
      {
        uiPages = uiPagesResult.Item2;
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
    }
    #endregion
    /// <summary>
    /// Only the item with value 4, labelled 1 minute, allows Average. Choosing any other interval
    /// clears the Average check box. Together with AverageCheckChanged, this keeps Average tied to
    /// that one interval.
    /// </summary>
    private void ComPeriodicSelectedIndexChanged(object sender, EventArgs e)
    {
      var interval = comPeriodic.SelectedItem as ComboItem;
      if (interval == null)
        return;
      if (interval.Value != 4)
      {
        cbAverage.Checked = false;
      }
    }

    /// <summary>
    /// When Average is checked, the periodic combo is moved to the interval that average mode
    /// requires. Unchecking it leaves the interval unchanged.
    /// </summary>
    private void AverageCheckChanged(object sender, EventArgs e)
    {
      if (cbAverage.Checked)
      {
        comPeriodic.SetIndexForAverageMeasureMode();
      }
    }

    /// <summary>
    /// Uses Click, which fires on user clicks but not when code sets Checked. The refresh steps can
    /// therefore show both this option and Motion Alert checked if the device reports both.
    /// </summary>
    private void cbAutoSleepMode_Click(object sender, EventArgs e)
    {
      if (cbAutoSleepMode.Checked)
      {
        UIHelper.SetCheckBox(true, OptionState.Inactive, cbMotionAlarm);
      }
    }

    /// <summary>
    /// The mirror of cbAutoSleepMode_Click: checking Motion Alert clears Auto-Sleep, so the two
    /// cannot be checked together by the user before an update is sent.
    /// </summary>
    private void cbMotionAlarm_Click(object sender, EventArgs e)
    {
      if (cbMotionAlarm.Checked)
      {
        UIHelper.SetCheckBox(true, OptionState.Inactive, cbAutoSleepMode);
      }
    }
  }
}

/*
 * Configures a gas detector over an infrared adapter through a Windows Forms dialog. After the
 * form loads, a thread-pool timer polls for an attached detector. The answer is passed to the UI
 * thread, where polling stops and controls are enabled or disabled per model and per feature.
 * Current values are then read back from the device. Update runs a fixed list of write actions and
 * then re-reads; Refresh re-detects and re-reads. Each adapter session opens a new IrAdapter at
 * 9600 baud inside adapterLock, so the timer, the buttons and form closing take turns on the
 * adapter.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Elronex.IrDA;
using Elronex.Link.Access;
using Elronex.Link.Util;
using Elronex.Stellar;
using Elronex.Stellar.Primitives;
using Elronex.Trace;
using System.Collections.Generic;
using MELVATIA.StellarSeries;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.Link.Controls;
using Elronex.Detector;
using Elronex.Stellar.Data;
using System.Text;
using Elronex.Link.Elronex.Stellar.Data;
using Elronex.Internationalization;

// ReSharper disable LocalizableElement

namespace Elronex.Link.UI
{
    public class A5XV13012Config : ElronexEncodingUI
    {
        #region Constructor and Initializers
        /// <summary>
        /// Builds the form in an order that matters. SetUiText and LoadLanguageBox must fill the
        /// combo boxes before the Load handler runs SetAllUIElements(false). That method sets
        /// SelectedIndex = 0 on comBacklight, comPeriodic and comLanguage, which would throw on an
        /// empty combo box.
        /// </summary>
        public A5XV13012Config()
        {
            InitializeComponent();
            // Hands the three label text boxes to the base class helper before any text or state
            // is set on them.
            InitHelperAndFields( txCompany, txDepartment, txName );
            SetUiText();
            UIHelper.LoadLanguageBox( comLanguage );

            // UpdateDevice runs these actions in list order on one shared connection. The model
            // check is first so that a throw there stops every write that follows. A throw in any
            // later action also skips the rest of the list and makes UpdateDevice return false.
            updateActions = new List<Action<ISerialCommunicator, IDeviceApi>>();
            updateActions.Add( EnsureThatCurrentInstrumentIsConnected );
            updateActions.Add( UpdateCalDue );
            updateActions.Add( UpdateBumpDue );
            updateActions.Add( UpdateGeneralOptions );
            updateActions.Add( UpdateAlarmOptions );
            updateActions.Add( UpdateBacklight );
            updateActions.Add( UpdatePeriodicOptions );
            updateActions.Add( UpdateName );
            updateActions.Add( UpdateDepartment );
            updateActions.Add( UpdateCompany );
            updateActions.Add( UpdateLanguage );
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Starts with no detector and every control disabled and reset. The timer first fires
        /// after 1000 ms and then every 2000 ms. Its callback runs on a thread-pool thread and gets
        /// the form itself as its state object.
        /// </summary>
        private void ElronexDetectorConfigLoad( object sender, EventArgs e )
        {
            CurrentDetector = null;
            SetAllUIElements( false );
            pinger = new System.Threading.Timer( CheckDetector, this, 1000, 2000 );
        }

        /// <summary>
        /// Sets localized captions and refills the backlight and periodic combo boxes. Each
        /// ComboItem pairs a display text with the value later sent to the device. Both lists are
        /// cleared first, so calling this again does not duplicate entries.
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

            if( comBacklight.Items.Count != 0 ) comBacklight.Items.Clear();
            comBacklight.Items.Add( ComboItem.New( string.Format( "{0}", ResourceStrings.GetString( "resOff" ) ), 0 ) );
            comBacklight.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 10, ResourceStrings.GetString( "resSS" ) ), 110 ) );
            comBacklight.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 30, ResourceStrings.GetString( "resSS" ) ), 130 ) );
            comBacklight.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 1, ResourceStrings.GetString( "resMM" ) ), 1 ) );
            comBacklight.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 3, ResourceStrings.GetString( "resMM" ) ), 3 ) );
            comBacklight.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 5, ResourceStrings.GetString( "resMM" ) ), 5 ) );
            comBacklight.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 10, ResourceStrings.GetString( "resMM" ) ), 10 ) );
            comBacklight.Items.Add(
                ComboItem.New( string.Format( "{0}", ResourceStrings.GetString( "resOn" ) ), 0xf9 ) );

            // In the periodic list the stored value grows with the interval: 15 seconds carries 1
            // and 1 minute carries 4. ComPeriodicSelectedIndexChanged depends on that value 4.
            if( comPeriodic.Items.Count != 0 ) comPeriodic.Items.Clear();
            comPeriodic.Items.Add( ComboItem.New( string.Format( "{0}", ResourceStrings.GetString( "resOff" ) ), 0 ) );
            comPeriodic.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 15, ResourceStrings.GetString( "resSS" ) ), 1 ) );
            comPeriodic.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 30, ResourceStrings.GetString( "resSS" ) ), 2 ) );
            comPeriodic.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 1, ResourceStrings.GetString( "resMM" ) ), 4 ) );
            comPeriodic.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 3, ResourceStrings.GetString( "resMM" ) ), 12 ) );
            comPeriodic.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 5, ResourceStrings.GetString( "resMM" ) ), 20 ) );
            comPeriodic.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 10, ResourceStrings.GetString( "resMM" ) ), 40 ) );
            comPeriodic.Items.Add(
                ComboItem.New( string.Format( "{0} {1}", 15, ResourceStrings.GetString( "resMM" ) ), 60 ) );
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Timer callback that asks the adapter for the model and software version, then turns the
        /// answer into a GasDetector. Every outcome ends in InvokeChangeInstrument: a model when
        /// the query succeeded, null when the connection failed, timed out or threw anything else.
        /// A null result leaves the form waiting and the timer running.
        /// </summary>
        private void CheckDetector( object stateInfo )
        {
            // Checked outside the lock and marked volatile. A tick that fires while an earlier
            // query is still running returns at once instead of queuing on adapterLock.
            if( querying ) return;

            lock( adapterLock )
            {
                var configDisplay = stateInfo as A5XV13012Config;
                // formClosing is set under the same lock by the FormClosing handler. A tick that
                // was waiting on the lock while the form closed returns here without touching the
                // adapter or the form.
                if( configDisplay == null || configDisplay.formClosing ) return;
                GasDetector model = null;
                try
                {
                    querying = true;
                    using( var com = IrAdapter.New() )
                    {
                        com.ChangeBaud( 9600 );
                        com.Open();

                        var api = StellarDeviceBase.GetApi( com );
                        var package = api.CallEx<Model>( CallType.GetModelSoftwareVersion,
                            new ParameterlessCall(), Model.Deserialize, com );
                        if( !package.Item1 )
                        {
                            throw new ConnectionFailedException(); //this is a terrible use of exceptions to manage control flow.
                        }
                        // The model's reported name picks the supported device type, and its
                        // revision then selects the detector description.
                        SupportedDevice device = SupportedDeviceUtility.ToSupportedDevice( package.Item2.Name );
                        model = DetectorMeta.LoadDetector( device, package.Item2.Revision );
                    }
                }
                catch( ConnectionFailedException )
                {
                }
                catch( TimeoutException )
                {}
                catch( Exception )
                {
                    // GetApi throws a plain Exception when no detector answers the model query
                }
                finally
                {
                    querying = false;
                    // Runs in finally so the UI hears about every attempt, including failures,
                    // which pass null. The return inside the lock above happens before the try, so
                    // this line is never reached with a null configDisplay.
                    configDisplay.InvokeChangeInstrument( model );
                }
            }
        }

        /// <summary>
        /// Sends the detector to ChangeInstrument on the UI thread. BeginInvoke returns without
        /// waiting, so the timer thread leaves adapterLock before ChangeInstrument runs. That
        /// method takes the same lock again through RefreshFromInstrument. When RefreshClick calls
        /// this on the UI thread, ChangeInstrument runs directly instead.
        /// </summary>
        private void InvokeChangeInstrument( GasDetector model )
        {
            if( InvokeRequired )
            {
                var method = new SetInstrument( ChangeInstrument );
                BeginInvoke( method, new object[] {model} );
            }
            else
            {
                ChangeInstrument( model );
            }
        }

        /// <summary>
        /// Enables or disables every editable control together. When disabling, it also clears the
        /// check boxes and text boxes, selects the first combo entry and sets both day counters to
        /// 30. The form therefore shows no stale values while no detector is attached.
        /// </summary>
        private void SetAllUIElements( bool enabled )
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
            cbUseBumpDue.Enabled = enabled;
            txName.Enabled = enabled;
            txCompany.Enabled = enabled;
            txDepartment.Enabled = enabled;
            btRefresh.Enabled = enabled;
            btUpdate.Enabled = enabled;

            SetCalDueOptions( enabled );
            SetBumpDueOptions( enabled );
            SetBacklightComboEnable( enabled );

            if( !enabled )
            {
                cbOperatingBeep.Checked = false;
                cbFreshAir.Checked = false;
                cbAverage.Checked = false;
                cbCalDue.Checked = false;
                cbUseBumpDue.Checked = false;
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
                nudBumpDays.Value = 30;
            }
        }

        /// <summary>
        /// Applies a detection result on the UI thread. Null only shows the attach prompt and keeps
        /// polling. A detector stops the timer with Change(-1, -1), so later re-detection happens
        /// only through the Refresh button. Next it enables everything and lets each model block
        /// switch groups off. The language rule and the device read run last.
        /// </summary>
        private void ChangeInstrument( GasDetector detector )
        {
            detectorLabel.Text = string.Empty;

            if( detector != null )
            {
                detectorLabel.Text = detector.FriendlyName;
            }

            if( detector == null )
            {
                detectorLabel.Text = ResourceStrings.GetString( "resAttachRemote" );
                return;
            }
            pinger.Change( -1, -1 );
            CurrentDetector = detector;
            // Everything is enabled first, so the model checks below only need to switch off what
            // a model lacks. Reversing the order would re-enable controls they had just disabled.
            SetAllUIElements( true );

            if( CurrentDetector.Is( "SIRIUS" ))
            {
                SetAlarmOptions( false );
                SetGeneralOptions( false );
                SetLanguageOptions( false );
                SetUserTextOptions( false );
                SetCalDueOptions( false );
            }

            // The blocks are independent if statements. A detector matching more than one name
            // gets each matching block applied in turn, and a later block can undo an earlier one.
            if( CurrentDetector.Is( "ALTAIR" ))
            {
                UIHelper.SetCheckBox( false, false, cbLed ); UIHelper.SetCheckBox( false, false, cbMilTime );
                UIHelper.SetCheckBox( true,  false, cbFreshAir ); UIHelper.SetCheckBox( false, false, cbShowPeak );
                UIHelper.SetCheckBox( false, false, cbShowStel ); UIHelper.SetCheckBox( false, false, cbShowTwa );
                UIHelper.SetCheckBox( false, false, cbOperatingBeep ); SetBacklightComboEnable( false );
                SetCalDueOptions( false ); SetUserTextOptions( false );
                SetLanguageOptions( false ); SetPeriodicOptions( false );
            }

            if( CurrentDetector.Is( "ALTPRO" ))
            {
                UIHelper.SetCheckBox( false, false, cbMilTime );
                UIHelper.SetCheckBox( false, true, cbShowPeak );
                SetCalDueOptions(true); SetUserTextOptions(false); SetLanguageOptions(false);
            }

            if( CurrentDetector.Is( "SOLARS" ) )
            {
                SetCalDueOptions( false );
                UncheckGeneralOptions(); SetGeneralOptions( false );
                UncheckAlarmOptions(); SetAlarmOptions( false );
                SetUserTextOptions( false );
                SetLanguageOptions( false );
            }

            if( CurrentDetector.Is( "ORION" ) || CurrentDetector.Is( "ORIONG" ) )
            {
                SetCalDueOptions( false );
                UncheckGeneralOptions(); SetGeneralOptions( false );
                UncheckAlarmOptions(); SetAlarmOptions( false );
                SetUserTextOptions( false ); SetLanguageOptions( false ); SetBacklightComboEnable( false );
            }

            // Checked after every model block, so a detector that cannot change language has the
            // combo disabled and reset whatever its model block did.
            if( !DeviceRuleHelper.CanChangeLanguage( CurrentDetector))
            {
                SetLanguageOptions( false );
            }

            // Loads the device's current values into the controls. The returned list of read
            // failures is not shown to the user on this path.
            RefreshFromInstrument();
        }

        private void SetBacklightComboEnable( bool enabled )
        {
            comBacklight.Enabled = enabled;
            comBacklight.Refresh();
        }

        /// <summary>
        /// Disabling also moves the interval back to the first entry, so a hidden selection is not
        /// later sent by UpdatePeriodicOptions.
        /// </summary>
        private void SetPeriodicOptions( bool enabled )
        {
            if( !enabled )
            {
                comPeriodic.SelectedIndex = 0;
            }
            comPeriodic.Enabled = enabled;
            cbAverage.Enabled = enabled;
            cbPeak.Enabled = enabled;
        }

        private void SetLanguageOptions( bool enabled )
        {
            if( !enabled )
            {
                comLanguage.SelectedIndex = 0;
            }
            comLanguage.Enabled = enabled;
        }

        private void UncheckAlarmOptions()
        {   cbShowPeak.Checked = false;
            cbShowStel.Checked = false;
            cbShowTwa.Checked = false;
        }

        /// <summary>
        /// Even when asked to enable, an ALTAIR detector has its three page check boxes passed
        /// through SetCheckBox(false, false, …).
        /// </summary>
        private void SetAlarmOptions(bool enabled)
        {   cbShowPeak.Enabled = enabled;
            cbShowStel.Enabled = enabled;
            cbShowTwa.Enabled = enabled;
            if( CurrentDetector.Is( "ALTAIR" ) )
            {
                UIHelper.SetCheckBox( false, false, cbShowPeak );
                UIHelper.SetCheckBox( false, false, cbShowStel );
                UIHelper.SetCheckBox( false, false, cbShowTwa );
            }
        }

        private void UncheckGeneralOptions()
        {   cbOperatingBeep.Checked = false;
            cbFreshAir.Checked = false;
            cbMilTime.Checked = false;
            cbLed.Checked = false;
        }

        /// <summary>
        /// Even when asked to enable, an ALTAIR detector has the operating beep and fresh air boxes
        /// unchecked and disabled.
        /// </summary>
        private void SetGeneralOptions(bool enabled)
        {
            cbOperatingBeep.Enabled = enabled;
            cbFreshAir.Enabled = enabled;
            cbMilTime.Enabled = enabled;
            cbLed.Enabled = enabled;
            if( CurrentDetector.Is( "ALTAIR" ) )
            {
                cbOperatingBeep.Checked = false;
                cbFreshAir.Checked = false;
                cbOperatingBeep.Enabled = false;
                cbFreshAir.Enabled = false;
            }
        }

        private void SetCalDueOptions( bool enabled )
        {
            cbCalDue.Enabled = enabled;
            nudCalDays.Enabled = enabled;
        }

        private void SetBumpDueOptions( bool enabled )
        {
            cbUseBumpDue.Enabled = enabled;
            nudBumpDays.Enabled = enabled;
        }

        /// <summary>
        /// Only company and department follow the flag. The name box is left enabled in every case.
        /// </summary>
        private void SetUserTextOptions( bool enabled )
        {   txCompany.Enabled = enabled;
            txDepartment.Enabled = enabled;
            txName.Enabled = true;// always enabled
        }

        /// <summary>
        /// Runs under adapterLock, so it waits for a running query, update or refresh to finish
        /// before stopping and disposing the timer. Setting formClosing inside the lock lets a
        /// callback blocked on the lock see the flag once it gets in.
        /// </summary>
        private void ElronexDetectorConfigFormClosing( object sender, FormClosingEventArgs e )
        {
            lock( adapterLock )
            {
                formClosing = true;
                pinger.Change( -1, -1 ); // we have to DIM or the closing occurs but the timer stays alive
                pinger.Dispose();
            }
        }

        private void CloseClick( object sender, EventArgs e )
        {   Close();
        }

        /// <summary>
        /// Writes the form's values to the device. If that succeeds it reads them back, so the
        /// dialog reflects what the device now holds. A non-empty read-back result lists the items
        /// that failed to read, and that list is shown in place of the success dialog.
        /// </summary>
        private void UpdateClick( object sender, EventArgs e )
        {   var success = UpdateDevice();
            if( !success )
            {   DialogHelper.ShowUpdateFailureDialog( this ).Show( this );
            }else
            {   var result = RefreshFromInstrument();
                if( result.Length != 0 ) DialogHelper.ShowErrorDetail( this, result.ToString() ).Show( this );
                else DialogHelper.ShowUpdateSuccessDialog( this ).Show( this );
            }
        }

        /// <summary>
        /// Re-runs detection synchronously on the UI thread and then reads the values again. Any
        /// read failures collected in the StringBuilder are shown in one dialog.
        /// </summary>
        private void RefreshClick( object sender, EventArgs e )
        {   CheckDetector( this );
            var result = RefreshFromInstrument();
            if( result.Length != 0 ) DialogHelper.ShowErrorDetail( this, result.ToString() ).Show( this );
        }

        #endregion

        #region Updater

        /// <summary>
        /// Opens one adapter session and runs every action in updateActions on it. Any exception
        /// from opening the adapter or from an action gives false and skips the remaining actions.
        /// A device that only reports a failed set through Item1 of the call result is logged by
        /// the action and still counts as success here.
        /// </summary>
        private bool UpdateDevice()
        {
            lock( adapterLock )
            {
                Cursor.Current = Cursors.WaitCursor;
                bool ret;
                try
                {   using( var com = IrAdapter.New() )
                    {
                        com.ChangeBaud( 9600 );
                        com.Open();
                        var api = StellarDeviceBase.GetApi( com );
                        foreach( var action in updateActions )
                        {   action( com, api );
                        }
                    }
                    ret = true;
                }
                catch( Exception )
                {   ret = false;
                }
                finally
                {   Cursor.Current = Cursors.Arrow;
                }
                return ret;
            }
        }

        /// <summary>
        /// Sends the selected language only when the detector allows language changes and the
        /// selection is a ComboItem, not a plain string. Otherwise the combo box is set back to
        /// language 0 and nothing is sent.
        /// </summary>
        private void UpdateLanguage( ISerialCommunicator communicator, IDeviceApi api )
        {
            if( DeviceRuleHelper.CanChangeLanguage( CurrentDetector ) )
            {
                if( comLanguage.SelectedItem.GetType() != typeof( string ) )
                {
                    var item = comLanguage.SelectedItem as ComboItem;
                    if( item == null ) return;
                    api.CallEx<LanguageParameter>(
                        CallType.SetLanguage, new LanguageParameter( item.Value ),
                        LanguageParameter.Deserialize, communicator );
                }
            }
            else
            {
                UIHelper.SetLanguageInComboBox( comLanguage, 0 );
            }
        }

        /// <summary>
        /// Reads the model from whatever detector now answers on the adapter. If its model name
        /// differs from the detector the form was set up for, it throws InvalidDeviceException, and
        /// UpdateDevice then reports failure before any setting is written.
        /// </summary>
        private void EnsureThatCurrentInstrumentIsConnected( ISerialCommunicator communicator, IDeviceApi api )
        {   var package   = api.CallEx<Model>( CallType.GetModelSoftwareVersion, new ParameterlessCall(), Model.Deserialize, communicator );
            var device    = SupportedDeviceUtility.ToSupportedDevice( package.Item2.Name );
            var model     = DetectorMeta.LoadDetector( device, package.Item2.Revision );
            if( model.ModelName != CurrentDetector.ModelName )
            {   throw new InvalidDeviceException();
            }
        }

        /// <summary>
        /// Read-modify-write. The current general options are fetched so fields this form does not
        /// edit keep their device values, and only the four check box states are replaced. A failed
        /// read or write is only logged.
        /// </summary>
        private void UpdateGeneralOptions( ISerialCommunicator communicator, IDeviceApi api )
        {
            if( DeviceRuleHelper.HasGeneralOptions( CurrentDetector ) )
            {
                var package = api.CallEx<GeneralOptions>( CallType.GetGeneralOptions, new ParameterlessCall(), GeneralOptions.Deserialize, communicator );
                if( package.Item1 )
                {   var options = package.Item2;
                    options.MilitaryTime = OptionStateHelper.FromBool( cbMilTime.Checked );
                    options.OperatingBeep = OptionStateHelper.FromBool( cbOperatingBeep.Checked );
                    options.FreshAirSetup = OptionStateHelper.FromBool( cbFreshAir.Checked );
                    options.SafeLed = OptionStateHelper.FromBool( cbLed.Checked );
                    package = api.CallEx<GeneralOptions>( CallType.SetGeneralOptions, options, GeneralOptions.Deserialize, communicator );
                    if( !package.Item1 )
                    {   Logger.WriteLine( string.Format( "Could not set general options {0}", options ) );
                    }
                }else
                {   Logger.WriteLine( string.Format( "Could not read general options {0}", CurrentDetector ) );
                }
            }
        }

        /// <summary>
        /// An empty selection is first forced to index 0 so an interval can always be read from the
        /// combo box. The options are sent without a feature check.
        /// </summary>
        private void UpdatePeriodicOptions( ISerialCommunicator communicator, IDeviceApi api )
        {
            if( comPeriodic.SelectedItem == null ) comPeriodic.SelectedIndex = 0;
            var datalog = new DatalogOptions( cbAverage.Checked, cbPeak.Checked, comPeriodic.SelectedPeriodicLogInterval );
            var package = api.CallEx<DatalogOptions>( CallType.SetDatalogOptions, datalog, DatalogOptions.Deserialize, communicator );
            if( !package.Item1 )
            {   Logger.WriteLine( string.Format( "Could not set periodic options - {0}", datalog.ToString() ) );
            }
        }

        private void UpdateBacklight( ISerialCommunicator communicator, IDeviceApi api )
        {
            // Returns without writing when nothing, or something other than a ComboItem, is
            // selected. The item's value from SetUiText is passed unchanged to BacklightOptions.
            var item = comBacklight.SelectedItem as ComboItem;
            if( item == null ) return;

            var backlight = new BacklightOptions( item.Value );

            var package = api.CallEx<BacklightOptions>( CallType.SetBacklightTimeout, backlight,
                BacklightOptions.Deserialize, communicator );
            if( !package.Item1 )
            {   Logger.WriteLine( string.Format( "Could not set backlight options - {0}", backlight.ToString() ) );
            }
        }

        /// <summary>
        /// Same read-modify-write pattern as UpdateGeneralOptions, for the three start-up page
        /// flags. It is skipped for detectors without alarm options.
        /// </summary>
        private void UpdateAlarmOptions( ISerialCommunicator communicator, IDeviceApi api )
        {
            if( !DeviceRuleHelper.HasAlarmOptions( CurrentDetector ) ) return;
            var package = api.CallEx<AlarmOptions>( CallType.GetAlarmOptions,
                new ParameterlessCall(), AlarmOptions.Deserialize, communicator );
            if( package.Item1 )
            {   var options = package.Item2;
                options.PeakPage = OptionStateHelper.FromBool( cbShowPeak.Checked );
                options.StelPage = OptionStateHelper.FromBool( cbShowStel.Checked );
                options.TwaPage = OptionStateHelper.FromBool( cbShowTwa.Checked );
                package = api.CallEx<AlarmOptions>( CallType.SetAlarmOptions, options, AlarmOptions.Deserialize, communicator );
                if( !package.Item1 )
                {   Logger.WriteLine( string.Format( "Could not set alarm options - {0}", options ) );
                }
            }
            else
            {   Logger.WriteLine( string.Format( "Could not read alarm options" ) );
            }
        }

        /// <summary>
        /// Skipped when the device API does not support changing calibration due. The (byte) cast
        /// stays in range because nudCalDays is capped at 180 in the designer.
        /// </summary>
        private void UpdateCalDue( ISerialCommunicator communicator, IDeviceApi api )
        {   if( !api.SupportsCalibrationDueModification() ) return;
            var calDue = new CalDueParameters( cbCalDue.Checked, (byte) nudCalDays.Value );
            var package = api.CallEx<CalDueParameters>( CallType.SetCalibrationDue, calDue, CalDueParameters.Deserialize, communicator );
            if( !package.Item1 )
            {   Logger.WriteLine( string.Format( "Could not set cal due parameters - {0}", calDue.ToString() ) );
            }
        }

        /// <summary>
        /// Uses the same parameter type and the same 180-day cap as UpdateCalDue. It runs without a
        /// feature check, and a failed set is only logged.
        /// </summary>
        private void UpdateBumpDue( ISerialCommunicator communicator, IDeviceApi api )
        {
            var bumpDue = new CalDueParameters( cbUseBumpDue.Checked, (byte) nudBumpDays.Value );
            var package = api.CallEx<CalDueParameters>( CallType.SetBumpDueDays, bumpDue, CalDueParameters.Deserialize, communicator );
            if( !package.Item1 )
            {   Logger.WriteLine( string.Format( "Could not set bump due parameters - {0}", bumpDue.ToString() ) );
            }
        }

        /// <summary>
        /// Holds adapterLock and shows the wait cursor for one read pass over all feature groups.
        /// The finally block restores the arrow cursor even when the read throws.
        /// </summary>
        private StringBuilder RefreshFromInstrument()
        {
            lock( adapterLock )
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    return RefreshFromInstrument( CurrentDetector, RefreshCalDue, RefreshBumpDue, RefreshGeneralOptions, RefreshAlarmOptions,
                        RefreshBacklight, RefreshPeriodicOptions, RefreshName, RefreshDepartment, RefreshCompany);
                }
                finally
                {
                    Cursor.Current = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// Opens one adapter session and runs each read operation in the given order. The message
        /// for each failed item goes on its own line, so an empty result means every item read
        /// back. Exceptions from opening the adapter are not caught here.
        /// </summary>
        private static StringBuilder RefreshFromInstrument( GasDetector detector, params Action<GasDetector, ISerialCommunicator, IDeviceApi>[] operations )
        {
            var sb = new StringBuilder();
            using( var com = IrAdapter.New() )
            {
                com.ChangeBaud( 9600 );
                com.Open();
                var api = StellarDeviceBase.GetApi( com );
                foreach( var operation in operations )
                {
                    var t = TryRefreshingItem( detector, operation, com, api );
                    if( t != string.Empty ) sb.AppendLine( t );
                }
            }
            return sb;
        }

        /// <summary>
        /// Turns an UpdateFailedException into the localized text for the resource key carried in
        /// its message. A successful operation returns an empty string. Other exception types pass
        /// through to the caller.
        /// </summary>
        private static string TryRefreshingItem( GasDetector detector, Action<GasDetector, ISerialCommunicator, IDeviceApi> operation, ISerialCommunicator communicator, IDeviceApi api )
        {
            var ret = string.Empty;
            try
            {
                operation( detector, communicator, api );
            }
            catch( UpdateFailedException ex )
            {
                ret = ResourceStrings.GetString( ex.Message );
            }
            return ret;
        }

        /// <summary>
        /// Resets the three general check boxes first, so a detector without general options leaves
        /// them cleared. A failed read throws UpdateFailedException, which becomes the
        /// "resGeneralOptions" entry in the refresh report.
        /// </summary>
        private void RefreshGeneralOptions( GasDetector detector, ISerialCommunicator communicator, IDeviceApi api )
        {
            UIHelper.SetCheckBox( false, false, cbFreshAir, cbMilTime, cbOperatingBeep );
            if( !DeviceRuleHelper.HasGeneralOptions( detector ) ) return;
            var package = api.CallEx<GeneralOptions>(
                CallType.GetGeneralOptions, new ParameterlessCall(),
                GeneralOptions.Deserialize, communicator );

            if( !package.Item1 ) throw new UpdateFailedException( "resGeneralOptions" );

            var options = package.Item2;
            UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasMilitaryTimeFeature, detector, options.MilitaryTime, cbMilTime );
            UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasOperatingBeepFeature, detector, options.OperatingBeep, cbOperatingBeep );
            UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasFreshAirSetupFeature, detector, options.FreshAirSetup, cbFreshAir );
        }

        private void RefreshAlarmOptions( GasDetector detector, ISerialCommunicator communicator, IDeviceApi api )
        {
            // Also resets cbLed. For that reason this method reads the general options a second
            // time, to restore the safe LED state from the device. A failure of that second read
            // is ignored.
            UIHelper.SetCheckBox( false, false, cbLed, cbShowPeak, cbShowStel, cbShowTwa );
            if( !DeviceRuleHelper.HasAlarmOptions( CurrentDetector ) ) return;
            var package = api.CallEx<AlarmOptions>(
                CallType.GetAlarmOptions, new ParameterlessCall(),
                AlarmOptions.Deserialize, communicator );

            if( !package.Item1 ) throw new UpdateFailedException( "resAlarmSettings" );

            var options = package.Item2;
            UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasPeakPageOnStartupFeature, detector, options.PeakPage, cbShowPeak );
            UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasStelPageOnStartupFeature, detector, options.StelPage, cbShowStel );
            UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasTwaPageOnStartupFeature, detector, options.TwaPage, cbShowTwa );
            if( DeviceRuleHelper.HasGeneralOptions( CurrentDetector ) )
            {
                var generalPackage = api.CallEx<GeneralOptions>( CallType.GetGeneralOptions, new ParameterlessCall(), GeneralOptions.Deserialize, communicator );
                if( generalPackage.Item1 )
                {   var ops = generalPackage.Item2;
                    UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasConfidenceLedFeature, detector, ops.SafeLed, cbLed );
                }
            }
        }

        /// <summary>
        /// Resets both check boxes and the interval combo box before the feature check. The
        /// device's interval is then mapped back to a combo index by the combo box itself.
        /// </summary>
        private void RefreshPeriodicOptions( GasDetector detector, ISerialCommunicator communicator, IDeviceApi api )
        {
            UIHelper.SetCheckBox( false, false, cbAverage, cbPeak );
            UIHelper.SetComboBox( false, 0, comPeriodic );
            if( !DeviceRuleHelper.HasPeriodicFeature( detector ) ) return;
            var package = api.CallEx<DatalogOptions>( CallType.GetDatalogOptions, new ParameterlessCall(), DatalogOptions.Deserialize, communicator );

            if( !package.Item1 ) throw new UpdateFailedException( "resDatalogOptions" );
            var options = package.Item2;
            UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasPeriodicAverageFeature, detector, options.AverageEnable, cbAverage );
            UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasPeriodicPeakFeature, detector, options.PeakEnable, cbPeak );

            var index = comPeriodic.GetPeriodicComboIndex( options.Interval );
            UIHelper.RefreshComboBoxItem( DeviceRuleHelper.HasPeriodicFeature, detector, index, comPeriodic );
        }

        /// <summary>
        /// Resets the check box and the day counter to 0 before the feature check. Both controls
        /// are then refreshed from the device's active flag and day count.
        /// </summary>
        private void RefreshCalDue( GasDetector detector, ISerialCommunicator communicator, IDeviceApi api )
        {   UIHelper.SetCheckBox( false, false, cbCalDue );
            UIHelper.SetNumericUpDown( false, 0, nudCalDays );
            if( !DeviceRuleHelper.HasCalibrationDueFeature( detector ) ) return;
            var package = api.CallEx<CalDueParameters>( CallType.GetCalibrationDue, new ParameterlessCall(), CalDueParameters.Deserialize, communicator );
            if( !package.Item1 ) throw new UpdateFailedException( "resCalDue" );
            var options = package.Item2;
            UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasCalibrationDueFeature, detector, options.Active, cbCalDue );
            UIHelper.RefreshNumericUpDownItem( DeviceRuleHelper.HasCalibrationDueFeature, detector, options.DaysTill, nudCalDays );
        }

        /// <summary>
        /// Resets the day counter to 30 with a true flag, unlike RefreshCalDue, which resets to 0
        /// with false. A failed read is reported under the same "resCalDue" key that RefreshCalDue
        /// uses.
        /// </summary>
        private void RefreshBumpDue( GasDetector detector, ISerialCommunicator communicator, IDeviceApi api )
        {
            UIHelper.SetCheckBox( false, false, cbUseBumpDue );
            UIHelper.SetNumericUpDown( true, 30, nudBumpDays );
            if( !DeviceRuleHelper.HasBumpDueFeature( detector ) ) return;
            var package = api.CallEx<CalDueParameters>( CallType.GetBumpDueDays, new ParameterlessCall(), CalDueParameters.Deserialize, communicator );
            if( !package.Item1 ) throw new UpdateFailedException( "resCalDue" );
            var options = package.Item2;
            UIHelper.RefreshCheckBoxItem( DeviceRuleHelper.HasBumpDueFeature, detector, options.Active, cbUseBumpDue );
            UIHelper.RefreshNumericUpDownItem( DeviceRuleHelper.HasBumpDueFeature, detector, options.DaysTill, nudBumpDays );
        }

        /// <summary>
        /// With no backlight feature the combo box is reset and left as is. Otherwise an inactive
        /// backlight selects the first entry, and an active one selects the entry that the combo
        /// box finds for the returned options.
        /// </summary>
        private void RefreshBacklight( GasDetector detector, ISerialCommunicator communicator, IDeviceApi api )
        {
            if( !DeviceRuleHelper.HasBacklightFeature( detector ) )
            {   UIHelper.SetComboBox( false, 0, comBacklight );
            }
            else
            {   var package = api.CallEx<BacklightOptions>( CallType.GetBacklightTimeout, new ParameterlessCall(), BacklightOptions.Deserialize, communicator );
                if( !package.Item1 ) throw new UpdateFailedException( "resBacklightTimeout" );
                UIHelper.SetComboBox( true, 0, comBacklight );
                if( !OptionStateHelper.GetBool( package.Item2.Activity ))
                {   comBacklight.SelectedIndex = 0;
                }
                else
                {   comBacklight.SelectedItem = comBacklight.GetBacklightComboIndex( package.Item2 );
                }
            }
        }

        /// <summary>
        /// Any interval other than the item with value 4, the one labelled 1 minute, unchecks
        /// Average. Average logging is therefore kept only together with that interval.
        /// </summary>
        private void ComPeriodicSelectedIndexChanged( object sender, EventArgs e )
        {   var item = comPeriodic.SelectedItem as ComboItem;
            if( item == null ) return;
            if( item.Value != 4 )
            {   cbAverage.Checked = false;
            }
        }

        /// <summary>
        /// Checking Average asks the combo box to set its interval for average mode. The index
        /// change that follows runs ComPeriodicSelectedIndexChanged, which unchecks Average again
        /// unless the chosen item has value 4.
        /// </summary>
        private void AverageCheckChanged( object sender, EventArgs e )
        {
            if( cbAverage.Checked )
            {   comPeriodic.SetIndexForAverageMeasureMode();
            }
        }

        #endregion

        #region Designer
        /// <summary>
        /// Disposes the designer's component container when the form is disposed, then lets the
        /// base class release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) ) components.Dispose();
            base.Dispose( disposing );
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbLabel;
        private System.Windows.Forms.Label lbCompany;
        private System.Windows.Forms.TextBox txCompany;
        private System.Windows.Forms.TextBox txDepartment;
        private System.Windows.Forms.Label lbDepartment;
        private System.Windows.Forms.TextBox txName;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.GroupBox gbPeriodic;
        private global::Elronex.Link.Controls.PeriodicIntervalComboBox comPeriodic;
        private System.Windows.Forms.CheckBox cbAverage;
        private System.Windows.Forms.CheckBox cbPeak;
        private System.Windows.Forms.GroupBox gbCalibration;
        private System.Windows.Forms.CheckBox cbLed;
        private System.Windows.Forms.CheckBox cbMilTime;
        private System.Windows.Forms.CheckBox cbFreshAir;
        private System.Windows.Forms.CheckBox cbOperatingBeep;
        private System.Windows.Forms.CheckBox cbShowTwa;
        private System.Windows.Forms.CheckBox cbShowStel;
        private System.Windows.Forms.CheckBox cbShowPeak;
        private Nevron.UI.WinForm.Controls.NButton btUpdate;
        private Nevron.UI.WinForm.Controls.NButton btRefresh;
        private Nevron.UI.WinForm.Controls.NButton btClose;
        private System.Windows.Forms.CheckBox cbCalDue;
        private System.Windows.Forms.NumericUpDown nudCalDays;
        private System.Windows.Forms.GroupBox gbOptions;
        private global::Elronex.Link.Controls.BacklightComboBox comBacklight;
        private System.Windows.Forms.ComboBox comLanguage;
        private System.Windows.Forms.GroupBox gbLanguage;
        private System.Windows.Forms.GroupBox gbBacklight;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label detectorLabel;
        private System.Windows.Forms.PictureBox configBanner;
        private System.Windows.Forms.GroupBox gbBump;
        private System.Windows.Forms.CheckBox cbUseBumpDue;
        private System.Windows.Forms.NumericUpDown nudBumpDays;

        /// <summary>
        /// Held during every detector query, update pass, refresh pass and the close handler, so
        /// only one adapter session is open at a time.
        /// </summary>
        private readonly object adapterLock = new object();

        /// <summary>
        /// Designer layout and event wiring. It connects Load, FormClosing, the three buttons, the
        /// periodic combo box and the Average check box to the handlers above. It also caps both
        /// day counters at 180, which keeps the byte casts in the update methods in range.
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
            this.gbBump = new System.Windows.Forms.GroupBox();
            this.cbUseBumpDue = new System.Windows.Forms.CheckBox();
            this.nudBumpDays = new System.Windows.Forms.NumericUpDown();
            this.gbLabel.SuspendLayout();
            this.gbPeriodic.SuspendLayout();
            this.gbCalibration.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize) ( this.nudCalDays ) ).BeginInit();
            this.gbOptions.SuspendLayout();
            this.gbLanguage.SuspendLayout();
            this.gbBacklight.SuspendLayout();
            this.panel1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize) ( this.configBanner ) ).BeginInit();
            this.gbBump.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize) ( this.nudBumpDays ) ).BeginInit();
            this.SuspendLayout();
            // 
            // gbLabel
            // 
            this.gbLabel.Controls.Add( this.lbCompany );
            this.gbLabel.Controls.Add( this.txCompany );
            this.gbLabel.Controls.Add( this.txDepartment );
            this.gbLabel.Controls.Add( this.lbDepartment );
            this.gbLabel.Controls.Add( this.txName );
            this.gbLabel.Controls.Add( this.lbName );
            this.gbLabel.Location = new System.Drawing.Point( 301, 109 );
            this.gbLabel.Margin = new System.Windows.Forms.Padding( 4 );
            this.gbLabel.Name = "gbLabel";
            this.gbLabel.Padding = new System.Windows.Forms.Padding( 4 );
            this.gbLabel.Size = new System.Drawing.Size( 257, 195 );
            this.gbLabel.TabIndex = 0;
            this.gbLabel.TabStop = false;
            this.gbLabel.Text = "Label";
            // 
            // lbCompany
            // 
            this.lbCompany.AutoSize = true;
            this.lbCompany.Location = new System.Drawing.Point( 21, 136 );
            this.lbCompany.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.lbCompany.Name = "lbCompany";
            this.lbCompany.Size = new System.Drawing.Size( 67, 17 );
            this.lbCompany.TabIndex = 5;
            this.lbCompany.Text = "Company";
            // 
            // txCompany
            // 
            this.txCompany.BackColor = System.Drawing.Color.FromArgb( ( (int) ( ( (byte) ( 245 ) ) ) ), ( (int) ( ( (byte) ( 245 ) ) ) ), ( (int) ( ( (byte) ( 245 ) ) ) ) );
            this.txCompany.ForeColor = System.Drawing.Color.FromArgb( ( (int) ( ( (byte) ( 0 ) ) ) ), ( (int) ( ( (byte) ( 0 ) ) ) ), ( (int) ( ( (byte) ( 0 ) ) ) ) );
            this.txCompany.Location = new System.Drawing.Point( 8, 160 );
            this.txCompany.Margin = new System.Windows.Forms.Padding( 4 );
            this.txCompany.Name = "txCompany";
            this.txCompany.Size = new System.Drawing.Size( 240, 23 );
            this.txCompany.TabIndex = 4;
            // 
            // txDepartment
            // 
            this.txDepartment.BackColor = System.Drawing.Color.FromArgb( ( (int) ( ( (byte) ( 245 ) ) ) ), ( (int) ( ( (byte) ( 245 ) ) ) ), ( (int) ( ( (byte) ( 245 ) ) ) ) );
            this.txDepartment.ForeColor = System.Drawing.Color.FromArgb( ( (int) ( ( (byte) ( 0 ) ) ) ), ( (int) ( ( (byte) ( 0 ) ) ) ), ( (int) ( ( (byte) ( 0 ) ) ) ) );
            this.txDepartment.Location = new System.Drawing.Point( 8, 105 );
            this.txDepartment.Margin = new System.Windows.Forms.Padding( 4 );
            this.txDepartment.Name = "txDepartment";
            this.txDepartment.Size = new System.Drawing.Size( 240, 23 );
            this.txDepartment.TabIndex = 3;
            // 
            // lbDepartment
            // 
            this.lbDepartment.AutoSize = true;
            this.lbDepartment.Location = new System.Drawing.Point( 21, 77 );
            this.lbDepartment.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.lbDepartment.Name = "lbDepartment";
            this.lbDepartment.Size = new System.Drawing.Size( 82, 17 );
            this.lbDepartment.TabIndex = 2;
            this.lbDepartment.Text = "Department";
            // 
            // txName
            // 
            this.txName.BackColor = System.Drawing.Color.FromArgb( ( (int) ( ( (byte) ( 245 ) ) ) ), ( (int) ( ( (byte) ( 245 ) ) ) ), ( (int) ( ( (byte) ( 245 ) ) ) ) );
            this.txName.ForeColor = System.Drawing.Color.FromArgb( ( (int) ( ( (byte) ( 0 ) ) ) ), ( (int) ( ( (byte) ( 0 ) ) ) ), ( (int) ( ( (byte) ( 0 ) ) ) ) );
            this.txName.Location = new System.Drawing.Point( 8, 47 );
            this.txName.Margin = new System.Windows.Forms.Padding( 4 );
            this.txName.Name = "txName";
            this.txName.Size = new System.Drawing.Size( 240, 23 );
            this.txName.TabIndex = 1;
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point( 21, 26 );
            this.lbName.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size( 45, 17 );
            this.lbName.TabIndex = 0;
            this.lbName.Text = "Name";
            // 
            // gbPeriodic
            // 
            this.gbPeriodic.Controls.Add( this.comPeriodic );
            this.gbPeriodic.Controls.Add( this.cbAverage );
            this.gbPeriodic.Controls.Add( this.cbPeak );
            this.gbPeriodic.Location = new System.Drawing.Point( 301, 311 );
            this.gbPeriodic.Margin = new System.Windows.Forms.Padding( 4 );
            this.gbPeriodic.Name = "gbPeriodic";
            this.gbPeriodic.Padding = new System.Windows.Forms.Padding( 4 );
            this.gbPeriodic.Size = new System.Drawing.Size( 257, 129 );
            this.gbPeriodic.TabIndex = 2;
            this.gbPeriodic.TabStop = false;
            this.gbPeriodic.Text = "Periodic Log";
            // 
            // comPeriodic
            // 
            this.comPeriodic.FormattingEnabled = true;
            this.comPeriodic.Location = new System.Drawing.Point( 9, 26 );
            this.comPeriodic.Margin = new System.Windows.Forms.Padding( 4 );
            this.comPeriodic.Name = "comPeriodic";
            this.comPeriodic.Size = new System.Drawing.Size( 237, 25 );
            this.comPeriodic.TabIndex = 2;
            this.comPeriodic.SelectedIndexChanged += new System.EventHandler( this.ComPeriodicSelectedIndexChanged );
            // 
            // cbAverage
            // 
            this.cbAverage.AutoSize = true;
            this.cbAverage.Location = new System.Drawing.Point( 9, 61 );
            this.cbAverage.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbAverage.Name = "cbAverage";
            this.cbAverage.Size = new System.Drawing.Size( 83, 21 );
            this.cbAverage.TabIndex = 1;
            this.cbAverage.Text = "Average";
            this.cbAverage.UseVisualStyleBackColor = true;
            this.cbAverage.CheckedChanged += new System.EventHandler( this.AverageCheckChanged );
            // 
            // cbPeak
            // 
            this.cbPeak.AutoSize = true;
            this.cbPeak.Location = new System.Drawing.Point( 9, 89 );
            this.cbPeak.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbPeak.Name = "cbPeak";
            this.cbPeak.Size = new System.Drawing.Size( 62, 21 );
            this.cbPeak.TabIndex = 0;
            this.cbPeak.Text = "Peak";
            this.cbPeak.UseVisualStyleBackColor = true;
            // 
            // gbCalibration
            // 
            this.gbCalibration.Controls.Add( this.cbCalDue );
            this.gbCalibration.Controls.Add( this.nudCalDays );
            this.gbCalibration.Location = new System.Drawing.Point( 575, 194 );
            this.gbCalibration.Margin = new System.Windows.Forms.Padding( 4 );
            this.gbCalibration.Name = "gbCalibration";
            this.gbCalibration.Padding = new System.Windows.Forms.Padding( 4 );
            this.gbCalibration.Size = new System.Drawing.Size( 257, 97 );
            this.gbCalibration.TabIndex = 3;
            this.gbCalibration.TabStop = false;
            this.gbCalibration.Text = "Calibration";
            // 
            // cbCalDue
            // 
            this.cbCalDue.AutoSize = true;
            this.cbCalDue.Location = new System.Drawing.Point( 8, 25 );
            this.cbCalDue.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbCalDue.Name = "cbCalDue";
            this.cbCalDue.Size = new System.Drawing.Size( 127, 21 );
            this.cbCalDue.TabIndex = 1;
            this.cbCalDue.Text = "Calibration Due";
            this.cbCalDue.UseVisualStyleBackColor = true;
            // 
            // nudCalDays
            // 
            this.nudCalDays.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.nudCalDays.Location = new System.Drawing.Point( 9, 54 );
            this.nudCalDays.Margin = new System.Windows.Forms.Padding( 4 );
            this.nudCalDays.Maximum = new decimal( new int[] {
            180,
            0,
            0,
            0} );
            this.nudCalDays.Name = "nudCalDays";
            this.nudCalDays.Size = new System.Drawing.Size( 68, 29 );
            this.nudCalDays.TabIndex = 0;
            this.nudCalDays.Value = new decimal( new int[] {
            180,
            0,
            0,
            0} );
            // 
            // cbShowTwa
            // 
            this.cbShowTwa.AutoSize = true;
            this.cbShowTwa.Location = new System.Drawing.Point( 19, 205 );
            this.cbShowTwa.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbShowTwa.Name = "cbShowTwa";
            this.cbShowTwa.Size = new System.Drawing.Size( 136, 21 );
            this.cbShowTwa.TabIndex = 6;
            this.cbShowTwa.Text = "Show TWA Page";
            this.cbShowTwa.UseVisualStyleBackColor = true;
            // 
            // cbShowStel
            // 
            this.cbShowStel.AutoSize = true;
            this.cbShowStel.Location = new System.Drawing.Point( 19, 175 );
            this.cbShowStel.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbShowStel.Name = "cbShowStel";
            this.cbShowStel.Size = new System.Drawing.Size( 140, 21 );
            this.cbShowStel.TabIndex = 5;
            this.cbShowStel.Text = "Show STEL Page";
            this.cbShowStel.UseVisualStyleBackColor = true;
            // 
            // cbShowPeak
            // 
            this.cbShowPeak.AutoSize = true;
            this.cbShowPeak.Location = new System.Drawing.Point( 19, 145 );
            this.cbShowPeak.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbShowPeak.Name = "cbShowPeak";
            this.cbShowPeak.Size = new System.Drawing.Size( 137, 21 );
            this.cbShowPeak.TabIndex = 4;
            this.cbShowPeak.Text = "Show Peak Page";
            this.cbShowPeak.UseVisualStyleBackColor = true;
            // 
            // cbLed
            // 
            this.cbLed.AutoSize = true;
            this.cbLed.Location = new System.Drawing.Point( 19, 115 );
            this.cbLed.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbLed.Name = "cbLed";
            this.cbLed.Size = new System.Drawing.Size( 90, 21 );
            this.cbLed.TabIndex = 3;
            this.cbLed.Text = "Safe LED";
            this.cbLed.UseVisualStyleBackColor = true;
            // 
            // cbMilTime
            // 
            this.cbMilTime.AutoSize = true;
            this.cbMilTime.Location = new System.Drawing.Point( 19, 85 );
            this.cbMilTime.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbMilTime.Name = "cbMilTime";
            this.cbMilTime.Size = new System.Drawing.Size( 116, 21 );
            this.cbMilTime.TabIndex = 2;
            this.cbMilTime.Text = "24 Hour Time";
            this.cbMilTime.UseVisualStyleBackColor = true;
            // 
            // cbFreshAir
            // 
            this.cbFreshAir.AutoSize = true;
            this.cbFreshAir.Location = new System.Drawing.Point( 19, 55 );
            this.cbFreshAir.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbFreshAir.Name = "cbFreshAir";
            this.cbFreshAir.Size = new System.Drawing.Size( 128, 21 );
            this.cbFreshAir.TabIndex = 1;
            this.cbFreshAir.Text = "Fresh Air Setup";
            this.cbFreshAir.UseVisualStyleBackColor = true;
            // 
            // cbOperatingBeep
            // 
            this.cbOperatingBeep.AutoSize = true;
            this.cbOperatingBeep.Location = new System.Drawing.Point( 19, 25 );
            this.cbOperatingBeep.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbOperatingBeep.Name = "cbOperatingBeep";
            this.cbOperatingBeep.Size = new System.Drawing.Size( 130, 21 );
            this.cbOperatingBeep.TabIndex = 0;
            this.cbOperatingBeep.Text = "Operating Beep";
            this.cbOperatingBeep.UseVisualStyleBackColor = true;
            // 
            // btUpdate
            // 
            this.btUpdate.Location = new System.Drawing.Point( 16, 460 );
            this.btUpdate.Margin = new System.Windows.Forms.Padding( 4 );
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Size = new System.Drawing.Size( 199, 42 );
            this.btUpdate.TabIndex = 5;
            this.btUpdate.Text = "Update";
            this.btUpdate.UseVisualStyleBackColor = false;
            this.btUpdate.Click += new System.EventHandler( this.UpdateClick );
            // 
            // btRefresh
            // 
            this.btRefresh.Location = new System.Drawing.Point( 223, 460 );
            this.btRefresh.Margin = new System.Windows.Forms.Padding( 4 );
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Size = new System.Drawing.Size( 199, 42 );
            this.btRefresh.TabIndex = 6;
            this.btRefresh.Text = "Refresh";
            this.btRefresh.UseVisualStyleBackColor = false;
            this.btRefresh.Click += new System.EventHandler( this.RefreshClick );
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point( 633, 460 );
            this.btClose.Margin = new System.Windows.Forms.Padding( 4 );
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size( 199, 42 );
            this.btClose.TabIndex = 7;
            this.btClose.Tag = "NoClose";
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = false;
            this.btClose.Click += new System.EventHandler( this.CloseClick );
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add( this.cbShowTwa );
            this.gbOptions.Controls.Add( this.cbShowStel );
            this.gbOptions.Controls.Add( this.cbShowPeak );
            this.gbOptions.Controls.Add( this.cbLed );
            this.gbOptions.Controls.Add( this.cbMilTime );
            this.gbOptions.Controls.Add( this.cbFreshAir );
            this.gbOptions.Controls.Add( this.cbOperatingBeep );
            this.gbOptions.Location = new System.Drawing.Point( 20, 106 );
            this.gbOptions.Margin = new System.Windows.Forms.Padding( 4 );
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Padding = new System.Windows.Forms.Padding( 4 );
            this.gbOptions.Size = new System.Drawing.Size( 257, 250 );
            this.gbOptions.TabIndex = 4;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "Options";
            // 
            // comLanguage
            // 
            this.comLanguage.FormattingEnabled = true;
            this.comLanguage.Location = new System.Drawing.Point( 8, 25 );
            this.comLanguage.Margin = new System.Windows.Forms.Padding( 4 );
            this.comLanguage.Name = "comLanguage";
            this.comLanguage.Size = new System.Drawing.Size( 240, 25 );
            this.comLanguage.TabIndex = 8;
            this.comLanguage.Text = "Language";
            // 
            // gbLanguage
            // 
            this.gbLanguage.Controls.Add( this.comLanguage );
            this.gbLanguage.Location = new System.Drawing.Point( 575, 109 );
            this.gbLanguage.Margin = new System.Windows.Forms.Padding( 4 );
            this.gbLanguage.Name = "gbLanguage";
            this.gbLanguage.Padding = new System.Windows.Forms.Padding( 4 );
            this.gbLanguage.Size = new System.Drawing.Size( 257, 77 );
            this.gbLanguage.TabIndex = 10;
            this.gbLanguage.TabStop = false;
            this.gbLanguage.Text = "Language";
            // 
            // gbBacklight
            // 
            this.gbBacklight.Controls.Add( this.comBacklight );
            this.gbBacklight.Location = new System.Drawing.Point( 20, 364 );
            this.gbBacklight.Margin = new System.Windows.Forms.Padding( 4 );
            this.gbBacklight.Name = "gbBacklight";
            this.gbBacklight.Padding = new System.Windows.Forms.Padding( 4 );
            this.gbBacklight.Size = new System.Drawing.Size( 257, 77 );
            this.gbBacklight.TabIndex = 11;
            this.gbBacklight.TabStop = false;
            this.gbBacklight.Text = "Backlight";
            // 
            // comBacklight
            // 
            this.comBacklight.FormattingEnabled = true;
            this.comBacklight.Location = new System.Drawing.Point( 12, 30 );
            this.comBacklight.Margin = new System.Windows.Forms.Padding( 4 );
            this.comBacklight.Name = "comBacklight";
            this.comBacklight.Size = new System.Drawing.Size( 235, 25 );
            this.comBacklight.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add( this.configBanner );
            this.panel1.Controls.Add( this.detectorLabel );
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point( 0, 0 );
            this.panel1.Margin = new System.Windows.Forms.Padding( 4 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 847, 101 );
            this.panel1.TabIndex = 12;
            // 
            // configBanner
            // 
            this.configBanner.Image = global::Elronex.Link.Properties.Resources._2_D_Green_Tab;
            this.configBanner.InitialImage = global::Elronex.Link.Properties.Resources._2_D_Green_Tab;
            this.configBanner.Location = new System.Drawing.Point( 4, 4 );
            this.configBanner.Margin = new System.Windows.Forms.Padding( 4 );
            this.configBanner.Name = "configBanner";
            this.configBanner.Size = new System.Drawing.Size( 88, 93 );
            this.configBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.configBanner.TabIndex = 1;
            this.configBanner.TabStop = false;
            // 
            // detectorLabel
            // 
            this.detectorLabel.AutoSize = true;
            this.detectorLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.detectorLabel.Location = new System.Drawing.Point( 100, 25 );
            this.detectorLabel.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.detectorLabel.Name = "detectorLabel";
            this.detectorLabel.Size = new System.Drawing.Size( 0, 42 );
            this.detectorLabel.TabIndex = 0;
            // 
            // gbBump
            // 
            this.gbBump.Controls.Add( this.cbUseBumpDue );
            this.gbBump.Controls.Add( this.nudBumpDays );
            this.gbBump.Location = new System.Drawing.Point( 575, 298 );
            this.gbBump.Margin = new System.Windows.Forms.Padding( 4 );
            this.gbBump.Name = "gbBump";
            this.gbBump.Padding = new System.Windows.Forms.Padding( 4 );
            this.gbBump.Size = new System.Drawing.Size( 257, 97 );
            this.gbBump.TabIndex = 13;
            this.gbBump.TabStop = false;
            this.gbBump.Text = "Bump";
            // 
            // cbUseBumpDue
            // 
            this.cbUseBumpDue.AutoSize = true;
            this.cbUseBumpDue.Location = new System.Drawing.Point( 8, 25 );
            this.cbUseBumpDue.Margin = new System.Windows.Forms.Padding( 4 );
            this.cbUseBumpDue.Name = "cbUseBumpDue";
            this.cbUseBumpDue.Size = new System.Drawing.Size( 125, 21 );
            this.cbUseBumpDue.TabIndex = 1;
            this.cbUseBumpDue.Text = "Use Bump Due";
            this.cbUseBumpDue.UseVisualStyleBackColor = true;
            // 
            // nudBumpDays
            // 
            this.nudBumpDays.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.nudBumpDays.Location = new System.Drawing.Point( 9, 54 );
            this.nudBumpDays.Margin = new System.Windows.Forms.Padding( 4 );
            this.nudBumpDays.Maximum = new decimal( new int[] {
            180,
            0,
            0,
            0} );
            this.nudBumpDays.Name = "nudBumpDays";
            this.nudBumpDays.Size = new System.Drawing.Size( 68, 29 );
            this.nudBumpDays.TabIndex = 0;
            this.nudBumpDays.Value = new decimal( new int[] {
            30,
            0,
            0,
            0} );
            // 
            // A5XV13012Config
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 17F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 847, 519 );
            this.Controls.Add( this.gbBump );
            this.Controls.Add( this.gbCalibration );
            this.Controls.Add( this.panel1 );
            this.Controls.Add( this.gbBacklight );
            this.Controls.Add( this.gbLanguage );
            this.Controls.Add( this.btClose );
            this.Controls.Add( this.btRefresh );
            this.Controls.Add( this.btUpdate );
            this.Controls.Add( this.gbOptions );
            this.Controls.Add( this.gbPeriodic );
            this.Controls.Add( this.gbLabel );
            this.Margin = new System.Windows.Forms.Padding( 4 );
            this.MaximizeBox = false;
            this.Name = "A5XV13012Config";
            this.Text = "A5XConfigV13012";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.ElronexDetectorConfigFormClosing );
            this.Load += new System.EventHandler( this.ElronexDetectorConfigLoad );
            this.gbLabel.ResumeLayout( false );
            this.gbLabel.PerformLayout();
            this.gbPeriodic.ResumeLayout( false );
            this.gbPeriodic.PerformLayout();
            this.gbCalibration.ResumeLayout( false );
            this.gbCalibration.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize) ( this.nudCalDays ) ).EndInit();
            this.gbOptions.ResumeLayout( false );
            this.gbOptions.PerformLayout();
            this.gbLanguage.ResumeLayout( false );
            this.gbBacklight.ResumeLayout( false );
            this.panel1.ResumeLayout( false );
            this.panel1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize) ( this.configBanner ) ).EndInit();
            this.gbBump.ResumeLayout( false );
            this.gbBump.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize) ( this.nudBumpDays ) ).EndInit();
            this.ResumeLayout( false );

        }
        #endregion

        #region MyRegion

        /// <summary>
        /// Delegate type that BeginInvoke needs to post ChangeInstrument with its detector argument
        /// to the UI thread.
        /// </summary>
        private delegate void SetInstrument( GasDetector model );

        #endregion

        /// <summary>
        /// Polling timer created on Load. It is stopped once a detector is found, and on close it
        /// is stopped and disposed under adapterLock.
        /// </summary>
        private System.Threading.Timer pinger;
        private readonly List<Action<ISerialCommunicator, IDeviceApi>> updateActions;
        /// <summary>
        /// Volatile because it is read by timer threads without the lock and written inside it.
        /// </summary>
        private volatile bool querying;
        private bool formClosing;
    }
}

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    using Elronex.AlphaService.Telemetry.Devices;
    using Elronex.AlphaService.Telemetry.Devices.Handhelds;
    using Elronex.AlphaService.Telemetry.Devices.Peripherals;
    using Elronex.AlphaService.Telemetry.Messages;
    using Elronex.AlphaService.Telemetry.Messages.Internal;
    using NLog;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Messages;
    using AlphaService.Messages;
    using Telemetry;    
    using Elronex.AlphaService.Telemetry.Observer;
    using Elronex.Library;
    using Elronex.Library.Extensions;
    using Elronex.Library.Threading;
    using Elronex.ServiceBus;
    using Elronex.Device.AlphaBase.Messages;

    /// <summary>
    /// The connected device observer class for scout icm devices.
    /// </summary>
    public class ConnectedDeviceAlphaScoutObserverMessages : ConnectedDeviceIcmObserverBase<IAlphaScout>, IObserverWithNotifyHandler
    {
        /// <summary>
        /// Gets or sets NotifyHandler.
        /// </summary>
        public INotifyHandler NotifyHandler { get; set; }

        /// <summary>
        /// The jump seat beeper.
        /// </summary>
        private const string JumpSeatPositionBeeper = "BEEPER";

        /// <summary>
        /// The jump seat companion.
        /// </summary>
        private const string JumpSeatPositionCompanion = "COMPANION";

        /// <summary>
        /// The jump seat repeater.
        /// </summary>
        private const string JumpSeatPositionRepeater = "REPEATER";

        /// <summary>
        /// The _background timer.
        /// </summary>
        private IBackgroundTimer _backgroundTimer;

        /// <summary>
        /// The _logon sequences.
        /// </summary>
        private readonly IDictionary<IAlphaScout, AlphaScoutLogonSequence> _logonSequences = new ConcurrentDictionary<IAlphaScout, AlphaScoutLogonSequence>();

        /// <summary>
        /// The resend last message timeout msec.
        /// </summary>
        private const int ResendLastMessageTimeoutMSec = 20000; // 20 sec

        /// <summary>
        /// The max repeat count.
        /// </summary>
        private const int MaxRepeatCount = 60;

        /// <summary>
        /// The _last sent messages.
        /// </summary>
        private readonly IDictionary<IAlphaScout, LastSentMessage> _lastSentMessages = new ConcurrentDictionary<IAlphaScout, LastSentMessage>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedDeviceAlphaScoutObserverMessages"/> class.
        /// </summary>
        /// <param name="backgroundTimer">
        /// The background Timer.
        /// </param>
        public ConnectedDeviceAlphaScoutObserverMessages(IBackgroundTimer backgroundTimer)
        {
            // Without a timer, no stale-link detection or resending ever happens.
            if (backgroundTimer != null)
            {
                _backgroundTimer = backgroundTimer;
                _backgroundTimer.Tick += BackgroundTimerOnTick;
            }
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed
                && _backgroundTimer != null)
            {
                // Unhooking the tick stops the timer, which may outlive this observer, from
                // keeping it alive or calling into it after disposal.
                _backgroundTimer.Tick -= BackgroundTimerOnTick;
                _backgroundTimer = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The get sequence.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        /// <returns>
        /// The <see cref="AlphaScoutLogonSequence"/>.
        /// </returns>
        public AlphaScoutLogonSequence GetSequence(IAlphaScout icm)
        {
            AlphaScoutLogonSequence sequence;
            if (!_logonSequences.TryGetValue(
                icm,
                out sequence))
            {
                return AlphaScoutLogonSequence.New;
            }

            return sequence;
        }

        /// <summary>
        /// The set sequence.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        /// <param name="sequence">
        /// The sequence.
        /// </param>
        public void SetSequence(
            IAlphaScout icm,
            AlphaScoutLogonSequence sequence)
        {
            _logonSequences[icm] = sequence;
            icm.LogonSequence = sequence;
        }

        /// <summary>
        /// object which to observe and unit in which to log messages for performance.
        /// </summary>
        /// <param name="objectToObserve">
        /// The object to observe.
        /// </param>
        public override void Attach(IAlphaScout objectToObserve)
        {
            base.Attach(objectToObserve);
        }

        /// <summary>
        /// The detach.
        /// </summary>
        /// <param name="objectToUnregisterFrom">
        /// ICM device to stop observing.
        /// </param>
        public override void Detach(IAlphaScout objectToUnregisterFrom)
        {
            base.Detach(objectToUnregisterFrom);

            // removing log on sequence
            if (_logonSequences.ContainsKey(objectToUnregisterFrom))
            {
                // Pending resend entries are not removed on detach. The timer scans only observed
                // devices, so they are no longer resent.
                _logonSequences.Remove(objectToUnregisterFrom);
            }
        }

        /// <summary>
        /// Callback after Icm object property has changed.
        /// </summary>
        /// <param name="sender">
        /// Icm object.
        /// </param>
        /// <param name="e">
        /// Event arguments: contains name of changed property.
        /// </param>
        protected override void OnPropertyChanged(
            IAlphaScout sender,
            PropertyChangedEventArgs e)
        {
            // Events from devices that are no longer observed are dropped, so detached devices do
            // not trigger sends or notifications.
            if(!ObservedObjects.Contains(sender))
            {
                return;
            }
            
            switch (e.PropertyName)
            {
                case "DeviceStatus":
                    OnDeviceStatusChanged(
                        sender,
                        e as IPropertyChangedExtEventArgs<IcmStatusFlag>);
                    break;
                case "Evacuation":
                    OnEvacuationChanged(sender);
                    break;
                case "FirefighterName":
                    OnFirefighterNameChanged(
                        sender,
                        e as IPropertyChangedExtEventArgs<string>);
                    break;
                case "LogonState":
                    OnLogonStateChanged(sender);
                    break;
                case "PassAlarm":
                    OnPassAlarmChanged(sender);
                    break;
                case "State":
                    OnStateChanged(
                        sender,
                        e as IPropertyChangedExtEventArgs<TelemetryStateIcmState>);
                    break;
            }
        }

        /// <summary>
        /// The on pass alarm changed.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        private void OnPassAlarmChanged(IAlphaScout icm)
        {
            if (icm.PassAlarm == TelemetryStateIcmPassAlarm.ACKNOWLEDGED)
            {
                Logger.Debug(
                    FormatLogText(
                        icm,
                        "sending pass alarm confirmed"));
                SendToDevice(
                    icm,
                    new IcmManualPassConfirmation
                    {
                        vcn = icm.Vcn
                    });
            }
        }

        /// <summary>
        /// The on evacuation changed.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        private void OnEvacuationChanged(IAlphaScout icm)
        {
            switch (icm.Evacuation)
            {
                case TelemetryStateIcmEvacuation.NONE:
                    
                    Logger.Debug(
                        FormatLogText(
                            icm,
                            "sending message evacuation reset to icm"));
                    SendToDevice(
                        icm,
                        new IcmResetEvacuation
                        {
                            vcn = icm.Vcn
                        });
                    break;
                case TelemetryStateIcmEvacuation.REQUESTED:
                    Logger.Debug(
                        FormatLogText(
                            icm,
                            "sending message evacuation request to icm"));
                    SendToDevice(
                        icm,
                        new IcmEvacuate
                        {
                            vcn = icm.Vcn
                        });
                    break;
            }
        }

        /// <summary>
        /// The on log on state changed.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        private void OnLogonStateChanged(IAlphaScout icm)
        {
            Logger.Info("OnLogonStateChanged: " + icm.LogonState.ToString());

            // When a device reports NEW_DEVICE, the stored sequence is reset to New. This restarts
            // the handshake even if a previous logon had completed.
            if (icm.LogonState == TelemetryStateIcmLogonState.NEW_DEVICE)
            {
                Logger.Info("###   NEW_DEVICE: setting to New");
                SetSequence(
                    icm,
                    AlphaScoutLogonSequence.New);
            }

            // A completed sequence is not run again. Each logon state change after completion
            // sends a new-device notification.
            if (GetSequence(icm) == AlphaScoutLogonSequence.Completed)
            {
                Logger.Info("###   was Completed - ignoring");
                this.NotifyHandler.SendDeviceNew(icm.SerialNumber, icm.FirefighterName, icm);
                return;
            }

            // PENDING is set by this class during logon. Acting on it would resend the current
            // step's request.
            if (icm.LogonState != TelemetryStateIcmLogonState.PENDING)
            {            
                Logger.Info("###   not PENDING: ExecuteLogonSequence");
     
                ExecuteLogonSequence(icm);
            }
        }

        /// <summary>
        /// The on firefighter name changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void OnFirefighterNameChanged(
            IAlphaScout sender,
            IPropertyChangedExtEventArgs<string> args)
        {
            // Name changes are not forwarded before logon completes. This relies on the order of
            // the logon state enum values.
            if (sender.LogonState < TelemetryStateIcmLogonState.COMPLETED)
            {
                return;
            }

            this.NotifyHandler.SendNameChange(sender.SerialNumber, sender.FirefighterName, args.NewValue);
        }

        /// <summary>
        /// The subscribe service bus.
        /// </summary>
        protected override void SubscribeServiceBus()
        {
            var endpointName = GetListeningEndpointName();

            ServiceBus.Subscribe<TelemetryActivateBeeperResponseIcm>(HandleMessageTelemetryActivateBeeperResponseIcm)
           
                .Subscribe<AlphaBaseIcmGoodSignal>(
                    endpointName,
                    HandleMessageAlphaBaseIcmGoodSignal)
                .Subscribe<AlphaBaseIcmLostSignal>(
                    endpointName,
                    HandleMessageAlphaBaseIcmLostSignal)
                .Subscribe<IcmFirefighterNameResponse>(
                    endpointName,
                    HandleMessageFirefighterNameResponse)
                .Subscribe<IcmJumpseatPositionResponse>(
                    endpointName,
                    HandleMessageJumpseatPositionResponse)
                .Subscribe<IcmSerialNumberAndSettingsResponse>(
                    endpointName,
                    HandleMessageSerialNumberAndSettingsResponse)
                .Subscribe<IcmDateTimeInformationRequest>(
                    endpointName,
                    HandleMessageDateTimeInformationRequest)
                .Subscribe<IcmLogoffRequest>(
                    endpointName,
                    HandleLogoffRequest)
                .Subscribe<IAlphaBasePayloadMessage>(
                    endpointName,
                    HandleMessageAlphaBasePayload);
        }

        /// <summary>
        /// Handles message from device containing not the required address
        /// </summary>
        /// <param name="arguments">Message arguments.</param>
        /// <param name="message">The message.</param>
        private void HandleMessageAlphaBasePayload(
            IMessageArgs arguments,
            IAlphaBasePayloadMessage message)
        {
            // For a relayed message, the device is identified by vcn_source, not by the target
            // vcn.
            if (message.is_relayed)
            {
                //use the source !
                var icmRelayed = GetIcmByVcn(message.vcn_source);
                if (icmRelayed == null)
                {
                    return;
                }

                // mark the icm as relayed
                icmRelayed.IsRelayed = true;

                // if message was relayed, repair the vcn with the source vcn
                message.vcn = message.vcn_source;

                // that the firmware doesn't interpret it as relayed
                message.is_relayed = false;

                // Any traffic from a device counts as an answer and cancels its pending resend.
                RemoveLastSendMessage(icmRelayed);

                return;
            }

            //regular get by target vcn
            var icm = GetIcmByVcn(message.vcn);
            if (icm == null)
            {
                return;
            }

            // mark the icm as not relayed
            icm.IsRelayed = false;

            RemoveLastSendMessage(icm);
        }

        /// <summary>
        /// Handles the <see cref="IcmFirefighterNameResponse"/> message.
        /// </summary>
        /// <param name="arguments">
        /// Message arguments.
        /// </param>
        /// <param name="message">
        /// IcmFirefighterNameResponse Message.
        /// </param>
        private void HandleMessageFirefighterNameResponse(
            IMessageArgs arguments,
            IcmFirefighterNameResponse message)
        {
            var icm = GetIcmByVcn(message.vcn);
            if (icm == null)
            {
                return;
            }

            RemoveLastSendMessage(icm);

            var name = (string.IsNullOrWhiteSpace(message.firefighter_name)
                            ? "<empty>"
                            : message.firefighter_name);

            // While a device is in Completed, an incoming name is logged and not applied.
            // ContinueLogonSequence is still called with an explicit state, which rewinds the
            // sequence and requests the jumpseat position again.
            if (GetSequence(icm) == AlphaScoutLogonSequence.Completed)
            {
                Logger.Warn(
                    FormatLogText(
                        icm,
                        "receiving message firefighter name out of sync (MESSAGE WILL BE IGNORED) : {0}",
                        name));
            }
            else
            {
                Logger.Debug(
                    FormatLogText(
                        icm,
                        "receiving message firefighter name: {0}",
                        name));
                // The raw value is stored here, including null or blank. The "<empty>" placeholder
                // is only used for the log line.
                icm.FirefighterName = message.firefighter_name;
            }

            ContinueLogonSequence(
                icm,
                AlphaScoutLogonSequence.FirefighterNameReceived);
        }

        /// <summary>
        /// Handles the <see cref="IcmJumpseatPositionResponse"/> message.
        /// </summary>
        /// <param name="arguments">
        /// Message arguments.
        /// </param>
        /// <param name="message">
        /// The IcmJumpseatPositionResponse Message.
        /// </param>
        private void HandleMessageJumpseatPositionResponse(
            IMessageArgs arguments,
            IcmJumpseatPositionResponse message)
        {
            var icm = GetIcmByVcn(message.vcn);
            if (icm == null)
            {
                return;
            }

            RemoveLastSendMessage(icm);

            // The name is trimmed before use, so padded values such as " BEEPER " still match the
            // special positions.
            if (message.team_name != null)
            {
                message.team_name = message.team_name.Trim();
            }

            Logger.Debug(
                FormatLogText(
                    icm,
                    "receiving message jumpseat position: {0}",
                    (string.IsNullOrWhiteSpace(message.team_name)
                         ? "<empty>"
                         : message.team_name)));
            // Matching is case-insensitive through ToUpper. A null name becomes empty and falls
            // into the default case as a normal team member with no team.
            var jumpSeatPosition = (message.team_name ?? string.Empty).ToUpper();
            switch (jumpSeatPosition)
            {
                case JumpSeatPositionBeeper:
                    icm.TeamName = null;
                    icm.Function = TelemetryStateIcmFunction.BEEPER;
                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "Function: beeper"));
                    break;

                case JumpSeatPositionCompanion:
                    icm.TeamName = null;
                    icm.Function = TelemetryStateIcmFunction.COMPANION;
                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "Function: companion"));

                    // A companion device carries no cylinder or mitter, so any that earlier
                    // settings attached are detached here.
                    var cylinder = icm.Peripherals.FirstOfTypeOrNull<ICylinder>();
                    if (cylinder != null)
                    {
                        icm.Peripherals.Remove(cylinder);
                    }

                    var mitter = icm.Peripherals.FirstOfTypeOrNull<IAlphaMitter>();
                    if (mitter != null)
                    {
                        icm.Peripherals.Remove(mitter);
                    }

                    break;

                case JumpSeatPositionRepeater:
                    icm.TeamName = null;
                    icm.Function = TelemetryStateIcmFunction.REPEATER;
                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "Function: repeater"));
                    break;

                default:
                    // The raw value can take the form "team/seat". AdjustTeamSeat splits it, for
                    // example "ENGINE1/3" gives TeamName "ENGINE1" and SeatNumber "3".
                    icm.TeamName = message.team_name;
                    AdjustTeamSeat(icm);

                    icm.Function = TelemetryStateIcmFunction.NORMAL;

                    // This has to run after AdjustTeamSeat, so team membership uses the bare team
                    // name without the seat part.
                    AddIcmToTeam(icm);
                    break;
            }

            ContinueLogonSequence(
                icm,
                AlphaScoutLogonSequence.JumpseatPositionReceived);
        }

        /// <summary>
        /// The adjust team seat.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        private void AdjustTeamSeat(IIcm icm)
        {
            var team = icm.TeamName;

            if (team == null)
            {
                return;
            }

            // Only the first two parts are used. For example, "A/2/x" gives team "A" and seat "2".
            // A value without '/' stays unchanged as the team name.
            string[] toks = team.Split('/');
            if (toks.Length < 2) {
                return;
            }           
           
            icm.SeatNumber = toks[1];
            icm.TeamName = toks[0];           
        }

        /// <summary>
        /// Handles the <see cref="IcmSerialNumberAndSettingsResponse"/> message.
        /// </summary>
        /// <param name="arguments">
        /// Message arguments.
        /// </param>
        /// <param name="message">
        /// The IcmSerialNumberAndSettingsResponse Message.
        /// </param>
        private void HandleMessageSerialNumberAndSettingsResponse(
            IMessageArgs arguments,
            IcmSerialNumberAndSettingsResponse message)
        {
            var icm = GetIcmByVcn(message.vcn);
            if (icm == null)
            {
                return;
            }

            RemoveLastSendMessage(icm);

            Logger.Debug(
                FormatLogText(
                    icm,
                    "receiving message serial number and settings"));
            // This must run before SerialNumber is set. It finds any other observed device with
            // the same serial but a different vcn and logs it off.
            RemoveLostIcmWithSameSerial(message);
            icm.SerialNumber = message.icm_serial_number;
            icm.PreferredBaseStationId = message.preferred_basestation_id;
            icm.RadioModuleId = message.radiomodule_id;
            icm.FirmwareVersion = message.Firmware;
            icm.SoftwareVersion = message.Software;
            icm.IsRelayed = message.is_relayed;
            icm.PairedAlphaMitterId = message.paired_alphamitter_id;

            ApplyDeviceFeaturesToIcm(icm, message.device_type, message.device_features);

            // A device reports minutes already spent breathing. The start time is computed
            // backwards from that, for example 5 minutes gives now − 5 min. It is only set once,
            // so repeated logons keep the first estimate.
            if (message.minutes_breathing != 0)
            {
                if (!icm.StartBreathingRecognizedAt.HasValue)
                {
                    icm.StartBreathingRecognizedAt = Settings.Now.AddMinutes(-message.minutes_breathing);
                }
            }

            // Only the first cylinder peripheral is used. An existing one is reconfigured in place
            // rather than replaced, so its identity survives a new logon.
            ICylinder cylinder = (ICylinder)icm.Peripherals.FirstOrDefault(item => item is ICylinder);
            switch (message.cylinder_type)
            {
                case IcmSerialNumberAndSettingsResponse.cylinder_pressure.BERUF4500X2600:
                    if (cylinder == null)
                    {
                        Logger.Debug("creating new high pressure (5500) cylinder");
                        icm.Peripherals.Add(Cylinder.CreateHighPressure5500());
                    }
                    else
                    {
                        Cylinder.HighPressure5500(cylinder);
                    }

                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "cylinder: high pressure 5500PSI"));
                    break;

                case IcmSerialNumberAndSettingsResponse.cylinder_pressure.BERUF4500X2400:
                    if (cylinder == null)
                    {
                        Logger.Debug("creating new high pressure cylinder");
                        // For the 4500 type, the cylinder profile depends on the configured
                        // pressure compliance mode. NFPA selects the US variant.
                        icm.Peripherals.Add(
                            Settings.PressureThresholdCompliance.Equals(PressureThresholdComplianceMode.NFPA)
                                ? Cylinder.CreateHighPressureUsVersion()
                                : Cylinder.CreateHighPressure());
                    }
                    else
                    {
                        
                        if (Settings.PressureThresholdCompliance.Equals(PressureThresholdComplianceMode.NFPA))
                        {
                            Cylinder.HighPressureUsVersion(cylinder);
                        }
                        else
                        {
                            Cylinder.HighPressure(cylinder);
                        }
                    }

                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "cylinder: high pressure"));
                    break;

                case IcmSerialNumberAndSettingsResponse.cylinder_pressure.BERUF3500X2600:
                    if (cylinder == null)
                    {
                        Logger.Debug("creating new medium pressure cylinder");
                        icm.Peripherals.Add(Cylinder.CreateMediumPressure());
                    }
                    else
                    {
                        Cylinder.MediumPressure(cylinder);
                    }

                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "cylinder: medium pressure"));
                    break;

                case IcmSerialNumberAndSettingsResponse.cylinder_pressure.BERUF3000X2600:
                    if (cylinder == null)
                    {
                        Logger.Debug("creating new low pressure cylinder");
                        icm.Peripherals.Add(Cylinder.CreateLowPressure());
                    }
                    else
                    {
                        Cylinder.LowPressure(cylinder);
                    }

                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "cylinder: low pressure"));
                    break;

                // Any unrecognised cylinder type is treated as low pressure.
                default:
                    if (cylinder == null)
                    {
                        Logger.Debug("creating new default (low pressure) cylinder");
                        icm.Peripherals.Add(Cylinder.CreateLowPressure());
                    }
                    else
                    {
                        Cylinder.LowPressure(cylinder);
                    }

                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "cylinder: low pressure (default)"));
                    break;
            }

            ContinueLogonSequence(
                icm,
                AlphaScoutLogonSequence.SerialNumberAndSettingsReceived);
        }


        /// <summary>
        /// Applies the device features to Telemetry icm
        /// </summary>
        /// <param name="icm">The telemetry icm</param>
        /// <param name="deviceType">The device type.</param>
        /// <param name="device_features">The device features.</param>
        private void ApplyDeviceFeaturesToIcm(IIcm icm, IcmSerialNumberAndSettingsResponse.icm_device_type deviceType, int device_features)
        {
            icm.DeviceType = (TelemetryStateIcmDeviceType)deviceType;
            icm.DeviceFeatures = device_features;

            // Feature bits only count for specific device types. A bit that is set on any other
            // type is ignored.
            if (icm.DeviceType.Equals(TelemetryStateIcmDeviceType.DEVICE_TYPE_G1_NEW_FIRMWARE))
            {
                // A feature is added only when its whole bit mask is present in device_features.
                if ((device_features & (int)IcmSerialNumberAndSettingsResponse.icm_automatic_addable_devices.ADD_TELEMETRY_INDIVIDUAL_CMD) == (int)IcmSerialNumberAndSettingsResponse.icm_automatic_addable_devices.ADD_TELEMETRY_INDIVIDUAL_CMD)
                {
                    icm.AddDevice(IcmAddableDevices.Tic);
                }
            }
            else if (icm.DeviceType.Equals(TelemetryStateIcmDeviceType.DEVICE_TYPE_M1))
            {
                if ((device_features & (int)IcmSerialNumberAndSettingsResponse.icm_automatic_addable_devices.ADD_CHEMICAL_PROTECTION_SUITE) == (int)IcmSerialNumberAndSettingsResponse.icm_automatic_addable_devices.ADD_CHEMICAL_PROTECTION_SUITE)
                {
                    icm.AddDevice(IcmAddableDevices.ChemicalProtectionSuite);
                }
            }           
        }

        /// <summary>
        /// Handles the <see cref="IcmDateTimeInformationRequest"/> message.
        /// </summary>
        /// <param name="arguments">
        /// Message arguments.
        /// </param>
        /// <param name="message">
        /// The IcmDateTimeInformationRequest Message.
        /// </param>
        private void HandleMessageDateTimeInformationRequest(
            IMessageArgs arguments,
            IcmDateTimeInformationRequest message) 
        {
            var icm = GetIcmByVcn(message.vcn);
            if (icm == null)
            {
                return;
            }

            RemoveLastSendMessage(icm);

            Logger.Debug(
                FormatLogText(
                    icm,
                    "receiving message date/time information request"));
            // The reply carries the service clock from Settings.Now, not the local machine time.
            ServiceBus.Reply(
                new IcmDateTimeInformationResponse
                {
                    vcn = icm.Vcn,
                    DateTime = Settings.Now
                });
        }

        /// <summary>
        /// Handles the <see cref="IcmLogoffRequest"/> message.
        /// </summary>
        /// <param name="arguments">
        /// Message arguments.
        /// </param>
        /// <param name="message">
        /// The IcmLogoffRequest Message.
        /// </param>
        private void HandleLogoffRequest(
            IMessageArgs arguments,
            IcmLogoffRequest message)
        {
            var icm = GetIcmByVcn(message.vcn);
            if (icm == null)
            {
                return;
            }

            Logger.Debug(
                FormatLogText(
                    icm,
                    "receiving logoff request"));
            RemoveLastSendMessage(icm);

            // The logoff is confirmed to the device first, and only then is the device marked
            // logged out and removed.
            ServiceBus.Reply(new IcmLogoff { vcn = icm.Vcn });
            LogOffDevice(icm);
        }

        /// <summary>
        /// Handles the <see cref="AlphaBaseIcmLostSignal"/> message.
        /// </summary>
        /// <param name="arguments">
        /// Message arguments.
        /// </param>
        /// <param name="message">
        /// ICM lost signal message.
        /// </param>
        private void HandleMessageAlphaBaseIcmLostSignal(
            IMessageArgs arguments,
            AlphaBaseIcmLostSignal message)
        {
            var icm = GetIcmByVcn(message.vcn);
            if (icm == null)
            {
                return;
            }

            RemoveLastSendMessage(icm);

            Logger.Debug(
                FormatLogText(
                    icm,
                    "receiving message lost signal"));
            icm.State = TelemetryStateIcmState.LINK_LOST_LONG_RANGE;
        }

        /// <summary>
        /// Handles the <see cref="AlphaBaseIcmGoodSignal"/> message.
        /// </summary>
        /// <param name="arguments">
        /// Message arguments.
        /// </param>
        /// <param name="message">
        /// ICM good signal message.
        /// </param>
        private void HandleMessageAlphaBaseIcmGoodSignal(
            IMessageArgs arguments,
            AlphaBaseIcmGoodSignal message)
        {
            var icm = GetIcmByVcn(message.vcn);
            if (icm == null)
            {
                return;
            }

            RemoveLastSendMessage(icm);

            Logger.Debug(
                FormatLogText(
                    icm,
                    "receiving message good signal"));
            icm.State = TelemetryStateIcmState.CONNECTED;
        }

        /// <summary>
        /// The on device status changed.
        /// </summary>
        /// <param name="sender">
        /// The observed object.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        private void OnDeviceStatusChanged(
            IAlphaScout sender,
            IPropertyChangedExtEventArgs<IcmStatusFlag> args)
        {
            if (args == null)
            {
                return;
            }

            // Each alarm notifies only on an edge, when a flag is newly set or newly cleared. A
            // status change that leaves the flag as it was sends nothing.
            CheckMandownAlarmStatus(sender, args);
            CheckBatteryAlarmStatus(sender, args);
            CheckManualAlarmStatus(sender, args);

            Logger.Debug($"Device status changed{sender.SerialNumber} to new value: {args.NewValue}");
        }

        /// <summary>
        /// Checks the battery alarm status.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void CheckBatteryAlarmStatus(IAlphaScout sender, IPropertyChangedExtEventArgs<IcmStatusFlag> args)
        {
            // A low battery is only reported when it appears. Unlike the other alarms, there is no
            // reset notification.
            if (HasNewStatus(IcmStatusFlag.STATUS_BATTERY_LOW, args))
            {
                NotifyHandler.SendAlarmBattery(sender.SerialNumber, sender.FirefighterName);
            }
        }

        /// <summary>
        /// Checks the MandownAlarm Status.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void CheckMandownAlarmStatus(IAlphaScout sender, IPropertyChangedExtEventArgs<IcmStatusFlag> args)
        {
            if (HasNewStatus(IcmStatusFlag.STATUS_TELEMETRY_MAN_DOWN, args))
            {
                NotifyHandler.SendAlarmMandown(sender.SerialNumber, sender.FirefighterName);
            }
            else if (HasOldStatus(IcmStatusFlag.STATUS_TELEMETRY_MAN_DOWN, args))
            {
                NotifyHandler.SendAlarmMandownReset(sender.SerialNumber, sender.FirefighterName);
            }
        }

        /// <summary>
        /// Checks the ManualAlarm Status.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void CheckManualAlarmStatus(IAlphaScout sender, IPropertyChangedExtEventArgs<IcmStatusFlag> args)
        {
            if (HasNewStatus(IcmStatusFlag.STATUS_TELEMETRY_ALARM, args))
            {
                NotifyHandler.SendAlarmManual(sender.SerialNumber, sender.FirefighterName);
            }
            else if (HasOldStatus(IcmStatusFlag.STATUS_TELEMETRY_ALARM, args))
            {
                NotifyHandler.SendAlarmManualReset(sender.SerialNumber, sender.FirefighterName);
            }
        }

        /// <summary>
        /// Determines if the New status contains defined IcmStatusFlag
        /// </summary>
        /// <param name="statusToCheckFor">The IcmStatusFlag to check for.</param>
        /// <param name="e">PropertyChangedExtEventArgs.</param>
        /// <returns>True if new status contains the IcmStatusFlag; false otherwise </returns>
        private bool HasNewStatus(IcmStatusFlag statusToCheckFor, IPropertyChangedExtEventArgs<IcmStatusFlag> e)
        {
            return !e.OldValue.Contains(statusToCheckFor) && e.NewValue.Contains(statusToCheckFor);
        }

        /// <summary>
        /// Determines if the old status contains defined IcmStatusFlag
        /// </summary>
        /// <param name="statusToCheckFor">The IcmStatusFlag to check for.</param>
        /// <param name="e">PropertyChangedExtEventArgs.</param>
        /// <returns>True if old status contains the IcmStatusFlag and new status does not; false otherwise </returns>
        private bool HasOldStatus(IcmStatusFlag statusToCheckFor, IPropertyChangedExtEventArgs<IcmStatusFlag> e)
        {
            return e.OldValue.Contains(statusToCheckFor) && !e.NewValue.Contains(statusToCheckFor);
        }

        /// <summary>
        /// The on telemetry state changed.
        /// </summary>
        /// <param name="sender">
        /// The observed object.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        private void OnStateChanged(IAlphaScout sender, IPropertyChangedExtEventArgs<TelemetryStateIcmState> args)
        {
            if (args == null)
            {
                return;
            }

            CheckLinkLostState(sender, args);
        }

        /// <summary>
        /// Checks the LinkLostState.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void CheckLinkLostState(IAlphaScout sender, IPropertyChangedExtEventArgs<TelemetryStateIcmState> args)
        {
            if (HasNewState(TelemetryStateIcmState.LINK_LOST_LONG_RANGE, args))
            {
                NotifyHandler.SendLinkLostRadio(sender.SerialNumber, sender.FirefighterName);
            }
            else if (HasOldState(TelemetryStateIcmState.LINK_LOST_LONG_RANGE, args))
            {
                NotifyHandler.SendLinkLostRadioReset(sender.SerialNumber, sender.FirefighterName);
            }
        }

        /// <summary>
        /// Determines if the New state contains defined TelemetryStateIcmState
        /// </summary>
        /// <param name="stateToCheckFor">The TelemetryStateIcmState to check for.</param>
        /// <param name="e">PropertyChangedExtEventArgs.</param>
        /// <returns>True if new state contains the TelemetryStateIcmState; false otherwise </returns>
        private bool HasNewState(TelemetryStateIcmState stateToCheckFor, IPropertyChangedExtEventArgs<TelemetryStateIcmState> e)
        {
            // This is true only on the transition into stateToCheckFor, so a repeated assignment
            // of the same state does not notify twice.
            return !e.OldValue.Equals(stateToCheckFor) && e.NewValue.Equals(stateToCheckFor);
        }

        /// <summary>
        /// Determines if the old state contains defined TelemetryStateIcmState
        /// </summary>
        /// <param name="stateToCheckFor">The TelemetryStateIcmState to check for.</param>
        /// <param name="e">PropertyChangedExtEventArgs.</param>
        /// <returns>True if old state contains the TelemetryStateIcmState and new state does not; false otherwise </returns>
        private bool HasOldState(TelemetryStateIcmState stateToCheckFor, IPropertyChangedExtEventArgs<TelemetryStateIcmState> e)
        {
            return e.OldValue.Equals(stateToCheckFor) && !e.NewValue.Equals(stateToCheckFor);
        }

        /// <summary>
        /// The execute log on sequence.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        private void ExecuteLogonSequence(IAlphaScout icm)
        {
            // This is a state machine keyed on the stored sequence: New, then serial and settings,
            // then firefighter name, then jumpseat position, then Completed. Each step sends one
            // request and waits for that request's response handler to advance it.
            var sequence = GetSequence(icm);
            Logger.Info("ExecuteLogonSequence:" + sequence.ToString());

            switch (sequence)
            {
                case AlphaScoutLogonSequence.New:
                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "logon: new"));

                    // LogonState is only raised to PENDING, never lowered. Setting it to PENDING
                    // raises OnLogonStateChanged again, and that handler returns without acting on
                    // PENDING, so the logon does not start twice.
                    if (icm.LogonState < TelemetryStateIcmLogonState.PENDING)
                    {
                        icm.LogonState = TelemetryStateIcmLogonState.PENDING;
                    }

                    Logger.Info("SendToDevice IcmSerialNumberAndSettingsRequest:" + icm);
                    SendToDevice(
                        icm,
                        new IcmSerialNumberAndSettingsRequest
                        {
                            vcn = icm.Vcn
                        });
                    break;

                case AlphaScoutLogonSequence.SerialNumberAndSettingsReceived:
                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "logon: serial number and settings received"));

                    if (icm.LogonState < TelemetryStateIcmLogonState.PENDING)
                    {
                        icm.LogonState = TelemetryStateIcmLogonState.PENDING;
                    }

                    Logger.Info("SendToDevice IcmFirefighterNameRequest:" + icm);
                    SendToDevice(
                        icm,
                        new IcmFirefighterNameRequest
                        {
                            vcn = icm.Vcn
                        });
                    break;

                case AlphaScoutLogonSequence.FirefighterNameReceived:
                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "logon: firefighter name received"));

                    if (icm.LogonState < TelemetryStateIcmLogonState.PENDING)
                    {
                        icm.LogonState = TelemetryStateIcmLogonState.PENDING;
                    }

                    Logger.Info("SendToDevice IcmJumpseatPositionRequest:" + icm);
                    SendToDevice(
                        icm,
                        new IcmJumpseatPositionRequest
                        {
                            vcn = icm.Vcn
                        });
                    break;

                case AlphaScoutLogonSequence.JumpseatPositionReceived:
                    Logger.Trace(
                        FormatLogText(
                            icm,
                            "logon: jumpseat position received"));

                    if (icm.LogonState < TelemetryStateIcmLogonState.PENDING)
                    {
                        icm.LogonState = TelemetryStateIcmLogonState.PENDING;
                    }

                    ContinueLogonSequence(icm);
                    break;

                // Unknown sequence values are also treated as completed.
                case AlphaScoutLogonSequence.Completed:
                default:
                    Logger.Debug(
                        FormatLogText(
                            icm,
                            "logon: completed"));

                    Logger.Info("============");
                    Logger.Info("      set COMPLETED");
                    Logger.Info("============");

                    // Setting COMPLETED raises OnLogonStateChanged. The sequence is now Completed,
                    // so that handler sends the new-device notification instead of restarting
                    // logon.
                    icm.LogonState = TelemetryStateIcmLogonState.COMPLETED;
                    break;
            }
        }

        /// <summary>
        /// The continue log on sequence.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        /// <param name="currentState">
        /// The current state.
        /// </param>
        private void ContinueLogonSequence(
            IAlphaScout icm,
            AlphaScoutLogonSequence? currentState = null)
        {
            // There are two ways to advance. With no currentState, the sequence moves one step
            // past its stored value, but only while it is below Completed. With an explicit
            // currentState, that value is stored even when the sequence is already Completed, and
            // the matching step runs again.
            if (GetSequence(icm) < AlphaScoutLogonSequence.Completed
                || currentState != null)
            {
                SetSequence(
                    icm,
                    currentState == null
                        ? GetSequence(icm) + 1
                        : (AlphaScoutLogonSequence)currentState);
                // ExecuteLogonSequence sends the next request, or for JumpseatPositionReceived it
                // recurses once into Completed and sets LogonState to COMPLETED.
                ExecuteLogonSequence(icm);
            }
        }

        /// <summary>
        /// The send to device.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="priority">
        /// The priority.
        /// </param>
        private void SendToDevice(IAlphaScout icm, object message, Priority priority)
        {
            AddLastSendMessage(icm, message);

            ServiceBus.Send(message, priority);
        }

        /// <summary>
        /// The send to device.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        private void SendToDevice(IAlphaScout icm, object message)
        {
            SendToDevice(icm, message, default(Priority));
        }

        /// <summary>
        /// The background worker on tick.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void BackgroundTimerOnTick(object sender, EventArgs e)
        {
            try
            {
                // This catches devices marked CONNECTED whose last status is more than 2 minutes
                // old and moves them to LINK_LOST_LONG_RANGE. That state change raises the
                // link-lost notification through OnStateChanged.
                ObservedObjects
                    .ToList()
                    .Where(item => item.State == TelemetryStateIcmState.CONNECTED)
                    .Where(
                        item => item.CurrentStatusReceivedAt.HasValue
                                    && item.CurrentStatusReceivedAt.Value.IsOlderThan(
                                        TimeSpan.FromMinutes(2)))
                    .ForEach(
                        item =>
                            {
                                item.State = TelemetryStateIcmState.LINK_LOST_LONG_RANGE;
                            });
            }
            catch
            {
                //Collection changed while enumerate it
            }

            // remove old messages from device
            try
            {
                // A command counts as expired when it has gone unanswered for longer than
                // ResendLastMessageTimeoutMSec. The snapshot from ToList lets the device set
                // change during the scan. The dictionary indexer can still throw if a reply
                // removes the entry between ContainsKey and the read; the catch below logs that
                // case.
                var expiredCommands = ObservedObjects.ToList().Where(
                    icm => _lastSentMessages.ContainsKey(icm) &&
                           _lastSentMessages[icm].SentAt.IsOlderThan(ResendLastMessageTimeoutMSec)).ToList();

                // evacuation
                expiredCommands.Where(icm => icm.LogonState == TelemetryStateIcmLogonState.COMPLETED).Where(
                    icm => _lastSentMessages[icm].Message is IcmEvacuate).ForEach(
                        icm => SendToDevice(icm, _lastSentMessages[icm].Message));

                // others
                expiredCommands.Where(icm => icm.LogonState != TelemetryStateIcmLogonState.COMPLETED).ForEach(
                    icm => SendToDevice(icm, _lastSentMessages[icm].Message));
            }
            catch (Exception exception)
            {
                Logger.FatalException($"Exception on repeat sending messages to device [{exception.GetType()} - {exception.Message}]",exception);
            }
        }

        /// <summary>
        /// returns the icm by vcn.
        /// </summary>
        /// <param name="vcn">
        /// The vcn.
        /// </param>
        /// <returns>
        /// The <see cref="IAlphaScout"/>.
        /// </returns>
        public IAlphaScout GetIcmByVcn(int vcn)
        {
            return ObservedObjects.FirstOrDefault(icm => icm.Vcn == vcn);
        }

        /// <summary>
        /// Returns the icm with same serial but different Vcn
        /// </summary>
        /// <param name="serial">
        /// The serial.
        /// </param>
        /// <param name="vcn">
        /// The vcn.
        /// </param>
        /// <returns>
        /// The <see cref="IAlphaScout"/>.
        /// </returns>
        public IAlphaScout GetIcmBySerialAndDifferentVcn(int serial, int vcn)
        {
            return ObservedObjects.FirstOrDefault(icm => icm.SerialNumber == serial && icm.Vcn != vcn);
        }

        /// <summary>
        /// removes lost icm with because they logged in again.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        private void RemoveLostIcmWithSameSerial(IcmSerialNumberAndSettingsResponse message)
        {
            var toRemove = GetIcmBySerialAndDifferentVcn(message.icm_serial_number, message.vcn);
            if (toRemove == null)
            {
                return;
            }

            Logger.Info(
                FormatLogText(
                    toRemove,
                    "New device with same serial logging in -> removing duplicate in lost link"));
            LogOffDevice(toRemove);
        }

        /// <summary>
        /// The log off device.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        private void LogOffDevice(IAlphaScout icm)
        {
            // The state is set before the remove command is sent, so the link-lost check in the
            // timer no longer applies to this device. The remove command is also tracked for
            // resending. It is only repeated while the device's LogonState is not COMPLETED.
            icm.State = TelemetryStateIcmState.LOGGED_OUT;
            SendToDevice(
                icm,
                new AlphaBaseIcmRemove
                {
                    vcn = icm.Vcn
                });
            // This is called without a null check, so NotifyHandler must be set before any device
            // logs off or logs on. The same applies to the alarm and link-lost notifications.
            this.NotifyHandler.SendDeviceRemove(icm.SerialNumber, icm.FirefighterName);
        }

        /// <summary>
        /// The add icm to new team.
        /// </summary>
        /// <param name="icm">
        /// The icm.
        /// </param>
        private void AddIcmToTeam(IAlphaScout icm)
        {
            if (string.IsNullOrWhiteSpace(icm.TeamName))
            {
                return;
            }

            // Team membership is edited under the telemetry write lock, so moves between teams are
            // atomic to readers that take the same lock.
            using (Telemetry.WriteLock.Acquire())
            {
                var teams = Telemetry.Teams.ToList();
                // The device is removed from every team whose name differs, compared
                // case-insensitively. If it is then still in a team, that team already matches,
                // and the method stops without adding a duplicate.
                teams.Where(team => team.Devices.Contains(icm.Id)).ForEach(
                    team =>
                    {
                        if (!string.Equals(team.Name, icm.TeamName, StringComparison.OrdinalIgnoreCase))
                        {
                            team.Devices.Remove(icm.Id);
                        }
                    });
                if (teams.Any(team => team.Devices.Contains(icm.Id)))
                {
                    return;
                }

                var teamOfIcm = Telemetry.Teams.FirstOrDefault(t => string.Equals(t.Name, icm.TeamName, StringComparison.OrdinalIgnoreCase));
                if (teamOfIcm == null)
                {
                    // An unknown team name creates the team, and the name keeps the casing this
                    // device sent.
                    Telemetry.Teams.Add(teamOfIcm = new Team { Name = icm.TeamName });
                }

                teamOfIcm.Devices.Add(icm.Id);
                teamOfIcm.Update(DateTime.Now);
                return;
            }
        }

        /// <summary>
        /// Removed the last send message given
        /// </summary>
        /// <param name="icm">The icm.</param>
        private void RemoveLastSendMessage(IAlphaScout icm)
        {
            if (_lastSentMessages.ContainsKey(icm))
            {
                _lastSentMessages.Remove(icm);
            }
        }

        /// <summary>
        /// Adds the last send message to dictionary or updates repeat count and SendAt timestamp if same message is given
        /// </summary>
        /// <param name="icm">The icm.</param>
        /// <param name="message">The message.</param>
        private void AddLastSendMessage(IAlphaScout icm, object message)
        {
            // Keeps at most one pending command per device, the most recent one sent. A reply of
            // any kind from that device clears it through RemoveLastSendMessage, so the entry
            // means "sent and not yet answered". The timer resends it through SendToDevice, which
            // calls back here with the same object.
            if (_lastSentMessages.ContainsKey(icm))
            {
                //Same message -> update sent timestamp and count
                if (_lastSentMessages[icm].Message == message)
                {
                    // The counter starts at MaxRepeatCount (60) and drops by one on each resend.
                    // With the 20 s timeout, that makes roughly 60 × 20 s = 20 minutes of retries
                    // before giving up. The tick interval decides the exact spacing.
                    _lastSentMessages[icm].RepeatCount--;
                    // Moving SentAt forward restarts the 20 s wait, so a resend goes out no sooner
                    // than one full timeout after the previous send.
                    _lastSentMessages[icm].SentAt = DateTime.Now;

                    //Count is over -> give up
                    if (_lastSentMessages[icm].RepeatCount == 0)
                    {
                        // Dropping the entry ends the retries. The message that reached zero has
                        // already gone out on the bus by the time the caller continues.
                        RemoveLastSendMessage(icm);
                        Logger.Error("Gave up sending message {0} to device {1} - repeated {2} times without reponse", message.GetType(), icm.ToString(), MaxRepeatCount );
                    }
                    return;
                }

                //message is different -> update
                _lastSentMessages[icm] = new LastSentMessage { Message = message };
            }
            else
            {
                // A new entry starts with SentAt = now and RepeatCount = MaxRepeatCount, as set in
                // the LastSentMessage constructor.
                _lastSentMessages.Add(icm, new LastSentMessage { Message = message });
            }
        }

        /// <summary>
        /// Handles the <see cref="TelemetryActivateBeeperResponseIcm"/> message: requests evacuation on all observed beeper devices.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        /// <param name="message">The <see cref="TelemetryActivateBeeperResponseIcm"/>.</param>
        private void HandleMessageTelemetryActivateBeeperResponseIcm(IMessageArgs arguments, TelemetryActivateBeeperResponseIcm message)
        {
           
            // Setting Evacuation to REQUESTED raises OnEvacuationChanged, which sends IcmEvacuate
            // to each beeper device.
            ObservedObjects
                  .ToList()
                  .Where( icm => icm.Function == TelemetryStateIcmFunction.BEEPER && ObservedObjects.Contains(icm))
                  .ForEach(
                      icm => { icm.Evacuation = TelemetryStateIcmEvacuation.REQUESTED; });
   
        }

        /// <summary>
        /// Stores current info for sent message to an observed icm for repeat function
        /// </summary>
        private class LastSentMessage
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="LastSentMessage"/> class.
            /// </summary>
            public LastSentMessage()
            {
                SentAt = DateTime.Now;
                RepeatCount = MaxRepeatCount;
            }

            /// <summary>
            /// Gets or sets SentAt.
            /// </summary>
            public DateTime SentAt { get; set; }
                       
            /// <summary>
            /// Gets or sets RepeatCount.
            /// </summary>
            public int RepeatCount { get; set; }

            /// <summary>
            /// Gets or sets Message.
            /// </summary>
            public object Message { get; set; }
        }
    }
}

/*
 * Models a physical handheld ICM's telemetry state. It keeps device fields behind the inherited
 * read/write locks and works out which evacuation, PAR check and incident-status actions the
 * device allows. It also converts the whole state to and from a TelemetryStateIcmAlphaScout
 * protobuf message. ToProtoBuf takes one snapshot under the read lock and adds the AlphaMitter and
 * Altair peripheral state at the end. FromProtoBuf applies a message under the write lock, sets
 * each field through its property, and then adds or removes AlphaMitter and Altair entries in
 * Peripherals to match. Clone is built on that round trip. Most incident rules depend on the
 * device being a COMPANION with an ICylinder among its peripherals.
 */
namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
    using Messages;

    using System;
    using System.Linq;

    using Helper;
    using Peripherals;

    using Library;
    using Library.Extensions;

    using Elronex.AlphaService.Messages.Helper;

    using NLog;

    public class AlphaScout : PhysicalIcm, IAlphaScout
    {
        /// <summary>
        /// Each field from here to _battery is read in its getter under ReadLock and written
        /// through SetPropertyIfChanged. ToProtoBuf reads these fields directly while it holds the
        /// read lock, so the message is built from one snapshot.
        /// </summary>
        private int _vcn;

        private int _serialNumber;
        private int _serialNumberShort;
        private int _preferredBaseStationId;
        private int _radioModuleId;
        /// <summary>
        /// Both versions start as 0.0. Only Major and Minor go into the protobuf message, so a
        /// version of 2.3.1 comes back from a round trip as 2.3.
        /// </summary>
        private Version _firmwareVersion = new Version();
        private Version _softwareVersion = new Version();

        private bool _isRelayed;

        private int _messageId;
        private int _pairedAlphaMitterId;

        private TelemetryStateIcmFunction _function;
        private TelemetryStateIcmLogonState _logonState;
        private AlphaScoutLogonSequence _logonSequence;
        /// <summary>
        /// Null means no value. This field is sent as a minutes field through MinutesToProtoBuf and
        /// rebuilt through MinutesToNullableTimeSpan.
        /// </summary>
        private TimeSpan? _sinceLogon;
        private bool _isCompanionLinked;

        /// <summary>
        /// Both readings are nullable. They are written with ToProtoBuf and read back with
        /// ToNullableInt, so the null case is carried through the message.
        /// </summary>
        private int? _temperature;
        private int? _battery;

        private static readonly Logger Logger = NLogManager.GetLogger(typeof(PhysicalIcm));
        
        /// <summary>
        /// Setting the incident state is allowed only for a COMPANION that has a cylinder
        /// peripheral. This is the same test used by DenyChangeTelemetricIncidentStatus.
        /// </summary>
        protected override bool SupportSetIncidentState()
        {
            return IsCompanionWithManuallyAttachedCylinder;
        }

        public int Vcn
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _vcn;
                }
            }

            set
            {
                SetPropertyIfChanged(() => Vcn, ref _vcn, value);
            }
        }

        public int SerialNumber
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _serialNumber;
                }
            }

            set
            {
                SetPropertyIfChanged(() => SerialNumber, ref _serialNumber, value);
            }
        }

        public int SerialNumberShort
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _serialNumberShort;
                }
            }

            set
            {
                SetPropertyIfChanged(() => SerialNumberShort, ref _serialNumberShort, value);
            }
        }

        public int PreferredBaseStationId
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _preferredBaseStationId;
                }
            }

            set
            {
                SetPropertyIfChanged(() => PreferredBaseStationId, ref _preferredBaseStationId, value);
            }
        }

        public int RadioModuleId
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _radioModuleId;
                }
            }

            set
            {
                SetPropertyIfChanged(() => RadioModuleId, ref _radioModuleId, value);
            }
        }

        public Version FirmwareVersion
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _firmwareVersion;
                }
            }

            set
            {
                SetPropertyIfChanged(() => FirmwareVersion, ref _firmwareVersion, value);
            }
        }

        public Version SoftwareVersion
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _softwareVersion;
                }
            }

            set
            {
                SetPropertyIfChanged(() => SoftwareVersion, ref _softwareVersion, value);
            }
        }

        public bool IsRelayed
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _isRelayed;
                }
            }

            set
            {
                SetPropertyIfChanged(() => IsRelayed, ref _isRelayed, value);
            }
        }

        public int MessageId
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _messageId;
                }
            }

            set
            {
                SetPropertyIfChanged(() => MessageId, ref _messageId, value);
            }
        }

        public int PairedAlphaMitterId
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _pairedAlphaMitterId;
                }
            }

            set
            {
                SetPropertyIfChanged(() => PairedAlphaMitterId, ref _pairedAlphaMitterId, value);
            }
        }

        public TelemetryStateIcmFunction Function
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _function;
                }
            }

            set
            {
                SetPropertyIfChanged(() => Function, ref _function, value);
            }
        }

        public TelemetryStateIcmLogonState LogonState
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _logonState;
                }
            }

            set
            {
                SetPropertyIfChanged(() => LogonState, ref _logonState, value);
            }
        }

        public AlphaScoutLogonSequence LogonSequence
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _logonSequence;
                }
            }

            set
            {
                SetPropertyIfChanged(() => LogonSequence, ref _logonSequence, value);
            }
        }

        public TimeSpan? SinceLogon
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _sinceLogon;
                }
            }

            set
            {
                SetPropertyIfChanged(() => SinceLogon, ref _sinceLogon, value);
            }
        }

        public bool IsCompanionLinked
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _isCompanionLinked;
                }
            }

            set
            {
                SetPropertyIfChanged(() => IsCompanionLinked, ref _isCompanionLinked, value);
            }
        }

        public int? Battery
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _battery;
                }
            }

            set
            {
                SetPropertyIfChanged(() => Battery, ref _battery, value);
            }
        }

        public int? Temperature
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _temperature;
                }
            }

            set
            {
                SetPropertyIfChanged(() => Temperature, ref _temperature, value);
            }
        }

        /// <summary>
        /// A plain auto-property, unlike the fields above. It takes no lock and raises no change
        /// notification, and neither ToProtoBuf nor FromProtoBuf in this class writes it.
        /// </summary>
        public IcmIncidentState? IncidentStatePhysicalDevice { get; set; }

        /// <summary>
        /// Evaluated on each read, with no lock held across the two checks. Function must be
        /// COMPANION, and at least one entry in Peripherals must implement ICylinder.
        /// </summary>
        public bool IsCompanionWithManuallyAttachedCylinder
        {
            get
            {
                return Function.Equals(TelemetryStateIcmFunction.COMPANION) && Peripherals.Any(x => x is ICylinder);
            }
        }

        /// <summary>
        /// A BEEPER can never start an evacuation. Any other function can start one only while
        /// Evacuation is still NONE.
        /// </summary>
        public override bool CanEvacuate
        {
            get
            {
                return Function != TelemetryStateIcmFunction.BEEPER && Evacuation == TelemetryStateIcmEvacuation.NONE;
            }
        }

        /// <summary>
        /// Always false, so this device type never confirms an evacuation itself.
        /// </summary>
        public override bool CanConfirmEvacuation
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// BEEPER and REPEATER devices cannot request a PAR check. Any other function can request
        /// one only while no PAR check is pending, that is, while ParCheck is PAR_CHECK_NONE.
        /// </summary>
        public override bool CanRequestParCheck
        {
            get
            {
                return !Function.IsIn(TelemetryStateIcmFunction.BEEPER, TelemetryStateIcmFunction.REPEATER) && ParCheck == TelemetryStateIcmParCheck.PAR_CHECK_NONE;
            }
        }

        /// <summary>
        /// Always false, so a PAR check is never confirmed from this device type.
        /// </summary>
        public override bool CanConfirmParCheck
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Makes a deep copy by serializing the device to a message and loading it into a new
        /// AlphaScout, so peripherals are rebuilt by FromProtoBuf rather than shared.
        /// </summary>
        public override IIcm Clone(CloneType cloneType)
        {
            var protoBuf = ToProtoBuf();

            // For DeepNoNotifications, notifications are dropped from the message before loading.
            // This covers the ICM list and, when present, the Altair list (the null-conditionals
            // skip a missing Altair).
            if (cloneType == CloneType.DeepNoNotifications)
            {
                protoBuf.icm.notifications.Clear();
                protoBuf.altair?.notifications?.Clear();
            }

            var clone = new AlphaScout();
            clone.FromProtoBuf(protoBuf);
            return clone;
        }

        /// <summary>
        /// Leaves LogonState unchanged and only raises a property-changed event for it, so
        /// listeners re-read the current value.
        /// </summary>
        public void Logon()
        {
            OnPropertyChanged(() => LogonState);
        }

        /// <summary>
        /// Sets State to LOGGED_OUT. LogonState and LogonSequence are left untouched.
        /// </summary>
        public void Logoff()
        {
            State = TelemetryStateIcmState.LOGGED_OUT;
        }

        /// <summary>
        /// Applies the deny check first, then decides by the current incident state.
        /// </summary>
        public override bool CanChangeTelemetricIncidentStatus()
        {
            // Returns false for every device that is not a COMPANION with a cylinder, so only such
            // devices reach the switch.
            if (DenyChangeTelemetricIncidentStatus())
            {
                return false;
            }

            // For a device that passed the check, Activated, Acknowledged and SetForDeletion allow
            // a change. Every other state, including the default, refuses it.
            switch (IncidentState)
            {
                case IcmIncidentState.Activated:
                    return IsCompanionWithManuallyAttachedCylinder;
                case IcmIncidentState.Acknowledged:
                case IcmIncidentState.SetForDeletion:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True for every device that is not a COMPANION with a manually attached cylinder.
        /// </summary>
        public override bool DenyChangeTelemetricIncidentStatus()
        {
            return !IsCompanionWithManuallyAttachedCylinder;
        }

        /// <summary>
        /// Builds a one-line summary for logs. For example, Vcn 12, Id 5, SerialNumber 0 and a
        /// firefighter name gives "vcn=12 / id=5 / firefighter=&lt;name&gt;".
        /// </summary>
        public override string ToString()
        {
            var value = new System.Text.StringBuilder();

            // A zero Vcn or SerialNumber counts as unset and is left out, and so does a blank
            // firefighter name.
            if (Vcn != 0)
            {
                value.AppendLine(string.Format("vcn={0}", Vcn));
            }

            value.AppendLine(string.Format("id={0}", Id));

            if (SerialNumber != 0)
            {
                value.AppendLine(string.Format("serial={0}", SerialNumber));
            }

            if (!string.IsNullOrWhiteSpace(FirefighterName))
            {
                value.AppendLine(string.Format("firefighter={0}", FirefighterName));
            }

            // Trim removes the last line break, so the joined result has no trailing " / "
            // separator.
            return value.Length > 0
                ? value.ToString().Trim().Replace(Environment.NewLine, " / ")
                : base.ToString();
        }

        /// <summary>
        /// Holds the read lock for the whole build, including the peripheral parts, so base and
        /// device fields come from the same state.
        /// </summary>
        public TelemetryStateIcmAlphaScout ToProtoBuf()
        {
            using (ReadLock.Acquire())
            {
                var result = new TelemetryStateIcmAlphaScout
                             {
                                 icm = base.ToProtoBuf(),
                                 battery_raw = _battery.ToProtoBuf(),
                                 firmware_version_major = _firmwareVersion.Major,
                                 firmware_version_minor = _firmwareVersion.Minor,
                                 function = _function,
                                 is_companion_linked = _isCompanionLinked,
                                 is_relayed = _isRelayed,
                                 serial_number = _serialNumber,
                                 serial_number_short = _serialNumberShort,
                                 logon_state = _logonState,
                                 logon_sequence = _logonSequence,
                                 paired_alphamitter_id = _pairedAlphaMitterId,
                                 preferred_basestation_id = _preferredBaseStationId,
                                 radiomodule_id = _radioModuleId,
                                 minutes_afters_logon = _sinceLogon.MinutesToProtoBuf(),
                                 software_version_major = _softwareVersion.Major,
                                 software_version_minor = _softwareVersion.Minor,
                                 temperature_raw = _temperature.ToProtoBuf(),
                                 message_id = _messageId,
                                 vcn = _vcn
                             };

                // Runs after the object initializer because alphamitter_state and altair come from
                // Peripherals, not from fields.
                ToProtoBufAlphaMitter(result);
                ToProtoBufAltair(result);
                return result;
            }
        }

        /// <summary>
        /// Holds the write lock while it applies the message. The base ICM part goes first, then
        /// the device fields, and last the peripherals. The AlphaMitter step uses the
        /// paired_alphamitter_id field from the same message.
        /// </summary>
        public void FromProtoBuf(TelemetryStateIcmAlphaScout protoBuf)
        {
            using (WriteLock.Acquire())
            {
                // A message without an icm part leaves the base ICM state as it was, instead of
                // resetting it.
                if(protoBuf.icm != null)
                {
                    base.FromProtoBuf(protoBuf.icm);
                }

                Battery = protoBuf.battery_raw.ToNullableInt();
                // Versions are rebuilt from major and minor only, so Build and Revision are lost.
                FirmwareVersion = new Version(protoBuf.firmware_version_major, protoBuf.firmware_version_minor);
                Function = protoBuf.function;
                IsCompanionLinked = protoBuf.is_companion_linked;
                IsRelayed = protoBuf.is_relayed;
                LogonState = protoBuf.logon_state;
                LogonSequence = protoBuf.logon_sequence;
                PairedAlphaMitterId = protoBuf.paired_alphamitter_id;
                PreferredBaseStationId = protoBuf.preferred_basestation_id;
                RadioModuleId = protoBuf.radiomodule_id;
                SerialNumber = protoBuf.serial_number;
                SerialNumberShort = protoBuf.serial_number_short;
                SinceLogon = protoBuf.minutes_afters_logon.MinutesToNullableTimeSpan();
                SoftwareVersion = new Version(protoBuf.software_version_major, protoBuf.software_version_minor);
                Temperature = protoBuf.temperature_raw.ToNullableInt();
                MessageId = protoBuf.message_id;
                // Vcn is set through its property, so like the other fields it raises a
                // change notification.
                Vcn = protoBuf.vcn;
                // Peripheral reconciliation comes last so it works on the Peripherals list after
                // the base state has been applied.
                FromProtoBufAlphaMitter(protoBuf);
                FromProtoBufAltair(protoBuf);
            }
        }

        /// <summary>
        /// Makes the first IAlphaMitter in Peripherals agree with alphamitter_state. NONE removes
        /// the peripheral. Any other state adds one if none exists, then sets its IsConnected flag.
        /// </summary>
        private void FromProtoBufAlphaMitter(TelemetryStateIcmAlphaScout protoBuf)
        {
            var peripheral = Peripherals.FirstOfTypeOrNull<IAlphaMitter>();
            // When NONE arrives and a peripheral exists, it is removed and the local reference
            // cleared, so the connection update below is skipped.
            if (peripheral != null && protoBuf.alphamitter_state == TelemetryStateIcmAlphaMitterState.ALPHAMITTER_NONE)
            {
                Peripherals.Remove(peripheral);
                peripheral = null;
            }
            else if (peripheral == null && protoBuf.alphamitter_state != TelemetryStateIcmAlphaMitterState.ALPHAMITTER_NONE)
            {
                // A new AlphaMitter takes its id from paired_alphamitter_id. An AlphaMitter that
                // already exists is kept as it is, and only its IsConnected flag is updated.
                peripheral = new AlphaMitter(protoBuf.paired_alphamitter_id);
                Peripherals.Add(peripheral);
            }

            if (peripheral != null)
            {
                // Only CONNECTED sets IsConnected to true. LOST, or any other state that is not
                // NONE, leaves the peripheral attached but marked disconnected.
                peripheral.IsConnected = protoBuf.alphamitter_state == TelemetryStateIcmAlphaMitterState.ALPHAMITTER_CONNECTED;
            }
        }

        /// <summary>
        /// Reverses FromProtoBufAlphaMitter. No peripheral gives NONE, a connected one gives
        /// CONNECTED, and a disconnected one gives LOST.
        /// </summary>
        private void ToProtoBufAlphaMitter(TelemetryStateIcmAlphaScout protoBuf)
        {
            // Only the first IAlphaMitter is looked at, as in the read direction.
            var peripheral = Peripherals.FirstOfTypeOrNull<IAlphaMitter>();
            if (peripheral == null)
            {
                protoBuf.alphamitter_state = TelemetryStateIcmAlphaMitterState.ALPHAMITTER_NONE;
                return;
            }

            if (peripheral.IsConnected)
            {
                protoBuf.alphamitter_state = TelemetryStateIcmAlphaMitterState.ALPHAMITTER_CONNECTED;
            }
            else
            {
                protoBuf.alphamitter_state = TelemetryStateIcmAlphaMitterState.ALPHAMITTER_LOST;
            }
        }

        /// <summary>
        /// Matches the first IAltair in Peripherals to the message. If the message has no altair it
        /// is removed, if none exists it is created and loaded, and if both exist it is updated in
        /// place. When neither side has one, nothing changes.
        /// </summary>
        private void FromProtoBufAltair(TelemetryStateIcmAlphaScout protoBuf)
        {
            var peripheral = Peripherals.FirstOfTypeOrNull<IAltair>();

            if (peripheral != null && protoBuf.altair == null)
            {
                Peripherals.Remove(peripheral);
            }
            else if (peripheral == null && protoBuf.altair != null)
            {
                // The new Altair is loaded before it is added, so it is already filled in when it
                // joins Peripherals.
                peripheral = new Altair();
                peripheral.FromProtoBuf(protoBuf.altair);
                Peripherals.Add(peripheral);
            }
            else if (peripheral != null && protoBuf.altair != null)
            {
                peripheral.FromProtoBuf(protoBuf.altair);
            }
        }

        /// <summary>
        /// When no Altair is attached, the altair field stays unset, and FromProtoBufAltair then
        /// reads the missing field as a request to remove it.
        /// </summary>
        private void ToProtoBufAltair(TelemetryStateIcmAlphaScout protoBuf)
        {
            var peripheral = Peripherals.FirstOfTypeOrNull<IAltair>();
            if (peripheral != null)
            {
                // The peripheral's ToProtoBuf result is cast to TelemetryStateAltair for the
                // message field.
                protoBuf.altair = (TelemetryStateAltair)peripheral.ToProtoBuf();
            }
        }
    }
}

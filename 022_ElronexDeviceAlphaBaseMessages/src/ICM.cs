/*
 * Defines the protobuf status message a device sends and the acknowledgement sent back for it.
 * IcmStatus holds addressing fields (vcn, vcn_source, is_relayed, message_id), raw readings, an
 * alarm word and optional nested content messages. CreateAck or GetAck copies the addressing into
 * an IcmStatusAck. The first non-null content in a fixed priority order then fills slave_ack from
 * its own ack_content bytes. AlarmStatus and Pressure are typed views over raw int fields; they
 * have no ProtoMember attribute, so they never reach the wire.
 */
using Elronex.Device.AlphaBase.Messages.IcmDetails;
using Elronex.Library;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Wire layout is fields 1–16 below, and only members marked ProtoMember are serialised.
    /// </summary>
    [ProtoContract(Name = @"IcmStatus")]
    public class IcmStatus : IAlphaBasePayloadMessage, IAlphaBaseMessageWithVcn, global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Bit flags for the alarm word in the content messages. Values combine: BatteryLow |
        /// PumpFailure = 0x10 | 0x80 = 0x90. Diagnostic, Service and Fault are bits 12, 13 and 15
        /// (0x1000, 0x2000, 0x8000).
        /// </summary>
        [Flags]
        public enum AltairDeviceAlarm
        {
            None = 0x00,
            BatteryLow = 0x10,
            Motion = 0x20,
            PumpFailure = 0x80,
            Diagnostic = 1 << 12,
            Service = 1 << 13,
            Fault = 1 << 15,
        }

        /// <summary>
        /// Per-sensor alarm state written as its integer value 0–3; the ProtoEnum names fix the
        /// protobuf names of those four values.
        /// </summary>
        [ProtoContract(Name = @"AltairSensorAlarm")]
        public enum AltairSensorAlarm
        {
            [ProtoEnum(Name = @"none", Value=0)]
            none = 0,
            [ProtoEnum(Name = @"low_alarm", Value = 1)]
            low_alarm = 1,
            [ProtoEnum(Name = @"high_alarm", Value = 2)]
            high_alarm = 2,
            [ProtoEnum(Name = @"signal_failure", Value = 3)]
            signal_failure = 3,
            /// <summary>
            /// The aliases reuse the four wire values, so Low, WarningAlarm1 and low_alarm are all
            /// 1 and cannot be told apart after reading; Enum.ToString may give any of the names
            /// that share a value.
            /// </summary>
            None = none,
            Low = low_alarm,
            High = high_alarm,
            Invalid = signal_failure,
            WarningAlarm1 = low_alarm,
            WarningAlarm2 = high_alarm,
            SensorSignalFailure = signal_failure,
        }

        /// <summary>
        /// Plain casts in both directions, so any int, including undefined bit combinations, passes
        /// through unchanged.
        /// </summary>
        public IcmStatusFlag AlarmStatus
        {
            get { return (IcmStatusFlag)alarm_status; }
            set { alarm_status = (int)value; }
        }

        /// <summary>
        /// Built from pressure_in_psi on the first read of Pressure and never rebuilt, so later
        /// direct writes to pressure_in_psi are not reflected in this object.
        /// </summary>
        private IPressure _pressure;
        public IPressure Pressure
        {
            get
            {
                if(_pressure == null)
                {
                    // The initialiser runs before the handler below is attached, so building the
                    // object writes nothing back. With pressure_in_psi = 0 the Psi setter returns
                    // early, because 0 is within Epsilon of the initial 0.
                    _pressure = new PressurePsiBased { Psi = pressure_in_psi };
                    // Writes changes made through the wrapper back into the serialised int field.
                    // The cast truncates toward zero: setting Pressure.Psi to 30.7 stores 30, and
                    // setting Bar = 2 (about 29.008 psi) stores 29.
                    _pressure.PropertyChanged += (sender, args) => pressure_in_psi = (int)_pressure.Psi;
                }
                return _pressure;
            }
        }

        
        /// <summary>
        /// Fills a new ack, so slave_ack stays null when no content message supplies bytes.
        /// </summary>
        public IcmStatusAck CreateAck()
        {
            var ack = new IcmStatusAck();
            GetAck(ack);
            return ack;
        }

        /// <summary>
        /// Fills an existing ack in place: the addressing fields first, then the ack bytes of at
        /// most one content message. content_unknown is never consulted.
        /// </summary>
        public void GetAck(IcmStatusAck ack)
        {
            // With is_relayed = true, vcn = 7 and vcn_source = 3, the ack gets vcn 3; when not
            // relayed, vcn is copied unchanged.
            ack.vcn = is_relayed ? vcn_source : vcn;
            // The ack goes out as a direct, non-relayed message. Both relay fields are reset even
            // if the passed-in ack held earlier values.
            ack.is_relayed = false;
            ack.vcn_source = 0;
            // Echoes the status message's id unchanged.
            ack.message_id = message_id;

            // Priority when several contents are set: calibration, measurement, sensor
            // configuration, serial id, then wait. Only the first non-null one writes slave_ack,
            // and the method returns after it. If none is set, slave_ack keeps whatever the
            // passed-in ack already held.
            if(content_altair_calibration != null)
            {
                content_altair_calibration.GetAck(ack);
                return;
            }
            if (content_altair_measurement != null)
            {
                content_altair_measurement.GetAck(ack);
                return;
            }
            if (content_altair_sensor_configuration != null)
            {
                content_altair_sensor_configuration.GetAck(ack);
                return;
            }
            if (content_altair_serial_id != null)
            {
                content_altair_serial_id.GetAck(ack);
                return;
            }
            if (content_altair_wait != null)
            {
                content_altair_wait.GetAck(ack);
                return;
            }
        }

        private int _vcn;
        /// <summary>
        /// Required field, so protobuf-net writes vcn even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"vcn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vcn
        {
            get { return _vcn; }
            set { _vcn = value; }
        }
        private int _vcn_source;
        /// <summary>
        /// Optional ints with DefaultValue(0) are left out of the output when they equal 0, and
        /// read back as 0 when absent.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"vcn_source", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int vcn_source
        {
            get { return _vcn_source; }
            set { _vcn_source = value; }
        }
        private bool _is_relayed;
        /// <summary>
        /// When true, GetAck addresses the ack with vcn_source instead of vcn.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"is_relayed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_relayed
        {
            get { return _is_relayed; }
            set { _is_relayed = value; }
        }
        private int _message_id;
        [ProtoMember(4, IsRequired = false, Name = @"message_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int message_id
        {
            get { return _message_id; }
            set { _message_id = value; }
        }
        private int _minutes_after_logon;
        [ProtoMember(5, IsRequired = false, Name = @"minutes_after_logon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int minutes_after_logon
        {
            get { return _minutes_after_logon; }
            set { _minutes_after_logon = value; }
        }
        private int _pressure_in_psi;
        /// <summary>
        /// Whole psi only. Pressure exposes this as a double with a bar conversion, and writes
        /// through Pressure are truncated back into this int.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"pressure_in_psi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pressure_in_psi
        {
            get { return _pressure_in_psi; }
            set { _pressure_in_psi = value; }
        }
        private int _minutes_remaining;
        [ProtoMember(7, IsRequired = false, Name = @"minutes_remaining", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int minutes_remaining
        {
            get { return _minutes_remaining; }
            set { _minutes_remaining = value; }
        }
        private int _temperature_raw;
        [ProtoMember(8, IsRequired = false, Name = @"temperature_raw", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int temperature_raw
        {
            get { return _temperature_raw; }
            set { _temperature_raw = value; }
        }
        private int _battery_raw;
        [ProtoMember(9, IsRequired = false, Name = @"battery_raw", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int battery_raw
        {
            get { return _battery_raw; }
            set { _battery_raw = value; }
        }
        private int _alarm_status;
        /// <summary>
        /// Raw alarm word; AlarmStatus reads and writes it as IcmStatusFlag.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"alarm_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int alarm_status
        {
            get { return _alarm_status; }
            set { _alarm_status = value; }
        }
        private PayloadContentUnknown _content_unknown;
        /// <summary>
        /// Generic content with no GetAck, so it never contributes bytes to an ack even when it is
        /// the only content set.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = @"content_unknown", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public PayloadContentUnknown content_unknown
        {
            get { return _content_unknown; }
            set { _content_unknown = value; }
        }
        private PayloadContentAltairMeasurement _content_altair_measurement;
        /// <summary>
        /// Nothing here stops more than one of fields 12–16 from being set, which is why GetAck
        /// applies a fixed priority. That priority does not follow the field-number order.
        /// </summary>
        [ProtoMember(12, IsRequired = false, Name = @"content_altair_measurement", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public PayloadContentAltairMeasurement content_altair_measurement
        {
            get { return _content_altair_measurement; }
            set { _content_altair_measurement = value; }
        }
        private PayloadContentAltairSensorConfiguration _content_altair_sensor_configuration;
        [ProtoMember(13, IsRequired = false, Name = @"content_altair_sensor_configuration", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public PayloadContentAltairSensorConfiguration content_altair_sensor_configuration
        {
            get { return _content_altair_sensor_configuration; }
            set { _content_altair_sensor_configuration = value; }
        }
        private PayloadContentAltairWait _content_altair_wait;
        [ProtoMember(14, IsRequired = false, Name = @"content_altair_wait", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public PayloadContentAltairWait content_altair_wait
        {
            get { return _content_altair_wait; }
            set { _content_altair_wait = value; }
        }
        private PayloadContentAltairCalibration _content_altair_calibration;
        [ProtoMember(15, IsRequired = false, Name = @"content_altair_calibration", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public PayloadContentAltairCalibration content_altair_calibration
        {
            get { return _content_altair_calibration; }
            set { _content_altair_calibration = value; }
        }
        private PayloadContentAltairSerialId _content_altair_serial_id;
        [ProtoMember(16, IsRequired = false, Name = @"content_altair_serial_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public PayloadContentAltairSerialId content_altair_serial_id
        {
            get { return _content_altair_serial_id; }
            set { _content_altair_serial_id = value; }
        }

        /// <summary>
        /// Unknown-field store for IcmStatus, created on demand by the explicit IExtensible
        /// implementation at the end of the class.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Content with a required message type and toggle bit plus a repeated list of ints.
        /// </summary>
        [ProtoContract(Name = @"PayloadContentUnknown")]
        public class PayloadContentUnknown : IAlphaBasePayloadContentMessage, global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Get-only list: protobuf-net appends decoded items to this instance, and callers fill
            /// it with Add, not by assigning a new list.
            /// </summary>
            private readonly List<int> _data = new List<int>();
            private int _message_type;
            [ProtoMember(1, IsRequired = true, Name = @"message_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int message_type
            {
                get { return _message_type; }
                set { _message_type = value; }
            }
            private bool _toggle_bit;
            [ProtoMember(2, IsRequired = true, Name = @"toggle_bit", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool toggle_bit
            {
                get { return _toggle_bit; }
                set { _toggle_bit = value; }
            }
            /// <summary>
            /// Not marked packed, so each int is written as its own field-3 entry.
            /// </summary>
            [ProtoMember(3, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public List<int> data
            {
                get { return _data; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tagged 0x01 through IcmStatusPayloadContent; the other typed contents carry 0x02 to
        /// 0x05, one code per class.
        /// </summary>
        [IcmStatusPayloadContent(0x01)]
        [ProtoContract(Name = @"PayloadContentAltairMeasurement")]
        public class PayloadContentAltairMeasurement : IAlphaBasePayloadContentMessage, global::ProtoBuf.IExtensible
        {
            private readonly List<AltairSensorAlarm> _sensor_alarms = new List<AltairSensorAlarm>();
            private readonly List<int> _sensor_values = new List<int>();

            private bool _toggle_bit;
            [ProtoMember(1, IsRequired = true, Name = @"toggle_bit", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool toggle_bit
            {
                get { return _toggle_bit; }
                set { _toggle_bit = value; }
            }
            private int _alarm_status;
            [ProtoMember(2, IsRequired = false, Name = @"alarm_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(default(int))]
            public int alarm_status
            {
                get { return _alarm_status; }
                set { _alarm_status = value; }
            }
            /// <summary>
            /// Each entry is written as its enum integer value 0–3; like sensor_values, this is a
            /// get-only list filled by appending.
            /// </summary>
            [ProtoMember(3, Name = @"sensor_alarms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public List<AltairSensorAlarm> sensor_alarms
            {
                get { return _sensor_alarms; }
            }
            [ProtoMember(4, Name = @"sensor_values", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public List<int> sensor_values
            {
                get { return _sensor_values; }
            }

            /// <summary>
            /// Flags view of this content's own alarm word; a raw 0x8010 reads as Fault |
            /// BatteryLow.
            /// </summary>
            public AltairDeviceAlarm AlarmStatus
            {
                get { return (AltairDeviceAlarm)alarm_status; }
                set { alarm_status = (int)value; }
            }

            /// <summary>
            /// Bytes handed on to IcmStatusAck.slave_ack by GetAck.
            /// </summary>
            private byte[] _ack_content;

            [ProtoMember(5, IsRequired = false, Name = @"ack_content", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [DefaultValue(null)]
            public byte[] ack_content
            {
                get { return _ack_content; }
                set { _ack_content = value; }
            }

            /// <summary>
            /// ToList().ToArray() produces a new array, so later edits to ack_content do not change
            /// the ack. An empty array is copied as an empty array.
            /// </summary>
            public void GetAck(IcmStatusAck ack)
            {
                // slave_ack is set to null when ack_content is null.
                ack.slave_ack = ack_content?.ToList().ToArray();
            }

            private global::ProtoBuf.IExtension extensionObject;
            IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Same fields as the measurement content, tagged 0x02, but with a different ack rule.
        /// </summary>
        [IcmStatusPayloadContent(0x02)]
        [ProtoContract(Name = @"PayloadContentAltairSensorConfiguration")]
        public class PayloadContentAltairSensorConfiguration : IAlphaBasePayloadContentMessage, global::ProtoBuf.IExtensible
        {
            private readonly List<AltairSensorAlarm> _sensor_alarms = new List<AltairSensorAlarm>();
            private readonly List<int> _sensor_values = new List<int>();

            private bool _toggle_bit;
            [ProtoMember(1, IsRequired = true, Name = @"toggle_bit", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool toggle_bit
            {
                get { return _toggle_bit; }
                set { _toggle_bit = value; }
            }
            private int _alarm_status;
            [ProtoMember(2, IsRequired = false, Name = @"alarm_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(default(int))]
            public int alarm_status
            {
                get { return _alarm_status; }
                set { _alarm_status = value; }
            }
            [ProtoMember(3, Name = @"sensor_alarms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public List<AltairSensorAlarm> sensor_alarms
            {
                get { return _sensor_alarms; }
            }
            [ProtoMember(4, Name = @"sensor_values", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public List<int> sensor_values
            {
                get { return _sensor_values; }
            }

            /// <summary>
            /// Same cast-only flags view as in the measurement content.
            /// </summary>
            public AltairDeviceAlarm AlarmStatus
            {
                get { return (AltairDeviceAlarm)alarm_status; }
                set { alarm_status = (int)value; }
            }

            private byte[] _ack_content;
            [ProtoMember(5, IsRequired = false, Name = @"ack_content", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [DefaultValue(null)]
            public byte[] ack_content
            {
                get { return _ack_content; }
                set { _ack_content = value; }
            }

            /// <summary>
            /// Checked third in IcmStatus.GetAck, after calibration and measurement.
            /// </summary>
            public void GetAck(IcmStatusAck ack)
            {
                // Unlike the other contents, a null or empty ack_content leaves slave_ack
                // untouched. On a reused ack an earlier value survives; on a new ack from
                // CreateAck it stays null.
                if (ack_content != null && ack_content.Length > 0)
                    ack.slave_ack = ack_content.ToList().ToArray();
            }

            private global::ProtoBuf.IExtension extensionObject;
            IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Holds only a toggle bit and optional ack bytes; it is checked last in IcmStatus.GetAck.
        /// </summary>
        [IcmStatusPayloadContent(0x03)]
        [ProtoContract(Name = @"PayloadContentAltairWait")]
        public class PayloadContentAltairWait : IAlphaBasePayloadContentMessage, global::ProtoBuf.IExtensible
        {
            private bool _toggle_bit;
            [ProtoMember(1, IsRequired = true, Name = @"toggle_bit", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool toggle_bit
            {
                get { return _toggle_bit; }
                set { _toggle_bit = value; }
            }


            private byte[] _ack_content;

            [ProtoMember(2, IsRequired = false, Name = @"ack_content", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [DefaultValue(null)]
            public byte[] ack_content
            {
                get { return _ack_content; }
                set { _ack_content = value; }
            }

            /// <summary>
            /// slave_ack is set to null when ack_content is null.
            /// </summary>
            public void GetAck(IcmStatusAck ack)
            {
                // Copies into a new array; an empty ack_content gives an empty slave_ack, not
                // null.
                ack.slave_ack = ack_content?.ToList().ToArray();
            }

            private global::ProtoBuf.IExtension extensionObject;
            IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Holds only a toggle bit and ack bytes. It is checked first in IcmStatus.GetAck, so it
        /// takes precedence over every other content.
        /// </summary>
        [IcmStatusPayloadContent(0x04)]
        [ProtoContract(Name = @"PayloadContentAltairCalibration")]
        public class PayloadContentAltairCalibration : IAlphaBasePayloadContentMessage, global::ProtoBuf.IExtensible
        {
            private bool _toggle_bit;
            [ProtoMember(1, IsRequired = true, Name = @"toggle_bit", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool toggle_bit
            {
                get { return _toggle_bit; }
                set { _toggle_bit = value; }
            }


            private byte[] _ack_content;

            [ProtoMember(2, IsRequired = false, Name = @"ack_content", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [DefaultValue(null)]
            public byte[] ack_content
            {
                get { return _ack_content; }
                set { _ack_content = value; }
            }

            /// <summary>
            /// slave_ack is set to null when ack_content is null.
            /// </summary>
            public void GetAck(IcmStatusAck ack)
            {
                ack.slave_ack = ack_content?.ToList().ToArray();
            }

            private global::ProtoBuf.IExtension extensionObject;
            IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Holds the alarm word, per-sensor alarms and a serial_id number, but no sensor_values
        /// list. It is checked fourth in IcmStatus.GetAck.
        /// </summary>
        [IcmStatusPayloadContent(0x05)]
        [ProtoContract(Name = @"PayloadContentAltairSerialId")]
        public class PayloadContentAltairSerialId : IAlphaBasePayloadContentMessage, global::ProtoBuf.IExtensible
        {
            private bool _toggle_bit;
            [ProtoMember(1, IsRequired = true, Name = @"toggle_bit", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool toggle_bit
            {
                get { return _toggle_bit; }
                set { _toggle_bit = value; }
            }
            private int _alarm_status;
            [ProtoMember(2, IsRequired = false, Name = @"alarm_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(default(int))]
            public int alarm_status
            {
                get { return _alarm_status; }
                set { _alarm_status = value; }
            }

            /// <summary>
            /// Get-only list filled by appending, like the sensor alarm lists of the other
            /// contents.
            /// </summary>
            private readonly List<AltairSensorAlarm> _sensor_alarms = new List<AltairSensorAlarm>();
            [ProtoMember(3, Name = @"sensor_alarms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public List<AltairSensorAlarm> sensor_alarms
            {
                get { return _sensor_alarms; }
            }

            private int _serial_id;
            /// <summary>
            /// Left out of the output when 0, so a serial id of 0 cannot be told apart from an
            /// absent one.
            /// </summary>
            [ProtoMember(4, IsRequired = false, Name = @"serial_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [DefaultValue(default(int))]
            public int serial_id
            {
                get { return _serial_id; }
                set { _serial_id = value; }
            }

            /// <summary>
            /// Cast-only flags view over alarm_status, as in the other contents.
            /// </summary>
            public AltairDeviceAlarm AlarmStatus
            {
                get { return (AltairDeviceAlarm)alarm_status; }
                set { alarm_status = (int)value; }
            }

            private byte[] _ack_content;

            [ProtoMember(5, IsRequired = false, Name = @"ack_content", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [DefaultValue(null)]
            public byte[] ack_content
            {
                get { return _ack_content; }
                set { _ack_content = value; }
            }

            /// <summary>
            /// slave_ack is set to null when ack_content is null.
            /// </summary>
            public void GetAck(IcmStatusAck ack)
            {
                ack.slave_ack = ack_content?.ToList().ToArray();
            }

            private global::ProtoBuf.IExtension extensionObject;
            IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// protobuf-net calls this to keep fields of IcmStatus that it has no member for.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Filled by IcmStatus.GetAck. It repeats the addressing fields 1–4 of IcmStatus and adds the
    /// slave_ack bytes.
    /// </summary>
    [ProtoContract(Name = @"IcmStatusAck")]
    public class IcmStatusAck : IAlphaBasePayloadMessage, IAlphaBaseMessageWithVcn, global::ProtoBuf.IExtensible
    {
        private int _vcn;
        /// <summary>
        /// Required, so it is written even when 0; GetAck sets it from either vcn or vcn_source of
        /// the status.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"vcn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vcn
        {
            get { return _vcn; }
            set { _vcn = value; }
        }
        private int _vcn_source;
        [ProtoMember(2, IsRequired = false, Name = @"vcn_source", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int vcn_source
        {
            get { return _vcn_source; }
            set { _vcn_source = value; }
        }
        private bool _is_relayed;
        [ProtoMember(3, IsRequired = false, Name = @"is_relayed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_relayed
        {
            get { return _is_relayed; }
            set { _is_relayed = value; }
        }
        private int _message_id;
        [ProtoMember(4, IsRequired = false, Name = @"message_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int message_id
        {
            get { return _message_id; }
            set { _message_id = value; }
        }
        private byte[] _slave_ack;
        /// <summary>
        /// Copy of the chosen content's ack_content. It stays null when no content supplied bytes,
        /// and a null value is left out of the output.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"slave_ack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] slave_ack
        {
            get { return _slave_ack; }
            set { _slave_ack = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

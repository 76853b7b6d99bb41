/*
 * Defines the protobuf-net messages that persist the state of the filter panel.
 * FilterSettingsContainer holds one optional sub-message per filter, and filter view models
 * convert themselves to and from their own message. The ProtoMember numbers are what identify
 * fields on the wire, so changing or reusing one makes previously stored settings read into the
 * wrong member or be dropped. Every message implements IExtensible and keeps an extension object,
 * which lets protobuf-net carry fields it does not recognise through a read and a later write
 * instead of losing them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    /// <summary>
    /// Stores a time range filter as its selection mode plus two DateTime tick counts; only the
    /// tick value is kept, not the DateTime kind.
    /// </summary>
    [ProtoContract(Name = "TimeRangeSettings")]
    public class TimeRangeSettings : IExtensible
    {
        private TimeRangeSelectionMode _selection_mode;

        /// <summary>
        /// Required, so the mode is written on every save even when it holds its default value;
        /// two's complement here means plain varint encoding.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "selection_mode", DataFormat = DataFormat.TwosComplement)]
        public TimeRangeSelectionMode selection_mode
        {
            get { return _selection_mode; }
            set { _selection_mode = value; }
        }

        private long _from_date_ticks;

        /// <summary>
        /// With a default of 0 the value is omitted when zero and reads back as 0 when absent;
        /// DateTime.MinValue has 0 ticks, so an unset start date is not written at all.
        /// </summary>
        [DefaultValue(default(long))]
        [ProtoMember(2, IsRequired = false, Name = "from_date_ticks", DataFormat = DataFormat.TwosComplement)]
        public long from_date_ticks
        {
            get { return _from_date_ticks; }
            set { _from_date_ticks = value; }
        }

        private long _to_date_ticks;

        [DefaultValue(default(long))]
        [ProtoMember(3, IsRequired = false, Name = "to_date_ticks", DataFormat = DataFormat.TwosComplement)]
        public long to_date_ticks
        {
            get { return _to_date_ticks; }
            set { _to_date_ticks = value; }
        }

        /// <summary>
        /// Holds unknown wire fields for IExtensible; it is only created when protobuf-net asks for
        /// it with createIfMissing.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One required flag per alarm kind, so all seven flags are written on every save, false ones
    /// included.
    /// </summary>
    [ProtoContract(Name = "IcmAlarmSettings")]
    public class IcmAlarmSettings : IExtensible
    {
        private bool _low_battery_alarm;
        [ProtoMember(1, IsRequired = true, Name = "low_battery_alarm", DataFormat = DataFormat.Default)]
        public bool low_battery_alarm
        {
            get { return _low_battery_alarm; }
            set { _low_battery_alarm = value; }
        }

        private bool _temperature_alarm;
        [ProtoMember(2, IsRequired = true, Name = "temperature_alarm", DataFormat = DataFormat.Default)]
        public bool temperature_alarm
        {
            get { return _temperature_alarm; }
            set { _temperature_alarm = value; }
        }

        private bool _radio_link_lost;
        [ProtoMember(3, IsRequired = true, Name = "radio_link_lost", DataFormat = DataFormat.Default)]
        public bool radio_link_lost
        {
            get { return _radio_link_lost; }
            set { _radio_link_lost = value; }
        }

        private bool _lack_of_motion;
        [ProtoMember(4, IsRequired = true, Name = "lack_of_motion", DataFormat = DataFormat.Default)]
        public bool lack_of_motion
        {
            get { return _lack_of_motion; }
            set { _lack_of_motion = value; }
        }

        private bool _manual_alarm;
        [ProtoMember(5, IsRequired = true, Name = "manual_alarm", DataFormat = DataFormat.Default)]
        public bool manual_alarm
        {
            get { return _manual_alarm; }
            set { _manual_alarm = value; }
        }

        private bool _pressure_alarm;
        [ProtoMember(6, IsRequired = true, Name = "pressure_alarm", DataFormat = DataFormat.Default)]
        public bool pressure_alarm
        {
            get { return _pressure_alarm; }
            set { _pressure_alarm = value; }
        }
    
        private bool _remaining_time_alarm;
        [ProtoMember(7, IsRequired = true, Name = "remaining_time_alarm", DataFormat = DataFormat.Default)]
        public bool remaining_time_alarm
        {
            get { return _remaining_time_alarm; }
            set { _remaining_time_alarm = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Required flags for each datalog device type, written on every save whether true or false.
    /// </summary>
    [ProtoContract(Name = "DatalogTypeSettings")]
    public class DatalogTypeSettings : IExtensible
    {
        private bool _G1;
        [ProtoMember(1, IsRequired = true, Name = "G1", DataFormat = DataFormat.Default)]
        public bool G1
        {
            get { return _G1; }
            set { _G1 = value; }
        }

        private bool _alphaScout;
        [ProtoMember(2, IsRequired = true, Name = "alphaScout", DataFormat = DataFormat.Default)]
        public bool alphaScout
        {
            get { return _alphaScout; }
            set { _alphaScout = value; }
        }

        private bool _M7;
        [ProtoMember(3, IsRequired = true, Name = "M7", DataFormat = DataFormat.Default)]
        public bool M7
        {
            get { return _M7; }
            set { _M7 = value; }
        }

        private bool _SingleLineScout;
        [ProtoMember(4, IsRequired = true, Name = "SingleLineScout", DataFormat = DataFormat.Default)]
        public bool SingleLineScout
        {
            get { return _SingleLineScout; }
            set { _SingleLineScout = value; }
        }

        private bool _M1;
        [ProtoMember(5, IsRequired = true, Name = "M1", DataFormat = DataFormat.Default)]
        public bool M1
        {
            get { return _M1; }
            set { _M1 = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Root message of the saved filter settings; each filter's sub-message is optional and stays
    /// null when it was not written.
    /// </summary>
    [ProtoContract(Name = "FilterSettingsContainer")]
    public class FilterSettingsContainer : IExtensible
    {
        private TextSearchSettings _text_search_settings;

        /// <summary>
        /// The null default means a null sub-message is simply left out of the output.
        /// </summary>
        [DefaultValue((string)null)]
        [ProtoMember(1, IsRequired = false, Name = "text_search_settings", DataFormat = DataFormat.Default)]
        public TextSearchSettings text_search_settings
        {
            get { return _text_search_settings; }
            set { _text_search_settings = value; }
        }
    
        private TimeRangeSettings _time_range_settings;

        [DefaultValue((string)null)]
        [ProtoMember(2, IsRequired = false, Name = "time_range_settings", DataFormat = DataFormat.Default)]
        public TimeRangeSettings time_range_settings
        {
            get { return _time_range_settings; }
            set { _time_range_settings = value; }
        }
    
        private IcmAlarmSettings _icm_alarm_settings;

        [DefaultValue((string)null)]
        [ProtoMember(3, IsRequired = false, Name = "icm_alarm_settings", DataFormat = DataFormat.Default)]
        public IcmAlarmSettings icm_alarm_settings
        {
            get { return _icm_alarm_settings; }
            set { _icm_alarm_settings = value; }
        }

        private DatalogTypeSettings _datalog_type_settings;
        [DefaultValue((string)null)]
        [ProtoMember(4, IsRequired = false, Name = "datalog_type_settings", DataFormat = DataFormat.Default)]
        public DatalogTypeSettings datalog_type_settings
        {
            get { return _datalog_type_settings; }
            set { _datalog_type_settings = value; }
        }

        /// <summary>
        /// Field number 5 identifies this member on the wire, so stored data depends on that number
        /// rather than on the property or Name text.
        /// </summary>
        private DatalogAlarmSettings _datallog_alarm_settings;
        [DefaultValue((string)null)]
        [ProtoMember(5, IsRequired = false, Name = "datallog_alarm_settings", DataFormat = DataFormat.Default)]
        public DatalogAlarmSettings datallog_alarm_settings
        {
            get { return _datallog_alarm_settings; }
            set { _datallog_alarm_settings = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name = "DatalogAlarmSettings")]
    public class DatalogAlarmSettings : IExtensible
    {
        /// <summary>
        /// The list is created once and exposed without a setter; protobuf-net fills it by adding
        /// items on read, so it is never null and an absent field reads as an empty list.
        /// </summary>
        private readonly List<DatalogAlarms> _alarms = new List<DatalogAlarms>();

        /// <summary>
        /// A repeated field written element by element rather than packed, with each enum value
        /// encoded as a plain varint.
        /// </summary>
        [ProtoMember(1, DataFormat = DataFormat.TwosComplement, Name = "alarms")]
        public List<DatalogAlarms> alarms
        {
            get { return _alarms; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Carries new settings for a device as a protobuf-net contract: an optional clock at tag 2 and
 * seventeen optional integer settings at tags 3 to 19, the same numbers and names used by
 * SLSSettingsGetResponse, with no state member and nothing at tag 1. Equality works as in that
 * response: the typed Equals compares GetHashCode results, the hash takes the clock's type and
 * time plus every integer setting, and Equals(object), == and != all route through it. Fields this
 * contract does not declare are kept in the extension object.
 */
namespace Elronex.Device.SLS.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContract(Name = @"SLSSettingsSetRequest")]
	public class SLSSettingsSetRequest : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Left null when no clock is given; GetHashCode then appends nothing for it.
		/// </summary>
		private SLSSettingsValueRtc _real_time_clock;
		/// <summary>
		/// Each of these backs one optional member tagged 3 to 19; one that is never set or read
		/// keeps its default value and still goes into the hash builder.
		/// </summary>
		private SLSSettingsValueInt _min_required_supply_voltage_in_mv;
		private SLSSettingsValueInt _supply_voltage_threshold_in_mv;
		private SLSSettingsValueInt _temperature_warning_threshold_in_celsius;
		private SLSSettingsValueInt _motion_detection_pre_alarm_in_msec;
		private SLSSettingsValueInt _motion_detection_full_alarm_in_msec;
		private SLSSettingsValueInt _min_required_pressure_to_start_in_bar;
		private SLSSettingsValueInt _max_allowed_pressure_for_standby_in_bar;
		private SLSSettingsValueInt _pressure_alarm_threshold_in_bar;
		private SLSSettingsValueInt _pressure_low_threshold_in_bar;
		private SLSSettingsValueInt _pressure_medium_threshold_in_bar;
		private SLSSettingsValueInt _backlight_low_threshold_in_bar;
		private SLSSettingsValueInt _backlight_medium_threshold_in_bar;
		private SLSSettingsValueInt _scba_check_threshold_in_bar;
		private SLSSettingsValueInt _scba_check_time_window_to_start_in_sec;
		private SLSSettingsValueInt _scba_check_duration_in_msec;
		private SLSSettingsValueInt _scba_check_allow_pressure_drop_in_bar;
		private SLSSettingsValueInt _backlight_max_timeout_in_msec;
		/// <summary>
		/// Store for undeclared wire fields, created on demand during deserialization so they
		/// survive serializing the instance again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Compares the boxed hash codes of both instances, so two distinct requests are equal
		/// exactly when their hashes match; null and the same reference are settled first without
		/// hashing.
		/// </summary>
		public bool Equals(SLSSettingsSetRequest other)
		{
			if (other == null) return false;
			if (object.ReferenceEquals(this, other)) return true;
			return object.Equals(other.GetHashCode(), GetHashCode());
		}

		/// <summary>
		/// The exact type check keeps a derived instance from ever equalling a plain
		/// SLSSettingsSetRequest; the cast below runs only after null and self are ruled out.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (object.ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof(SLSSettingsSetRequest)) return false;
			return Equals((SLSSettingsSetRequest)obj);
		}

		/// <summary>
		/// Feeds the clock and the seventeen integer settings into a HashBuilder; unlike
		/// SLSSettingsGetResponse there is no state to append first, and members held only in the
		/// extension store take no part.
		/// </summary>
		public override int GetHashCode()
		{
			var c = new HashBuilder();

			// A set clock adds its runtime type and its time value; a null clock adds nothing.
			if (real_time_clock != null)
				c.Append(real_time_clock.GetType()).Append(real_time_clock.time);

			// Settings are appended as SLSSettingsValueInt objects, unset ones included; each
			// Append returns the builder so calls chain.
			c.Append(min_required_supply_voltage_in_mv).Append(supply_voltage_threshold_in_mv);
			c.Append(temperature_warning_threshold_in_celsius);
			c.Append(motion_detection_pre_alarm_in_msec).Append(motion_detection_full_alarm_in_msec);
			c.Append(min_required_pressure_to_start_in_bar).Append(max_allowed_pressure_for_standby_in_bar);
			c.Append(pressure_alarm_threshold_in_bar).Append(pressure_low_threshold_in_bar).Append(pressure_medium_threshold_in_bar);
			c.Append(backlight_low_threshold_in_bar).Append(backlight_medium_threshold_in_bar);
			// backlight_max_timeout_in_msec, tag 19, is the last value appended, since this
			// contract declares none of the response's tags 100 to 102.
			c.Append(scba_check_threshold_in_bar).Append(scba_check_time_window_to_start_in_sec).Append(scba_check_duration_in_msec).Append(scba_check_allow_pressure_drop_in_bar).Append(backlight_max_timeout_in_msec);

			return c.GetHashCode();
		}
		/// <summary>
		/// Delegates to object.Equals: both null gives true, one null gives false, otherwise the
		/// overridden Equals(object) decides.
		/// </summary>
		public static bool operator ==(SLSSettingsSetRequest left, SLSSettingsSetRequest right)
		{
			return object.Equals(left, right);
		}

		/// <summary>
		/// The exact negation of ==, so the two operators never disagree.
		/// </summary>
		public static bool operator !=(SLSSettingsSetRequest left, SLSSettingsSetRequest right)
		{
			return !object.Equals(left, right);
		}

		/// <summary>
		/// Leaves the clock and every setting at their defaults.
		/// </summary>
		public SLSSettingsSetRequest()
		{
		}

		/// <summary>
		/// Tag 2, not 1: tag 1 is left unused here, and the clock carries the same number as in
		/// SLSSettingsGetResponse.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"real_time_clock", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueRtc))]
		public SLSSettingsValueRtc real_time_clock
		{
			get { return _real_time_clock; }
			set { _real_time_clock = value; }
		}
		/// <summary>
		/// Tags 3 to 19 line up one for one with SLSSettingsGetResponse; renumbering any of them
		/// breaks decoding of messages from peers that use the existing numbers.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"min_required_supply_voltage_in_mv", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt min_required_supply_voltage_in_mv
		{
			get { return _min_required_supply_voltage_in_mv; }
			set { _min_required_supply_voltage_in_mv = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"supply_voltage_threshold_in_mv", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt supply_voltage_threshold_in_mv
		{
			get { return _supply_voltage_threshold_in_mv; }
			set { _supply_voltage_threshold_in_mv = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"temperature_warning_threshold_in_celsius", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt temperature_warning_threshold_in_celsius
		{
			get { return _temperature_warning_threshold_in_celsius; }
			set { _temperature_warning_threshold_in_celsius = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"motion_detection_pre_alarm_in_msec", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt motion_detection_pre_alarm_in_msec
		{
			get { return _motion_detection_pre_alarm_in_msec; }
			set { _motion_detection_pre_alarm_in_msec = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"motion_detection_full_alarm_in_msec", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt motion_detection_full_alarm_in_msec
		{
			get { return _motion_detection_full_alarm_in_msec; }
			set { _motion_detection_full_alarm_in_msec = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"min_required_pressure_to_start_in_bar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt min_required_pressure_to_start_in_bar
		{
			get { return _min_required_pressure_to_start_in_bar; }
			set { _min_required_pressure_to_start_in_bar = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"max_allowed_pressure_for_standby_in_bar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt max_allowed_pressure_for_standby_in_bar
		{
			get { return _max_allowed_pressure_for_standby_in_bar; }
			set { _max_allowed_pressure_for_standby_in_bar = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"pressure_alarm_threshold_in_bar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt pressure_alarm_threshold_in_bar
		{
			get { return _pressure_alarm_threshold_in_bar; }
			set { _pressure_alarm_threshold_in_bar = value; }
		}
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"pressure_low_threshold_in_bar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt pressure_low_threshold_in_bar
		{
			get { return _pressure_low_threshold_in_bar; }
			set { _pressure_low_threshold_in_bar = value; }
		}
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"pressure_medium_threshold_in_bar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt pressure_medium_threshold_in_bar
		{
			get { return _pressure_medium_threshold_in_bar; }
			set { _pressure_medium_threshold_in_bar = value; }
		}
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"backlight_low_threshold_in_bar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt backlight_low_threshold_in_bar
		{
			get { return _backlight_low_threshold_in_bar; }
			set { _backlight_low_threshold_in_bar = value; }
		}
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"backlight_medium_threshold_in_bar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt backlight_medium_threshold_in_bar
		{
			get { return _backlight_medium_threshold_in_bar; }
			set { _backlight_medium_threshold_in_bar = value; }
		}
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"scba_check_threshold_in_bar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt scba_check_threshold_in_bar
		{
			get { return _scba_check_threshold_in_bar; }
			set { _scba_check_threshold_in_bar = value; }
		}
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"scba_check_time_window_to_start_in_sec", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt scba_check_time_window_to_start_in_sec
		{
			get { return _scba_check_time_window_to_start_in_sec; }
			set { _scba_check_time_window_to_start_in_sec = value; }
		}
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"scba_check_duration_in_msec", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt scba_check_duration_in_msec
		{
			get { return _scba_check_duration_in_msec; }
			set { _scba_check_duration_in_msec = value; }
		}
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"scba_check_allow_pressure_drop_in_bar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt scba_check_allow_pressure_drop_in_bar
		{
			get { return _scba_check_allow_pressure_drop_in_bar; }
			set { _scba_check_allow_pressure_drop_in_bar = value; }
		}
		/// <summary>
		/// The highest tag in this contract; the response's scout and maximum-pressure members at
		/// 100 to 102 have no counterpart here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"backlight_max_timeout_in_msec", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt backlight_max_timeout_in_msec
		{
			get { return _backlight_max_timeout_in_msec; }
			set { _backlight_max_timeout_in_msec = value; }
		}

		/// <summary>
		/// Hands protobuf-net the extension store; createIfMissing true creates it in
		/// extensionObject on first use, while false can yield null when nothing undeclared was
		/// read.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}

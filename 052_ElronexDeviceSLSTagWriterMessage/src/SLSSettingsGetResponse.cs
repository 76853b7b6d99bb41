/*
 * Holds a device's reply to a settings read as a protobuf-net contract: a state code, an optional
 * clock value and twenty optional integer settings, each wrapped in SLSSettingsValueInt and tagged
 * 3 to 19 or 100 to 102. Equality runs through GetHashCode: the typed Equals compares the two
 * instances' hash codes, and the hash comes from feeding the state, the clock's runtime type and
 * time, and every integer setting into a HashBuilder, then hashing its string form.
 * Equals(object), == and != all end in that typed Equals. Fields the contract does not declare are
 * kept in the extension object.
 */
namespace Elronex.Device.SLS.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContract(Name = @"SLSSettingsGetResponse")]
	public class SLSSettingsGetResponse : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts at SUCCESS to match the DefaultValue attribute on state; protobuf-net omits a
		/// member equal to its declared default when writing, so a reply that carries no state
		/// field reads back as SUCCESS only because this initializer agrees with the attribute.
		/// </summary>
		private SLSSettingsState _state = SLSSettingsState.SUCCESS;
		/// <summary>
		/// Stays null until set or read from the wire; GetHashCode skips it when null.
		/// </summary>
		private SLSSettingsValueRtc _real_time_clock;
		/// <summary>
		/// Each SLSSettingsValueInt field below backs one optional protobuf member; one that is
		/// never set or read keeps its default value and is still passed to the hash builder as it
		/// stands.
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
		private SLSSettingsValueInt _scout_mode_working_time_in_sec;
		private SLSSettingsValueInt _scout_mode_pressurized_time_in_sec;
		/// <summary>
		/// Tags 100 to 102 set these three apart from the 3 to 19 block, and SLSSettingsSetRequest
		/// declares no members for them.
		/// </summary>
		private SLSSettingsValueInt _max_detected_pressure_in_bar;
		/// <summary>
		/// Store for wire fields this contract does not declare, created on demand during
		/// deserialization so those fields are written back out when the instance is serialized
		/// again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Decides equality by comparing the two GetHashCode results with object.Equals on the
		/// boxed ints, so two distinct instances count as equal exactly when their hashes match;
		/// null and the same reference are settled first without hashing.
		/// </summary>
		public bool Equals(SLSSettingsGetResponse other)
		{
			if (other == null) return false;
			if (object.ReferenceEquals(this, other)) return true;
			return object.Equals(other.GetHashCode(), GetHashCode());
		}

		/// <summary>
		/// Requires the exact runtime type, so an instance of a derived class never equals a plain
		/// SLSSettingsGetResponse even when its members match; null and self are settled before the
		/// cast.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (object.ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof(SLSSettingsGetResponse)) return false;
			return Equals((SLSSettingsGetResponse)obj);
		}

		/// <summary>
		/// Collects every declared member into a HashBuilder and returns the hash of the builder's
		/// string form; members held only in the extension store take no part, so they affect
		/// neither the hash nor equality.
		/// </summary>
		public override int GetHashCode()
		{
			var c = new HashBuilder();

			// State goes in first; as an enum value it cannot be null.
			c.Append(state);

			// A null clock adds nothing, while a set clock adds both its runtime type and its time
			// value.
			if (real_time_clock != null)
				c.Append(real_time_clock.GetType()).Append(real_time_clock.time);

			// The integer settings are appended as SLSSettingsValueInt objects, unset ones
			// included; Append returns the builder, which lets several calls chain on one line.
			c.Append(min_required_supply_voltage_in_mv).Append(supply_voltage_threshold_in_mv);
			c.Append(temperature_warning_threshold_in_celsius);
			c.Append(motion_detection_pre_alarm_in_msec).Append(motion_detection_full_alarm_in_msec);
			c.Append(min_required_pressure_to_start_in_bar).Append(max_allowed_pressure_for_standby_in_bar);
			c.Append(pressure_alarm_threshold_in_bar).Append(pressure_low_threshold_in_bar).Append(pressure_medium_threshold_in_bar);
			c.Append(backlight_low_threshold_in_bar).Append(backlight_medium_threshold_in_bar);
			c.Append(scba_check_threshold_in_bar).Append(scba_check_time_window_to_start_in_sec).Append(scba_check_duration_in_msec).Append(scba_check_allow_pressure_drop_in_bar).Append(backlight_max_timeout_in_msec);
			// The three members tagged 100 to 102 are appended last, after the tag 3 to 19 block.
			c.Append(scout_mode_working_time_in_sec);
			c.Append(scout_mode_pressurized_time_in_sec);
			c.Append(max_detected_pressure_in_bar);
			// Hashes the string built from all appended values; on runtimes that randomize string
			// hashing this result differs between process runs, so it is only comparable within
			// one run and should not be stored or sent.
			return c.ToString().GetHashCode();
		}

		/// <summary>
		/// Delegates to object.Equals, which returns true when both sides are null, false when only
		/// one is, and otherwise calls the overridden Equals(object).
		/// </summary>
		public static bool operator ==(SLSSettingsGetResponse left, SLSSettingsGetResponse right)
		{
			return object.Equals(left, right);
		}

		/// <summary>
		/// The exact negation of ==, so the two operators never disagree.
		/// </summary>
		public static bool operator !=(SLSSettingsGetResponse left, SLSSettingsGetResponse right)
		{
			return !object.Equals(left, right);
		}

		/// <summary>
		/// Leaves every member at its initializer: state at SUCCESS and the rest at their defaults.
		/// </summary>
		public SLSSettingsGetResponse()
		{
		}

		/// <summary>
		/// Tag 1, encoded as a twos-complement varint; with IsRequired false and a default of
		/// SUCCESS, protobuf-net leaves the field out of the output when the state is SUCCESS.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SLSSettingsState.SUCCESS)]
		public SLSSettingsState state
		{
			get { return _state; }
			set { _state = value; }
		}
		/// <summary>
		/// Tag 2 matches the number and name of real_time_clock in SLSSettingsSetRequest, while
		/// SLSSettingsGetRequest puts its clock at tag 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"real_time_clock", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueRtc))]
		public SLSSettingsValueRtc real_time_clock
		{
			get { return _real_time_clock; }
			set { _real_time_clock = value; }
		}
		/// <summary>
		/// Tags 3 to 19 carry the same numbers and names as the matching members of
		/// SLSSettingsSetRequest; renumbering any of them breaks decoding of messages from peers
		/// that use the existing numbers.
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
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"backlight_max_timeout_in_msec", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt backlight_max_timeout_in_msec
		{
			get { return _backlight_max_timeout_in_msec; }
			set { _backlight_max_timeout_in_msec = value; }
		}
		/// <summary>
		/// Numbering jumps from 19 to 100 here; tags 20 to 99 hold no members in this contract.
		/// </summary>
		[global::ProtoBuf.ProtoMember(100, IsRequired = false, Name = @"scout_mode_working_time_in_sec", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt scout_mode_working_time_in_sec
		{
			get { return _scout_mode_working_time_in_sec; }
			set { _scout_mode_working_time_in_sec = value; }
		}
		[global::ProtoBuf.ProtoMember(101, IsRequired = false, Name = @"scout_mode_pressurized_time_in_sec", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt scout_mode_pressurized_time_in_sec
		{
			get { return _scout_mode_pressurized_time_in_sec; }
			set { _scout_mode_pressurized_time_in_sec = value; }
		}
		[global::ProtoBuf.ProtoMember(102, IsRequired = false, Name = @"max_detected_pressure_in_bar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueInt))]
		public SLSSettingsValueInt max_detected_pressure_in_bar
		{
			get { return _max_detected_pressure_in_bar; }
			set { _max_detected_pressure_in_bar = value; }
		}

		/// <summary>
		/// Hands protobuf-net the extension store; with createIfMissing false it can return null
		/// when no undeclared field was read, and with true it creates the store in extensionObject
		/// on first use.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}

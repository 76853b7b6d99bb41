/*
 * Defines a protobuf-net command that names an LED (left, right or both) and a state (on, off or
 * blink). Both enums add alias names that share the numeric values of the protobuf-mapped members,
 * so either spelling gives the same wire value. Equality compares led and state, and the hash is
 * taken over their joined names.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages {

    [ProtoContract(Name = @"SwitchLED")]
	public class SwitchLED : ITWN4Message, global::ProtoBuf.IExtensible
	{

		[ProtoContract(Name = @"Led")]
		public enum Led
		{
			[ProtoEnum(Name = @"LEFT", Value = 1)]
			LEFT = 1,
			[ProtoEnum(Name = @"RIGHT", Value = 2)]
			RIGHT = 2,
			[ProtoEnum(Name = @"BOTH", Value = 3)]
			BOTH = 3,
			/// <summary>
			/// These aliases carry no ProtoEnum attribute and reuse the numbers of RIGHT and BOTH,
			/// so they serialize as those members.
			/// </summary>
			Led2 = RIGHT,
			Led3 = BOTH
		}

		[ProtoContract(Name = @"LedState")]
		public enum LedState
		{
			/// <summary>
			/// ON is 0, the enum's default value, while OFF is 1.
			/// </summary>
			[ProtoEnum(Name = @"ON", Value = 0)]
			ON = 0,
			[ProtoEnum(Name = @"OFF", Value = 1)]
			OFF = 1,
			[ProtoEnum(Name = @"BLINK", Value = 2)]
			BLINK = 2,
			LedOn = ON,
			Off = OFF,
			LedOff = OFF,
			Blink = BLINK
		}

		#region Equals, hashcode, equal operator and HasValues

		/// <summary>
		/// There is no initialiser, so a new instance holds led 0, which matches no named member
		/// until it is set.
		/// </summary>
		private Led _led;
		[ProtoMember(1, IsRequired = true, Name = @"led", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Led led
		{
			get { return _led; }
			set { _led = value; }
		}

		/// <summary>
		/// OFF is used both here and in DefaultValue, so protobuf-net leaves state out when it is
		/// OFF and keeps OFF when the field is missing.
		/// </summary>
		private LedState _state = LedState.OFF;
		[ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(LedState.OFF)]
		public LedState state
		{
			get { return _state; }
			set { _state = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		public bool Equals(SwitchLED other)
		{
			if (other == null) {
				return false;
			}
			if ((object)this == other) {
				return true;
			}
			// Static object.Equals boxes both enums and compares them by value.
			return Equals(other.led, led) && Equals(other.state, state);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) {
				return false;
			}
			if (this == obj) {
				return true;
			}
			if (obj.GetType() != typeof(SwitchLED)) {
				return false;
			}
			return Equals((SwitchLED)obj);
		}

		public override int GetHashCode()
		{
			unchecked {
				// Joins the names from Enum.ToString. Alias members share values, so the name used
				// for a value comes from ToString, not from how the value was spelled in code.
				return (led.ToString() + state.ToString()).GetHashCode();
			}
		}

		public static bool operator ==(SwitchLED left, SwitchLED right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(SwitchLED left, SwitchLED right)
		{
			return !Equals(left, right);
		}

		#endregion
	}
}

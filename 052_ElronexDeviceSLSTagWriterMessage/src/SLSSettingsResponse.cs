/*
 * Defines a protobuf-net settings reply with a required result flag, a required SLSSettingsType id
 * and an optional byte-array value. Equals compares hashes built from the text of the flag, the
 * id, and the value's ToHex string, or "empty" when value is null. AsInt and AsBool view value as
 * a four-byte int through ValueConverter; AsBool maps true to 1 and false to 0.
 */
using System.ComponentModel;
using System.Text;
using Elronex.Library.Extensions;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = "SLSSettingsResponse")]
	public class SLSSettingsResponse : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
    {
		#region Equals, hashcode, equal operator

		private bool _result;
		[ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		private SLSSettingsType _settings_id;
		/// <summary>
		/// The enum is sent as its underlying int in two's-complement varint form, and IsRequired
		/// writes it even when it is 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"settings_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public SLSSettingsType settings_id
		{
			get { return _settings_id; }
			set { _settings_id = value; }
		}

		private byte[] _value;
		[ProtoMember(3, IsRequired = false, Name = @"value", DataFormat = DataFormat.Default)]
		[DefaultValue(default(byte[]))]
		public byte[] value
		{
			get { return _value; }
			set { _value = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		public bool Equals(SLSSettingsResponse other)
		{
			if (other == null) {
				return false;
			}
			if ((object)this == other) {
				return true;
			}
			// Two responses count as equal whenever their hashes match.
			return Equals(other.GetHashCode(), GetHashCode());
		}

		public override bool Equals(object obj)
		{
			if (obj == null) {
				return false;
			}
			if (this == obj) {
				return true;
			}
			if (obj.GetType() != typeof(SLSSettingsResponse)) {
				return false;
			}
			return Equals((SLSSettingsResponse)obj);
		}

		public override int GetHashCode()
		{
			var hashBuilder = new StringBuilder();
			hashBuilder.Append(result);
			hashBuilder.Append(settings_id);
			// "empty" stands in for a null value, so ToHex is called only on a real array.
			hashBuilder.Append(value == null ? "empty" : value.ToHex());
			return hashBuilder.ToString().GetHashCode();
		}

		public static bool operator ==(SLSSettingsResponse left, SLSSettingsResponse right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(SLSSettingsResponse left, SLSSettingsResponse right)
		{
			return !Equals(left, right);
		}

		#endregion

        public bool AsBool
        {
            // Only a decoded 1 reads as true; any other int, including the 0 that a null value
            // gives, reads as false.
            get { return AsInt == 1; }
            set { AsInt = value ? 1 : 0; }
        }

        public int AsInt
        {
            // A null value decodes to 0, and a non-null array needs at least four bytes or
            // BitConverter throws.
            get { return ValueConverter.GetInt(value); }
            // Writing replaces value with a new four-byte array in the machine's byte order.
            set { this.value = ValueConverter.GetBytes(value); }
        }
    }
}

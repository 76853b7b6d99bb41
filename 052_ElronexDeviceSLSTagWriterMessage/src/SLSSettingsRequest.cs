/*
 * Defines a protobuf-net settings message with a required set flag, a required SLSSettingsType id
 * and an optional byte-array value. Equality compares hash codes, and the hash is built from the
 * text of the flag, the id, and either the value's ToHex string or the word "empty" when value is
 * null. AsInt reads and writes value as a four-byte int through ValueConverter, and AsBool sits on
 * top of AsInt.
 */
using System.ComponentModel;
using System.Text;
using Elronex.Library.Extensions;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = "SLSSettingsRequest")]
	public class SLSSettingsRequest : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
    {
		#region Equals, hashcode, equal operator

		private bool _set;
		[ProtoMember(1, IsRequired = true, Name = @"set", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool set
		{
			get { return _set; }
			set { _set = value; }
		}

		private SLSSettingsType _settings_id;
		/// <summary>
		/// The enum is sent as its underlying int in two's-complement varint form.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"settings_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public SLSSettingsType settings_id
		{
			get { return _settings_id; }
			set { _settings_id = value; }
		}

		private byte[] _value;
		[ProtoMember(3, IsRequired = false, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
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

		public bool Equals(SLSSettingsRequest other)
		{
			if (other == null) {
				return false;
			}
			if ((object)this == other) {
				return true;
			}
			// Two requests count as equal whenever their hashes match.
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
			if (obj.GetType() != typeof(SLSSettingsRequest)) {
				return false;
			}
			return Equals((SLSSettingsRequest)obj);
		}

		public override int GetHashCode()
		{
			var hashBuilder = new StringBuilder();
			hashBuilder.Append(set);
			hashBuilder.Append(settings_id);
			// A null value becomes the literal "empty", so the hash is built without calling ToHex
			// on null.
			hashBuilder.Append(value == null ? "empty" : value.ToHex());
			return hashBuilder.ToString().GetHashCode();
		}

		public static bool operator ==(SLSSettingsRequest left, SLSSettingsRequest right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(SLSSettingsRequest left, SLSSettingsRequest right)
		{
			return !Equals(left, right);
		}

		#endregion

        public bool AsBool
        {
            // True only when the decoded int is exactly 1; a null value decodes to 0 and so reads
            // as false.
            get { return AsInt == 1; }
            set { AsInt = value ? 1 : 0; }
        }

        public int AsInt
        {
            // GetInt returns 0 for null and otherwise reads the first four bytes, so a non-null
            // array shorter than four bytes makes BitConverter throw.
            get { return ValueConverter.GetInt(value); }
            // this.value is required here because the setter's own parameter is also named value.
            set { this.value = ValueConverter.GetBytes(value); }
        }
    }
}

/*
 * Reports the outcome of a settings write as a protobuf-net contract holding only a state code
 * that starts at SUCCESS. Its hash is the state's integer value and equality compares hashes, so
 * two responses are equal exactly when their states match.
 */
namespace Elronex.Device.SLS.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContract(Name = @"SLSSettingsSetResponse")]
	public class SLSSettingsSetResponse : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The initializer agrees with the DefaultValue attribute, so a reply whose state field was
		/// left off the wire reads back as SUCCESS.
		/// </summary>
		private SLSSettingsState _state = SLSSettingsState.SUCCESS;
		private global::ProtoBuf.IExtension extensionObject;
		public bool Equals(SLSSettingsSetResponse other)
		{
			if (other == null) return false;
			if (object.ReferenceEquals(this, other)) return true;
			return object.Equals(other.GetHashCode(), GetHashCode());
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (object.ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof(SLSSettingsSetResponse)) return false;
			return Equals((SLSSettingsSetResponse)obj);
		}

		/// <summary>
		/// Casts the enum to its integer value; e.g. two responses both holding SUCCESS hash alike
		/// and compare equal, while different states give different ints.
		/// </summary>
		public override int GetHashCode()
		{
			return ((int) state);
		}

		public static bool operator ==(SLSSettingsSetResponse left, SLSSettingsSetResponse right)
		{
			return object.Equals(left, right);
		}

		public static bool operator !=(SLSSettingsSetResponse left, SLSSettingsSetResponse right)
		{
			return !object.Equals(left, right);
		}

		public SLSSettingsSetResponse()
		{
		}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SLSSettingsState.SUCCESS)]
		public SLSSettingsState state
		{
			get { return _state; }
			set { _state = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}

namespace Elronex.Device.SLS.TagWriter.Messages
{
	/// <summary>
	/// Reply to a clock write. It carries no fields, so the message only confirms that the write
	/// happened.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"SLSRTCWriteResponse")]
	public class SLSRTCWriteResponse : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Two distinct instances count as equal only when their hash codes match.
		/// </summary>
		public bool Equals(SLSRTCWriteResponse other)
		{
			if (other == null) return false;
			if (object.ReferenceEquals(this, other)) return true;
			return object.Equals(other.GetHashCode(), GetHashCode());
		}

		public override int GetHashCode()
		{
			// No fields, so every instance hashes alike and equals another of its kind.
			return 0;
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (object.ReferenceEquals(this, obj)) return true;
			// An exact type match is required, so a derived instance never equals a base one.
			if (obj.GetType() != typeof(SLSRTCWriteResponse)) return false;
			return Equals((SLSRTCWriteResponse)obj);
		}
		public static bool operator ==(SLSRTCWriteResponse left, SLSRTCWriteResponse right)
		{
			return object.Equals(left, right);
		}

		public static bool operator !=(SLSRTCWriteResponse left, SLSRTCWriteResponse right)
		{
			return !object.Equals(left, right);
		}

		public SLSRTCWriteResponse()
		{
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}

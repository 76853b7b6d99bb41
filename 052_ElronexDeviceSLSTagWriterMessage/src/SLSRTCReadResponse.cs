/*
 * Defines a protobuf-net response with a single required int, seconds_since_1970. The hash is that
 * int itself and Equals compares hashes, so two responses are equal exactly when their seconds
 * values match.
 */
using ProtoBuf;


namespace Elronex.Device.SLS.TagWriter.Messages
{

    [ProtoContract(Name = "SLSRTCReadResponse")]
	public class SLSRTCReadResponse : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
    {
		#region Equals, hashcode, equal operator

		private int _seconds_since_1970;
		/// <summary>
		/// TwosComplement is the plain int32 varint form, in which negative values take ten bytes
		/// rather than being zigzag-encoded. IsRequired makes the field always written, even when
		/// it is 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"seconds_since_1970", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int seconds_since_1970
		{
			get { return _seconds_since_1970; }
			set { _seconds_since_1970 = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		public bool Equals(SLSRTCReadResponse other)
		{
			if (other == null) {
				return false;
			}
			if ((object)this == other) {
				return true;
			}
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
			if (obj.GetType() != typeof(SLSRTCReadResponse)) {
				return false;
			}
			return Equals((SLSRTCReadResponse)obj);
		}

		public override int GetHashCode()
		{
			// An int serves as its own hash; for example, 86400 hashes to 86400, so distinct
			// values never share a hash.
			return seconds_since_1970;
		}

		public static bool operator ==(SLSRTCReadResponse left, SLSRTCReadResponse right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(SLSRTCReadResponse left, SLSRTCReadResponse right)
		{
			return !Equals(left, right);
		}

		#endregion
    }

}

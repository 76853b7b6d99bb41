/*
 * Defines a fieldless protobuf-net request type that also implements ISLSMessage; on the wire it
 * is identified only by its type. Equality compares hash codes that are fixed at zero, so any two
 * instances of exactly this type are equal.
 */
using ProtoBuf;


namespace Elronex.Device.SLS.TagWriter.Messages
{

    [ProtoContract(Name = "SLSRTCReadRequest")]
	public class SLSRTCReadRequest : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
    {
		#region Equals, hashcode, equal operator

		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// protobuf-net reaches the store for undeclared fields through this explicit member. The
		/// store is created only when createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		public bool Equals(SLSRTCReadRequest other)
		{
			if (other == null) {
				return false;
			}
			if ((object)this == other) {
				return true;
			}
			return Equals(other.GetHashCode(), GetHashCode());
		}

		public override int GetHashCode()
		{
			// No fields, so every instance hashes alike and equals another of its kind.
			return 0;
		}

		public override bool Equals(object obj)
		{
			if (obj == null) {
				return false;
			}
			if (this == obj) {
				return true;
			}
			if (obj.GetType() != typeof(SLSRTCReadRequest)) {
				return false;
			}
			return Equals((SLSRTCReadRequest)obj);
		}

		public static bool operator ==(SLSRTCReadRequest left, SLSRTCReadRequest right)
		{
			// Goes through static object.Equals, so two nulls are equal and null never equals an
			// instance.
			return Equals(left, right);
		}

		public static bool operator !=(SLSRTCReadRequest left, SLSRTCReadRequest right)
		{
			return !Equals(left, right);
		}

		#endregion
    }
}

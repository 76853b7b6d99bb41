/*
 * Defines a protobuf-net progress report with optional total and current counts, both defaulting
 * to 0 and left out on write when they are 0. Equals compares the two counts directly, GetHashCode
 * hashes their joined decimal text, and ToString formats them for display. The == and != operators
 * delegate to Equals.
 */
using System.ComponentModel;

using System.Text;

using ProtoBuf;


namespace Elronex.Device.SLS.TagWriter.Messages
{

    [ProtoContract(Name = "SLSSettingsSetProgress")]
	public class SLSSettingsSetProgress : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
    {
		#region Equals, hashcode, tostring, equal operator

		private int _total;
		[ProtoMember(1, IsRequired = false, Name = @"total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int total
		{
			get { return _total; }
			set { _total = value; }
		}

		private int _current;
		[ProtoMember(2, IsRequired = false, Name = @"current", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int current
		{
			get { return _current; }
			set { _current = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		/// <summary>
		/// Two reports are equal when both numbers match.
		/// </summary>
		public bool Equals(SLSSettingsSetProgress other)
		{
			if (other == null) {
				return false;
			}
			if ((object)this == other) {
				return true;
			}
			return total == other.total && current == other.current;
		}

		public override bool Equals(object obj)
		{
			if (obj == null) {
				return false;
			}
			if (this == obj) {
				return true;
			}
			// The runtime type must match exactly, so a derived instance is rejected here.
			if (obj.GetType() != typeof(SLSSettingsSetProgress)) {
				return false;
			}
			return Equals((SLSSettingsSetProgress)obj);
		}

		public override int GetHashCode()
		{
			// The decimal text is joined without a separator, so total 1 with current 23 and total
			// 12 with current 3 share the hash of "123". Equals keeps them apart because it
			// compares the fields.
			var hashBuilder = new StringBuilder();
			hashBuilder.Append(total);
			hashBuilder.Append(current);
			return hashBuilder.ToString().GetHashCode();
		}

		public static bool operator ==(SLSSettingsSetProgress left, SLSSettingsSetProgress right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(SLSSettingsSetProgress left, SLSSettingsSetProgress right)
		{
			return !Equals(left, right);
		}

		public override string ToString()
		{
			// For total 8 and current 8 this gives "Total: 8 / Current: 8".
			return string.Format("Total: {0} / Current: {1}", total, current);
		}

		#endregion
    }
}

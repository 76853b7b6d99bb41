/*
 * Defines a protobuf-net progress report with optional total and current counts. Both default to 0
 * and are left out on write when they are 0. Equals compares the two counts directly, GetHashCode
 * hashes their joined decimal text, and ToString renders them for display, while == and !=
 * delegate to Equals.
 */
using System.ComponentModel;

using System.Text;

using ProtoBuf;


namespace Elronex.Device.SLS.TagWriter.Messages
{

    [ProtoContract(Name = "SLSSettingsGetProgress")]
	public class SLSSettingsGetProgress : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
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
		public bool Equals(SLSSettingsGetProgress other)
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
			// Only the exact type passes, so a derived instance is never equal through this
			// override.
			if (obj.GetType() != typeof(SLSSettingsGetProgress)) {
				return false;
			}
			return Equals((SLSSettingsGetProgress)obj);
		}

		public override int GetHashCode()
		{
			// The numbers are joined without a separator, so total 12 with current 3 and total 1
			// with current 23 both hash the text "123". Equals still tells them apart because it
			// compares the fields.
			var hashBuilder = new StringBuilder();
			hashBuilder.Append(total);
			hashBuilder.Append(current);
			return hashBuilder.ToString().GetHashCode();
		}

		public static bool operator ==(SLSSettingsGetProgress left, SLSSettingsGetProgress right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(SLSSettingsGetProgress left, SLSSettingsGetProgress right)
		{
			return !Equals(left, right);
		}

		public override string ToString()
		{
			// For total 10 and current 4 this gives "Total: 10 / Current: 4".
			return string.Format("Total: {0} / Current: {1}", total, current);
		}

		#endregion
    }
}

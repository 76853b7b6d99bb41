/*
 * Defines a protobuf-net request with two required signed ints: a start page as tag 1 and a page
 * count as tag 2. Equals compares both fields directly, and the hash combines them through a
 * Tuple, so equal requests hash alike. The == and != operators go through the same Equals
 * override.
 */
using System;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages {
    [ProtoContract(Name = @"NTAGFastReadRequest")]
	public class NTAGFastReadRequest : ITWN4Message, global::ProtoBuf.IExtensible
	{
		#region Equals, hashcode, equal operator

		private int _start_page;
		/// <summary>
		/// IsRequired makes protobuf-net always write this field, even when its value is zero.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"start_page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int start_page
		{
			get { return _start_page; }
			set { _start_page = value; }
		}

		private int _number_of_pages;
		[ProtoMember(2, IsRequired = true, Name = @"number_of_pages", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int number_of_pages
		{
			get { return _number_of_pages; }
			set { _number_of_pages = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		public bool Equals(NTAGFastReadRequest other)
		{
			if (other == null) {
				return false;
			}
			if ((object)this == other) {
				return true;
			}
			// Equality compares both page fields directly.
			return start_page == other.start_page && number_of_pages == other.number_of_pages;
		}

		public override bool Equals(object obj)
		{
			if (obj == null) {
				return false;
			}
			// obj is typed as object here, so this compares references and does not re-enter the
			// overloaded operator.
			if (this == obj) {
				return true;
			}
			// The runtime type must match exactly, so a derived instance never equals a base
			// instance through this path.
			if (obj.GetType() != typeof(NTAGFastReadRequest)) {
				return false;
			}
			return Equals((NTAGFastReadRequest)obj);
		}

		public override int GetHashCode()
		{
			// Tuple<int,int> combines both values in order, which keeps the hash consistent with
			// Equals.
			return new Tuple<int,int>(start_page, number_of_pages).GetHashCode();
		}

		public static bool operator ==(NTAGFastReadRequest left, NTAGFastReadRequest right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(NTAGFastReadRequest left, NTAGFastReadRequest right)
		{
			return !Equals(left, right);
		}

		#endregion
    }
}

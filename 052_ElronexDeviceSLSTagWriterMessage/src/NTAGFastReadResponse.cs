/*
 * Defines a protobuf-net response with a required success flag and a required byte array of read
 * data. Equals compares hash codes, and the hash is taken over the flag together with the string
 * that ToHex makes from data. Because of that, two responses whose arrays are distinct instances
 * still compare by their content as ToHex renders it.
 */
using System;
using Elronex.Library.Extensions;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages {
    [ProtoContract(Name = @"NTAGFastReadResponse")]
	public class NTAGFastReadResponse : ITWN4Message, global::ProtoBuf.IExtensible
	{
		#region Equals, hashcode, equal operator

		private bool _result;
		[ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		private byte[] _data;
		[ProtoMember(2, IsRequired = true, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] data
		{
			get { return _data; }
			set { _data = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		public bool Equals(NTAGFastReadResponse other)
		{
			if (other == null) {
				return false;
			}
			if ((object)this == other) {
				return true;
			}
			// Two responses count as equal whenever their hash codes match.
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
			if (obj.GetType() != typeof(NTAGFastReadResponse)) {
				return false;
			}
			return Equals((NTAGFastReadResponse)obj);
		}

		public override int GetHashCode()
		{
			// A byte array's own GetHashCode is by reference, so hashing the ToHex string is what
			// makes this hash follow the array's content.
			return new Tuple<bool, string>(result, data.ToHex()).GetHashCode();
		}

		public static bool operator ==(NTAGFastReadResponse left, NTAGFastReadResponse right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(NTAGFastReadResponse left, NTAGFastReadResponse right)
		{
			return !Equals(left, right);
		}

		#endregion
    }

}

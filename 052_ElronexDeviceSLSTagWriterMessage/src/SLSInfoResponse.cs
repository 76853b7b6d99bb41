/*
 * Defines a protobuf-net response that describes a device: a success flag, a protocol id, three id
 * strings, a serial number held as bytes, and two nested Version messages for bootloader and
 * firmware. Every field is optional and has a declared default, so protobuf-net can leave out
 * default values when writing and keeps the defaults when a field is missing on read. GetHashCode
 * joins the text of all twelve values into one string and hashes it, and Equals compares those
 * hashes. Copy overwrites this instance field by field, writing the version numbers into the
 * Version objects this instance already holds.
 */
using System.ComponentModel;
using System.Text;
using Elronex.Library.Extensions;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = "SLSInfoResponse")]
    public class SLSInfoResponse : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
    {
		#region Equals, hashcode, equal operator

		private bool _result;
		/// <summary>
		/// With IsRequired false and a DefaultValue of false, protobuf-net skips writing the flag
		/// when it is false, and a reader that finds it missing keeps false.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		private int _communication_protocol_id;
		[ProtoMember(2, IsRequired = false, Name = @"communication_protocol_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int communication_protocol_id
		{
			get { return _communication_protocol_id; }
			set { _communication_protocol_id = value; }
		}

		/// <summary>
		/// The "" initialiser matches DefaultValue, so a new instance and one read without tag 3
		/// both hold "".
		/// </summary>
		private string _product_id = "";
		[ProtoMember(3, IsRequired = false, Name = @"product_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string product_id
		{
			get { return _product_id; }
			set { _product_id = value; }
		}

		private string _device_id = "";
		[ProtoMember(4, IsRequired = false, Name = @"device_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string device_id
		{
			get { return _device_id; }
			set { _device_id = value; }
		}

		private string _edition_id = "";
		[ProtoMember(5, IsRequired = false, Name = @"edition_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string edition_id
		{
			get { return _edition_id; }
			set { _edition_id = value; }
		}

		private byte[] _serial_number;
		/// <summary>
		/// There is no initialiser, so the array stays null until it is set or read from the wire.
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name = @"serial_number", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(default(byte[]))]
		public byte[] serial_number
		{
			get { return _serial_number; }
			set { _serial_number = value; }
		}

		private Version _bootloader_version;
		/// <summary>
		/// Version fields start out null, and a message without tag 7 leaves this field null after
		/// deserializing.
		/// </summary>
		[ProtoMember(7, IsRequired = false, Name = @"bootloader_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(default(Version))]
		public Version bootloader_version
		{
			get { return _bootloader_version; }
			set { _bootloader_version = value; }
		}

		private Version _firmware_version;
		[ProtoMember(8, IsRequired = false, Name = @"firmware_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(default(Version))]
		public Version firmware_version
		{
			get { return _firmware_version; }
			set { _firmware_version = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		/// <summary>
		/// Nested message with three optional ints. Each defaults to 0 and is left out on write
		/// when it is 0.
		/// </summary>
		[ProtoContract(Name = @"Version")]
		public class Version : global::ProtoBuf.IExtensible
		{

			private int _major;
			[ProtoMember(1, IsRequired = false, Name = @"major", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[DefaultValue(default(int))]
			public int major
			{
				get { return _major; }
				set { _major = value; }
			}

			private int _minor;
			[ProtoMember(2, IsRequired = false, Name = @"minor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[DefaultValue(default(int))]
			public int minor
			{
				get { return _minor; }
				set { _minor = value; }
			}

			private int _build;
			[ProtoMember(3, IsRequired = false, Name = @"build", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[DefaultValue(default(int))]
			public int build
			{
				get { return _build; }
				set { _build = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}


		public bool Equals(SLSInfoResponse other)
		{
			if (other == null) {
				return false;
			}
			if ((object)this == other) {
				return true;
			}
			// Equality is decided only by comparing the hash codes that GetHashCode builds.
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
			if (obj.GetType() != typeof(SLSInfoResponse)) {
				return false;
			}
			return Equals((SLSInfoResponse)obj);
		}

		/// <summary>
		/// Assigns the scalars and strings directly and shares source's serial_number array rather
		/// than cloning it. The version numbers go into this instance's existing Version objects,
		/// so source must be non-null, and bootloader_version and firmware_version must be non-null
		/// on both instances.
		/// </summary>
		public void Copy(SLSInfoResponse source)
		{
			result = source.result;
			communication_protocol_id = source.communication_protocol_id;
			product_id = source.product_id;
			device_id = source.device_id;
			edition_id = source.edition_id;
			serial_number = source.serial_number;
			bootloader_version.major = source.bootloader_version.major;
			bootloader_version.minor = source.bootloader_version.minor;
			bootloader_version.build = source.bootloader_version.build;
			firmware_version.major = source.firmware_version.major;
			firmware_version.minor = source.firmware_version.minor;
			firmware_version.build = source.firmware_version.build;
		}

		public override int GetHashCode()
		{
			// Each value is appended as text with no separator. For example, result true with
			// protocol id 2 starts the string with "True2", and bootloader version 1, 10, 3 later
			// adds "1103".
			var hashBuilder = new StringBuilder();
			hashBuilder.Append(result);
			hashBuilder.Append(communication_protocol_id);
			hashBuilder.Append(product_id);
			hashBuilder.Append(device_id);
			hashBuilder.Append(edition_id);
			// The serial number goes in through ToHex, so the hash follows the bytes' content
			// rather than the array's identity.
			hashBuilder.Append(serial_number.ToHex());
			hashBuilder.Append(bootloader_version.major);
			hashBuilder.Append(bootloader_version.minor);
			hashBuilder.Append(bootloader_version.build);
			hashBuilder.Append(firmware_version.major);
			hashBuilder.Append(firmware_version.minor);
			hashBuilder.Append(firmware_version.build);
            // The hash of the joined string becomes the hash of the whole message, and Equals
            // relies on it.
            return hashBuilder.ToString().GetHashCode();
        }

		public static bool operator ==(SLSInfoResponse left, SLSInfoResponse right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(SLSInfoResponse left, SLSInfoResponse right)
		{
			return !Equals(left, right);
		}

		#endregion
    }
}

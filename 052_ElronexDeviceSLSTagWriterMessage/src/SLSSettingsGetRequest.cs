/*
 * Asks a device for its settings as a protobuf-net contract with a single optional member,
 * real_time_clock at tag 1. It overrides neither Equals nor GetHashCode, so instances compare by
 * reference, and undeclared wire fields are kept in the extension object.
 */
namespace Elronex.Device.SLS.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContract(Name = @"SLSSettingsGetRequest")]
	public class SLSSettingsGetRequest : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
	{
		private SLSSettingsValueRtc _real_time_clock;
		private global::ProtoBuf.IExtension extensionObject;

		public SLSSettingsGetRequest()
		{
		}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"real_time_clock", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(SLSSettingsValueRtc))]
		public SLSSettingsValueRtc real_time_clock
		{
			get { return _real_time_clock; }
			set { _real_time_clock = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}

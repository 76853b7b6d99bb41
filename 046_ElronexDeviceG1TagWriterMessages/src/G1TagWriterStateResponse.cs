/*
 * A protobuf-net reply with the same single field as G1TagWriterStateChanged: a DeviceState in
 * field 1.
 */
using System.ComponentModel;

namespace Elronex.Device.G1.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContractAttribute(Name="G1TagWriterStateResponse")]
	public class G1TagWriterStateResponse : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts as DevicePresent (0), which is the DefaultValue, so a response in that state has
		/// an empty body on the wire and a reader gets DevicePresent back.
		/// </summary>
		private Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState _state = Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState.DevicePresent;
		private global::ProtoBuf.IExtension extensionObject;
		public G1TagWriterStateResponse() {}

		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState.DevicePresent)]
		public Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState state
		{
			get { return _state; }
			set { _state = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

/*
 * A protobuf-net notice that carries one DeviceState value in field 1; the same enum also types
 * G1TagWriterStateResponse.state.
 */
using System.ComponentModel;

namespace Elronex.Device.G1.TagWriter.Messages
{
	[global::ProtoBuf.ProtoContractAttribute(Name="G1TagWriterStateChanged")]
	public class G1TagWriterStateChanged : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// DevicePresent (0) is both the start value and the DefaultValue, so that state is left
		/// off the wire and reads back as DevicePresent, which is the same value as NoTagFound.
		/// </summary>
		private Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState _state = Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState.DevicePresent;
		private global::ProtoBuf.IExtension extensionObject;

		public G1TagWriterStateChanged()
		{
		}

		#region enum DeviceState

		/// <summary>
		/// Values 0 to 4 carry ProtoEnum names. NoTagFound, Disconnected and MasterTagFound equal
		/// 0, 1 and 2, while CombinationTagFound and ScbaTagFound add the values 5 and 6. Because
		/// some values are shared, Enum.ToString may return either name for 0, 1 or 2.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute(Name="DeviceState")]
		public enum DeviceState
		{
			[global::ProtoBuf.ProtoEnumAttribute(Name="DevicePresent", Value=0)]
			DevicePresent = 0,

			[global::ProtoBuf.ProtoEnumAttribute(Name="DeviceNoAvailable", Value=1)]
			DeviceNoAvailable = 1,

			[global::ProtoBuf.ProtoEnumAttribute(Name="TransponderFoundG1", Value=2)]
			TransponderFoundG1 = 2,

			[global::ProtoBuf.ProtoEnumAttribute(Name="TransponderFoundAsset", Value=3)]
			TransponderFoundAsset = 3,

			[global::ProtoBuf.ProtoEnumAttribute(Name="TransponderFoundUnknown", Value=4)]
			TransponderFoundUnknown = 4,

			// Names the G1 tag-writer add-in and box use.
			NoTagFound = DevicePresent,
			Disconnected = DeviceNoAvailable,
			MasterTagFound = TransponderFoundG1,
			CombinationTagFound = 5,
			ScbaTagFound = 6
		}

		#endregion
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState.DevicePresent)]
		public Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState state
		{
			get { return _state; }
			set { _state = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}

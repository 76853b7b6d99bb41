/*
 * Carries the hub's reply to a configuration read as one protobuf message: a success flag, the
 * configuration, device information and a clock value, with pressure-threshold settings as an
 * optional fifth part. The nested types are declared in HubConfiguration.cs and
 * HubConfigurationPressureThreshold.cs, and protobuf-net walks them by their ProtoMember tag
 * numbers.
 */
using System.ComponentModel;

using ProtoBuf;

namespace Elronex.Device.Hub.Messages
{
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigReadResponse")]
	public  class HubConfigReadResponse : global::ProtoBuf.IExtensible
	{
		private bool _result;
		/// <summary>
		/// Marked required, so the flag is written even when it is false, instead of being left off
		/// like a default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		private HubConfiguration _config;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"config", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public HubConfiguration config
		{
			get { return _config; }
			set { _config = value; }
		}
		private HubConfigurationInfo _info;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public HubConfigurationInfo info
		{
			get { return _info; }
			set { _info = value; }
		}
		private HubConfigurationDate _date;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"date", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public HubConfigurationDate date
		{
			get { return _date; }
			set { _date = value; }
		}
		private HubConfigurationPressureThreshold _pressureThreshold;
		/// <summary>
		/// Null by default: a null value writes nothing for tag 5, and a reply without tag 5 leaves
		/// this property null, so callers must check it before use.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pressureThreshold", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public HubConfigurationPressureThreshold pressureThreshold
		{
			get { return _pressureThreshold; }
			set { _pressureThreshold = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}

/*
 * Describes a configuration write sent to the hub, where the restart flag and the new
 * configuration are required and the clock value and pressure-threshold settings go out only when
 * set. The members mirror the read reply, but the tag numbers differ: date is tag 3 here and tag 4
 * in HubConfigReadResponse.
 */
using System.ComponentModel;

using ProtoBuf;

namespace Elronex.Device.Hub.Messages
{
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigWriteRequest")]
	public  class HubConfigWriteRequest : global::ProtoBuf.IExtensible
	{
		private bool _restart;
		/// <summary>
		/// Required, so restart = false is still sent explicitly rather than omitted as a default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"restart", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool restart
		{
			get { return _restart; }
			set { _restart = value; }
		}
		private HubConfiguration _config;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"config", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public HubConfiguration config
		{
			get { return _config; }
			set { _config = value; }
		}
		private HubConfigurationDate _date;
		/// <summary>
		/// A null date keeps tag 3 off the wire, and pressureThreshold below behaves the same way
		/// at tag 4.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"date", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public HubConfigurationDate date
		{
			get { return _date; }
			set { _date = value; }
		}
		private HubConfigurationPressureThreshold _pressureThreshold;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pressureThreshold", DataFormat = global::ProtoBuf.DataFormat.Default)]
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

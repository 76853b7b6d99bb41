/*
 * Holds the pressure-threshold selection as three enum fields: a compliance choice and one
 * threshold value for each of the two choices. Nothing here ties the threshold fields to
 * compliance, so all three are stored and sent independently. The message rides as an optional
 * part of the read reply and the write request.
 */
using System.ComponentModel;

using ProtoBuf;

namespace Elronex.Device.Hub.Messages
{
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigurationPressureThreshold")]
	public  class HubConfigurationPressureThreshold : global::ProtoBuf.IExtensible
	{
		private HubConfigurationPressureThreshold.Compliance _compliance;
		/// <summary>
		/// The backing field starts at 0, which is NFPA and matches the DefaultValue, so NFPA is
		/// not written and a missing tag 1 reads as NFPA.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"compliance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(HubConfigurationPressureThreshold.Compliance.NFPA)]
		public HubConfigurationPressureThreshold.Compliance compliance
		{
			get { return _compliance; }
			set { _compliance = value; }
		}
		private HubConfigurationPressureThreshold.NfpaThreshold _npfaThreshold;
		/// <summary>
		/// Low (0) is the default and is omitted; High goes out as 1 and Nfpa2024 as 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"npfaThreshold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(HubConfigurationPressureThreshold.NfpaThreshold.Low)]
		public HubConfigurationPressureThreshold.NfpaThreshold npfaThreshold
		{
			get { return _npfaThreshold; }
			set { _npfaThreshold = value; }
		}
		private HubConfigurationPressureThreshold.EnUkThreshold _enUkThreshold;
		/// <summary>
		/// LowNonUk (0) is the default and is omitted, so only HighUk (1) adds tag 3 to the
		/// message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"enUkThreshold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(HubConfigurationPressureThreshold.EnUkThreshold.LowNonUk)]
		public HubConfigurationPressureThreshold.EnUkThreshold enUkThreshold
		{
			get { return _enUkThreshold; }
			set { _enUkThreshold = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		[global::ProtoBuf.ProtoContract(Name=@"Compliance")]
		public enum Compliance
		{
			[global::ProtoBuf.ProtoEnum(Name=@"NFPA", Value=0)]
			NFPA = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"EN", Value=1)]
			EN = 1,
		}
	
		[global::ProtoBuf.ProtoContract(Name=@"NfpaThreshold")]
		public enum NfpaThreshold
		{

			[global::ProtoBuf.ProtoEnum(Name=@"Low", Value=0)]
			Low = 0,

			[global::ProtoBuf.ProtoEnum(Name=@"High", Value=1)]
			High = 1,

			[global::ProtoBuf.ProtoEnum(Name=@"Nfpa2024", Value=2)]
			Nfpa2024 = 2
		}
	
		[global::ProtoBuf.ProtoContract(Name=@"EnUkThreshold")]
		public enum EnUkThreshold
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"LowNonUk", Value=0)]
			LowNonUk = 0,
			
			[global::ProtoBuf.ProtoEnum(Name=@"HighUk", Value=1)]
			HighUk = 1,
		}
	}
  
}

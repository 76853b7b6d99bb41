/*
 * Defines the hub's configuration tree as protobuf messages: a root HubConfiguration holding a
 * Wi-Fi mode and optional sections for access point, Wi-Fi client, Ethernet, LTE, general and GCS
 * service settings, plus the device information and clock messages used by the read reply and the
 * write request. Each optional member pairs a field initializer with a matching DefaultValue;
 * protobuf-net omits a value equal to it on write, and the property keeps it when the tag is
 * absent on read. Every type keeps tags it does not map in a lazily created extension object, so
 * they are written back out unchanged.
 */
using System.ComponentModel;

using ProtoBuf;

namespace Elronex.Device.Hub.Messages
{
	/// <summary>
	/// Each section is its own nested message, and any section left null is not written, so a
	/// message can carry just some of the sections.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"HubConfiguration")]
	public  class HubConfiguration : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The backing field has no initializer, so it starts at 0, which is WifiMode.Client and
		/// matches the DefaultValue; keep the two in step, or a value omitted on write would read
		/// back as something else.
		/// </summary>
		private HubConfiguration.WifiMode _wifiMode;
		/// <summary>
		/// TwosComplement sends the enum's numeric value as a plain varint; with Client as the
		/// default, Client is not written and a missing tag 1 reads back as Client.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wifiMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(HubConfiguration.WifiMode.Client)]
		public HubConfiguration.WifiMode wifiMode
		{
			get { return _wifiMode; }
			set { _wifiMode = value; }
		}
		private HubConfigurationAccesPointMode _accessPointSettings;
		/// <summary>
		/// Null by default: a null section writes nothing for its tag and an absent tag leaves it
		/// null, so readers must check each of these six sections for null before use.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"accessPointSettings", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public HubConfigurationAccesPointMode accessPointSettings
		{
			get { return _accessPointSettings; }
			set { _accessPointSettings = value; }
		}
		private HubConfigurationWifiClientMode _clientModeSettings;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"clientModeSettings", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public HubConfigurationWifiClientMode clientModeSettings
		{
			get { return _clientModeSettings; }
			set { _clientModeSettings = value; }
		}
		private HubConfigurationEthernetSettings _ethernetSettings;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ethernetSettings", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public HubConfigurationEthernetSettings ethernetSettings
		{
			get { return _ethernetSettings; }
			set { _ethernetSettings = value; }
		}
		private HubConfigurationLteMode _lteSettings;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"lteSettings", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public HubConfigurationLteMode lteSettings
		{
			get { return _lteSettings; }
			set { _lteSettings = value; }
		}
		private HubConfigurationGeneralConfig _generalConfig;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"generalConfig", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public HubConfigurationGeneralConfig generalConfig
		{
			get { return _generalConfig; }
			set { _generalConfig = value; }
		}
		private HubConfigurationGcsServiceConfig _gcsServiceConfig;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"gcsServiceConfig", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public HubConfigurationGcsServiceConfig gcsServiceConfig
		{
			get { return _gcsServiceConfig; }
			set { _gcsServiceConfig = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Returns the storage for tags this class does not map, creating it on first use only when
		/// createIfMissing is true; the serializer keeps unknown fields there and writes them back
		/// out.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		/// <summary>
		/// The wire carries the Value numbers, not the declaration order: Hotspot is listed second
		/// but sent as 2, and Both, listed last, is sent as 1. A new member needs its own unused
		/// number, because reusing 0, 1 or 2 would change how existing messages decode.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"WifiMode")]
		public enum WifiMode
		{
			[global::ProtoBuf.ProtoEnum(Name=@"Client", Value=0)]
			Client = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"Hotspot", Value=2)]
			Hotspot = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"Both", Value=1)]
			Both = 1,
		}
	
	}
  
	/// <summary>
	/// Both strings start empty, matching their DefaultValue, so an empty ssid or wifiKey is not
	/// written and an absent tag reads back as empty, not null.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigurationAccesPointMode")]
	public  class HubConfigurationAccesPointMode : global::ProtoBuf.IExtensible
	{
		private string _ssid = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ssid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ssid
		{
			get { return _ssid; }
			set { _ssid = value; }
		}
		private string _wifiKey = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wifiKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string wifiKey
		{
			get { return _wifiKey; }
			set { _wifiKey = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Uses the same ssid and wifiKey tags (1 and 2) as HubConfigurationAccesPointMode, followed by
	/// addressing fields at tags 3 to 8.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigurationWifiClientMode")]
	public  class HubConfigurationWifiClientMode : global::ProtoBuf.IExtensible
	{
		private string _ssid = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ssid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ssid
		{
			get { return _ssid; }
			set { _ssid = value; }
		}
		private string _wifiKey = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wifiKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string wifiKey
		{
			get { return _wifiKey; }
			set { _wifiKey = value; }
		}
		/// <summary>
		/// default(bool) is false, so dhcpEnabled = false is left off the wire and a missing tag 3
		/// reads as false; only true is sent.
		/// </summary>
		private bool _dhcpEnabled = default(bool);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dhcpEnabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool dhcpEnabled
		{
			get { return _dhcpEnabled; }
			set { _dhcpEnabled = value; }
		}
		/// <summary>
		/// The address strings are plain text with no format check here; empty is the default and
		/// is not written, so an empty ipAddress and a missing one cannot be told apart after a
		/// read.
		/// </summary>
		private string _ipAddress = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ipAddress", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ipAddress
		{
			get { return _ipAddress; }
			set { _ipAddress = value; }
		}
		private string _subnet = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"subnet", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string subnet
		{
			get { return _subnet; }
			set { _subnet = value; }
		}
		private string _gateway = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"gateway", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string gateway
		{
			get { return _gateway; }
			set { _gateway = value; }
		}
		private string _preferredDns = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"preferredDns", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string preferredDns
		{
			get { return _preferredDns; }
			set { _preferredDns = value; }
		}
		private string _alternativeDns = "";
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"alternativeDns", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string alternativeDns
		{
			get { return _alternativeDns; }
			set { _alternativeDns = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Holds the same addressing fields as the Wi-Fi client section without ssid or key, so every
	/// tag is two lower: dhcpEnabled is 1 here but 3 in HubConfigurationWifiClientMode, ipAddress 2
	/// versus 4, and so on up to alternativeDns 6 versus 8.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigurationEthernetSettings")]
	public  class HubConfigurationEthernetSettings : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// False is the default and is omitted on write, as in the client section.
		/// </summary>
		private bool _dhcpEnabled = default(bool);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dhcpEnabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool dhcpEnabled
		{
			get { return _dhcpEnabled; }
			set { _dhcpEnabled = value; }
		}
		private string _ipAddress = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ipAddress", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ipAddress
		{
			get { return _ipAddress; }
			set { _ipAddress = value; }
		}
		private string _subnet = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"subnet", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string subnet
		{
			get { return _subnet; }
			set { _subnet = value; }
		}
		private string _gateway = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"gateway", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string gateway
		{
			get { return _gateway; }
			set { _gateway = value; }
		}
		private string _preferredDns = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"preferredDns", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string preferredDns
		{
			get { return _preferredDns; }
			set { _preferredDns = value; }
		}
		private string _alternativeDns = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"alternativeDns", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string alternativeDns
		{
			get { return _alternativeDns; }
			set { _alternativeDns = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Maps tags 1 and 3 to 7; no member maps tag 2, so a tag-2 field that arrives is held in the
	/// extension object and not in any property.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigurationLteMode")]
	public  class HubConfigurationLteMode : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// False by default and not written when false; a message without tag 1 reads back with
		/// enabled = false.
		/// </summary>
		private bool _enabled = default(bool);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"enabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}
		/// <summary>
		/// Kept as a string, so leading zeros survive ("0123" stays four characters); an empty
		/// value is the default and is omitted.
		/// </summary>
		private string _simPin = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"simPin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string simPin
		{
			get { return _simPin; }
			set { _simPin = value; }
		}
		private string _apn = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"apn", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string apn
		{
			get { return _apn; }
			set { _apn = value; }
		}
		/// <summary>
		/// Follows the same rule as enabled: false is omitted and a missing tag 5 reads as false.
		/// </summary>
		private bool _roamingEnabled = default(bool);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"roamingEnabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool roamingEnabled
		{
			get { return _roamingEnabled; }
			set { _roamingEnabled = value; }
		}
		private string _apnUser = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"apnUser", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string apnUser
		{
			get { return _apnUser; }
			set { _apnUser = value; }
		}
		/// <summary>
		/// Empty strings for apnUser and apnPassword are defaults and are not written, so setting
		/// one to empty sends nothing for its tag.
		/// </summary>
		private string _apnPassword = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"apnPassword", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string apnPassword
		{
			get { return _apnPassword; }
			set { _apnPassword = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Every member is optional with an empty, zero or false default, so fields left at those
	/// values add nothing to the message.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigurationInfo")]
	public  class HubConfigurationInfo : global::ProtoBuf.IExtensible
	{
		private string _bamboo_key = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bamboo_key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string bamboo_key
		{
			get { return _bamboo_key; }
			set { _bamboo_key = value; }
		}
		private string _branch_name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"branch_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string branch_name
		{
			get { return _branch_name; }
			set { _branch_name = value; }
		}
		private string _build_number = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"build_number", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string build_number
		{
			get { return _build_number; }
			set { _build_number = value; }
		}
		/// <summary>
		/// ZigZag maps signed values to small unsigned varints: 0 to 0, -1 to 1, 1 to 2, -2 to 3. A
		/// build_time of 0 is the default and is not written at all.
		/// </summary>
		private long _build_time = default(long);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"build_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long build_time
		{
			get { return _build_time; }
			set { _build_time = value; }
		}
		private string _mac_ethernet = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mac_ethernet", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mac_ethernet
		{
			get { return _mac_ethernet; }
			set { _mac_ethernet = value; }
		}
		private string _mac_wlan = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"mac_wlan", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mac_wlan
		{
			get { return _mac_wlan; }
			set { _mac_wlan = value; }
		}
		private string _revision = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"revision", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string revision
		{
			get { return _revision; }
			set { _revision = value; }
		}
		private string _release = "";
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"release", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string release
		{
			get { return _release; }
			set { _release = value; }
		}
		private string _serial = "";
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"serial", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string serial
		{
			get { return _serial; }
			set { _serial = value; }
		}
		private string _variant = "";
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"variant", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string variant
		{
			get { return _variant; }
			set { _variant = value; }
		}
		/// <summary>
		/// False unless the sender sets it; false is omitted from the message.
		/// </summary>
		private bool _support_lte = default(bool);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"support_lte", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool support_lte
		{
			get { return _support_lte; }
			set { _support_lte = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Only hostname is mapped; an empty hostname is the default and writes nothing.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigurationGeneralConfig")]
	public  class HubConfigurationGeneralConfig : global::ProtoBuf.IExtensible
	{
		private string _hostname = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hostname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string hostname
		{
			get { return _hostname; }
			set { _hostname = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Unlike the other sections, both members are required and have no initializer, so they start
	/// as null rather than empty.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigurationGcsServiceConfig")]
	public  class HubConfigurationGcsServiceConfig : global::ProtoBuf.IExtensible
	{
		private string _password;
		/// <summary>
		/// Required, so protobuf-net writes the field whenever it holds a value; an empty string is
		/// still sent, unlike the optional strings elsewhere in this file.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string password
		{
			get { return _password; }
			set { _password = value; }
		}
		private string _user;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string user
		{
			get { return _user; }
			set { _user = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Wraps a single signed 64-bit value, utc_date_time, used by the read reply at tag 4 and by
	/// the write request at tag 3.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"HubConfigurationDate")]
	public  class HubConfigurationDate : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// ZigZag-encoded like build_time; 0 is the default and is omitted, so a sent 0 and an
		/// unset value read back identically.
		/// </summary>
		private long _utc_date_time = default(long);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"utc_date_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long utc_date_time
		{
			get { return _utc_date_time; }
			set { _utc_date_time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}

/*
 * Holds a hub's editable network and system settings as bindable properties and converts them to
 * and from the hub's message objects. The constructor registers the validators first.
 * LoadFromProto then copies an info, configuration and date message into private fields and raises
 * one notification for all properties. As views edit the properties, each setter also notifies the
 * properties whose state or validation depends on it, such as the Wi-Fi mode, the DHCP switches
 * and the SSIDs. ConfigToProto and DateToProto build outgoing messages from the sections the
 * current mode and switches enable, and Commit and Rollback keep or restore the computer name
 * against its loaded copy.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaService.Messages.Helper;
using Elronex.Device.Hub.Messages;
using Elronex.Library.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;

namespace Elronex.AlphaControl.Domain.Models
{
    /// <summary>
    /// Each validator returns string.Empty for a valid value and a resource message otherwise. Most
    /// apply only while the related mode or switch makes the field matter, so the same text can
    /// pass or fail depending on WifiMode, the DHCP flags and the LTE flags.
    /// </summary>
    public class HubConfigurationModel : ValidationWithChildrenModelBase
    {
        /// <summary>
        /// Dot-separated labels of letters, digits and hyphens, each 1 to 63 characters and neither
        /// starting nor ending with a hyphen. For example "internet.mobile" matches and "-apn" does
        /// not. The LTE APN validator uses it.
        /// </summary>
        public static readonly string RegexHostName = "^([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\\-]{0,61}[a-zA-Z0-9])(\\.([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\\-]{0,61}[a-zA-Z0-9]))*$";
        /// <summary>
        /// A letter or digit, then 1 to 61 middle characters, then a final letter or digit, so 3 to
        /// 63 characters in all. The \b before the hyphen means a hyphen may only follow a letter
        /// or digit, which also rules out two hyphens in a row.
        /// </summary>
        public static readonly string RegexComputerName = "^[0-9a-zA-Z](([0-9a-zA-Z]|\\b-){1,61}[0-9a-zA-Z])$";
        /// <summary>
        /// Punctuation allowed in an access point SSID; EscapedSpecialChars turns it into the body
        /// of a regex character class.
        /// </summary>
        private static readonly string SpecialChars = "~`!@#$%^&*()-_+={}[]|\\/:;\"'<>,.?";
        /// <summary>
        /// Characters from SpecialChars that must get a backslash before them when placed inside
        /// the character class.
        /// </summary>
        private static readonly string EscapeChars = "\\.*?+[]{}|()^$-=";
        /// <summary>
        /// Static fields initialize in textual order, so SpecialChars and EscapeChars must stay
        /// declared above this line. If they were moved below, they would still be null when
        /// EscapedSpecialChars runs and the call would throw.
        /// </summary>
        private static readonly string AllowedSssidChars = $"a-zA-Z0-9{EscapedSpecialChars()}";
        private static readonly string OuterSsidChars = $"[{AllowedSssidChars}]";
        private static readonly string InnerSsidChars = $"[{AllowedSssidChars} ]";
        /// <summary>
        /// One allowed character, optionally followed by up to 30 characters that may include
        /// spaces and one more allowed character. That gives 1 to 32 characters with no leading or
        /// trailing space.
        /// </summary>
        private static readonly string RegexAccessPointSsid = $"^{OuterSsidChars}({InnerSsidChars}{{0,30}}{OuterSsidChars}){{0,1}}$";
        /// <summary>
        /// Four to twelve digits.
        /// </summary>
        private readonly string RegexSimPin = "^\\d{4,12}$";
        /// <summary>
        /// At least two and at most 32 characters, with no tab anywhere and no space or tab at
        /// either end. For example "Home Net" matches and " Home" does not.
        /// </summary>
        private readonly string RegexClientModeSsid = "^[^ \\t][^\\t]{0,30}[^ \\t]$";
        /// <summary>
        /// One or more characters from space to U+007F. The length limits are checked separately
        /// for each mode.
        /// </summary>
        private readonly string RegexWifiKey = "^[\\u0020-\\u007f]+$";
        private string _macAddressEthernet;
        private string _macAddressWifi;
        private string _computerName;
        /// <summary>
        /// Computer name as last loaded or committed; IsComputerNameChanged compares against it and
        /// Rollback restores it.
        /// </summary>
        private string _computerNameBackUp;
        private HubConfiguration.WifiMode _wifiMode;
        private string _accessPointSsid;
        private string _accessPointWifiKey;
        private string _clientModeSsid;
        private string _clientModeWifiKey;
        private bool _clientModeDhcpEnabled;
        private string _clientModeIpAddress;
        private string _clientModeSubnet;
        private string _clientModeGateway;
        private string _clientModePrimaryDns;
        private string _clientModeSecondaryDns;
        private bool _ethernetSettingsDhcpEnabled;
        private string _ethernetSettingsIpAddress;
        private string _ethernetSettingsSubnet;
        private string _ethernetSettingsGateway;
        private string _ethernetSettingsPrimaryDns;
        private string _ethernetSettingsSecondaryDns;
        private bool _lteModeEnabled;
        private bool _lteModeSimPinEnabled;
        private string _lteModeSimPin;
        private string _lteModeApn;
        private bool _lteModeRoamingEnabled;
        private string _lteModeApnUser;
        private string _lteModeApnPassword;
        private DateTime _systemDateTime;
        private bool _setTimeFromPC;
        /// <summary>
        /// Set by the client SSID setter on a real change and never cleared in this class. While it
        /// is false, an empty client key passes validation and gets the unchanged watermark.
        /// </summary>
        private bool _clientModeSsidChanged;
        private bool _accessPointSsidChanged;
        /// <summary>
        /// When true, the LTE APN and SIM PIN validators accept any value; ConfigToProto does not
        /// read it.
        /// </summary>
        private bool _ignoreLteSettings;
        /// <summary>
        /// Built in SetValiation from RegexComputerName and used by ValidateComputerName.
        /// </summary>
        private MatchRegularExpression _computerNameValidationCheck;

        public DateTime SystemDate
        {
            get
            {
                return _systemDateTime;
            }

            set
            {
                _systemDateTime = value;
                NotifyOfPropertyChange(() => SystemDate);
            }
        }

        public bool SetTimeFromPC
        {
            get { return _setTimeFromPC; }
            set
            {
                _setTimeFromPC = value;
                NotifyOfPropertyChange(() => SetTimeFromPC);
            }
        }

        public string MacAddressEthernet => _macAddressEthernet;

        public string MacAddressWifi => _macAddressWifi;

        /// <summary>
        /// Uses string.Equals, so two null addresses also count as one address.
        /// </summary>
        public bool HasTwoMacAddresses => !string.Equals(MacAddressEthernet, MacAddressWifi);

        /// <summary>
        /// True once ComputerName differs from the loaded or last committed value; typing the old
        /// value back makes it false again.
        /// </summary>
        public bool IsComputerNameChanged => _computerName != _computerNameBackUp;

        public string ComputerName
        {
            get { return _computerName; }
            set
            {
                _computerName = value;
                NotifyOfPropertyChange(() => ComputerName);
            }
        }

        /// <summary>
        /// Names of Wi-Fi modes for a view to leave out; a new array is built on every read.
        /// </summary>
        public IEnumerable<object> FilterOutWifiModes => GetFilterOutWifiModes();

        public HubConfiguration.WifiMode WifiMode
        {
            get { return _wifiMode; }
            set
            {
                _wifiMode = value;
                // AccessPointEnabled and ClientModeEnabled derive from the mode, and the SSID, key
                // and client IP validators read them, so every dependent property is re-notified
                // to make bound views read them again.
                NotifyOfPropertyChange(() => WifiMode);
                NotifyOfPropertyChange(() => AccessPointEnabled);
                NotifyOfPropertyChange(() => AccessPointSsid);
                NotifyOfPropertyChange(() => AccessPointWifiKey);
                NotifyOfPropertyChange(() => ClientModeEnabled);
                NotifyOfPropertyChange(() => ClientModeSsid);
                NotifyOfPropertyChange(() => ClientModeWifiKey);
                NotifyOfPropertyChange(() => ClientModeDhcpEnabled);
                NotifyOfPropertyChange(() => ClientModeIpAddress);
                NotifyOfPropertyChange(() => ClientModeSubnet);
                NotifyOfPropertyChange(() => ClientModeGateway);
                NotifyOfPropertyChange(() => ClientModePrimaryDns);
                NotifyOfPropertyChange(() => ClientModeSecondaryDns);
            }
        }

        /// <summary>
        /// True for Hotspot and Both. The access point validators, the client IP skip rule and the
        /// access point section of ConfigToProto all depend on it.
        /// </summary>
        public bool AccessPointEnabled => _wifiMode.IsIn(HubConfiguration.WifiMode.Hotspot, HubConfiguration.WifiMode.Both);

        /// <summary>
        /// Placeholder text for the client key box. It uses the unchanged wording while the client
        /// SSID is unedited and the key is empty.
        /// </summary>
        public string HubConfigWifiKeyWatermarkClientMode => HubConfigWifiKeyWatermark(true);

        public string HubConfigWifiKeyWatermarkAccessPoint => HubConfigWifiKeyWatermark(false);

        public string AccessPointSsid
        {
            get { return _accessPointSsid; }
            set
            {
                // Only a real change sets the changed flag, so writing back the same value keeps
                // an empty key acceptable.
                if (_accessPointSsid != value)
                {
                    _accessPointSsid = value;
                    _accessPointSsidChanged = true;
                    NotifyOfPropertyChange(() => AccessPointSsid);
                    // The key's validity and its watermark depend on the changed flag, so both are
                    // re-notified.
                    NotifyOfPropertyChange(() => AccessPointWifiKey);
                    NotifyOfPropertyChange(() => HubConfigWifiKeyWatermarkAccessPoint);
                }
            }
        }

        public string AccessPointWifiKey
        {
            get { return _accessPointWifiKey; }
            set
            {
                _accessPointWifiKey = value;
                NotifyOfPropertyChange(() => AccessPointWifiKey);
            }
        }

        /// <summary>
        /// True for Client and Both; ConfigToProto writes the client section only then.
        /// </summary>
        public bool ClientModeEnabled => _wifiMode.IsIn(HubConfiguration.WifiMode.Client, HubConfiguration.WifiMode.Both);

        public string ClientModeSsid
        {
            get { return _clientModeSsid; }
            set
            {
                // As with AccessPointSsid, only a real change marks the client SSID as edited and
                // re-notifies the key and its watermark.
                if (_clientModeSsid != value)
                {
                    _clientModeSsid = value;
                    _clientModeSsidChanged = true;
                    NotifyOfPropertyChange(() => ClientModeSsid);
                    NotifyOfPropertyChange(() => ClientModeWifiKey);
                    NotifyOfPropertyChange(() => HubConfigWifiKeyWatermarkClientMode);
                }
            }
        }

        public string ClientModeWifiKey
        {
            get { return _clientModeWifiKey; }
            set
            {
                _clientModeWifiKey = value;
                NotifyOfPropertyChange(() => ClientModeWifiKey);
            }
        }

        public bool ClientModeDhcpEnabled
        {
            get { return _clientModeDhcpEnabled; }
            set
            {
                _clientModeDhcpEnabled = value;
                NotifyOfPropertyChange(() => ClientModeDhcpEnabled);
                // The client IP validators skip all checks while DHCP is on, so the five address
                // fields are re-notified on each switch.
                NotifyOfPropertyChange(() => ClientModeIpAddress);
                NotifyOfPropertyChange(() => ClientModeSubnet);
                NotifyOfPropertyChange(() => ClientModeGateway);
                NotifyOfPropertyChange(() => ClientModePrimaryDns);
                NotifyOfPropertyChange(() => ClientModeSecondaryDns);
            }
        }

        public string ClientModeIpAddress
        {
            get { return _clientModeIpAddress; }
            set
            {
                _clientModeIpAddress = value;
                NotifyOfPropertyChange(() => ClientModeIpAddress);
            }
        }

        public string ClientModeSubnet
        {
            get { return _clientModeSubnet; }
            set
            {
                _clientModeSubnet = value;
                NotifyOfPropertyChange(() => ClientModeSubnet);
            }
        }

        public string ClientModeGateway
        {
            get { return _clientModeGateway; }
            set
            {
                _clientModeGateway = value;
                NotifyOfPropertyChange(() => ClientModeGateway);
            }
        }

        public string ClientModePrimaryDns
        {
            get { return _clientModePrimaryDns; }
            set
            {
                _clientModePrimaryDns = value;
                NotifyOfPropertyChange(() => ClientModePrimaryDns);
            }
        }

        public string ClientModeSecondaryDns
        {
            get { return _clientModeSecondaryDns; }
            set
            {
                _clientModeSecondaryDns = value;
                NotifyOfPropertyChange(() => ClientModeSecondaryDns);
            }
        }

        public bool EthernetSettingsDhcpEnabled
        {
            get { return _ethernetSettingsDhcpEnabled; }
            set
            {
                _ethernetSettingsDhcpEnabled = value;
                NotifyOfPropertyChange(() => EthernetSettingsDhcpEnabled);
                // The Ethernet IP validators skip all checks while Ethernet DHCP is on, so the
                // five address fields are re-notified on each switch.
                NotifyOfPropertyChange(() => EthernetSettingsIpAddress);
                NotifyOfPropertyChange(() => EthernetSettingsSubnet);
                NotifyOfPropertyChange(() => EthernetSettingsGateway);
                NotifyOfPropertyChange(() => EthernetSettingsPrimaryDns);
                NotifyOfPropertyChange(() => EthernetSettingsSecondaryDns);
            }
        }

        public string EthernetSettingsIpAddress
        {
            get { return _ethernetSettingsIpAddress; }
            set
            {
                _ethernetSettingsIpAddress = value;
                NotifyOfPropertyChange(() => EthernetSettingsIpAddress);
            }
        }

        public string EthernetSettingsSubnet
        {
            get { return _ethernetSettingsSubnet; }
            set
            {
                _ethernetSettingsSubnet = value;
                NotifyOfPropertyChange(() => EthernetSettingsSubnet);
            }
        }

        public string EthernetSettingsGateway
        {
            get { return _ethernetSettingsGateway; }
            set
            {
                _ethernetSettingsGateway = value;
                NotifyOfPropertyChange(() => EthernetSettingsGateway);
            }
        }

        public string EthernetSettingsPrimaryDns
        {
            get { return _ethernetSettingsPrimaryDns; }
            set
            {
                _ethernetSettingsPrimaryDns = value;
                NotifyOfPropertyChange(() => EthernetSettingsPrimaryDns);
            }
        }

        public string EthernetSettingsSecondaryDns
        {
            get { return _ethernetSettingsSecondaryDns; }
            set
            {
                _ethernetSettingsSecondaryDns = value;
                NotifyOfPropertyChange(() => EthernetSettingsSecondaryDns);
            }
        }

        public bool LteModeEnabled
        {
            get { return _lteModeEnabled; }
            set
            {
                _lteModeEnabled = value;
                NotifyOfPropertyChange(() => LteModeEnabled);
                // The APN and SIM PIN validators only check while LTE is on.
                NotifyOfPropertyChange(() => LteModeSimPin);
                NotifyOfPropertyChange(() => LteModeApn);
            }
        }

        public bool LteModeSimPinEnabled
        {
            get { return _lteModeSimPinEnabled; }
            set
            {
                _lteModeSimPinEnabled = value;
                NotifyOfPropertyChange(() => LteModeSimPinEnabled);
                // The SIM PIN is only validated, and only sent, while this switch is on.
                NotifyOfPropertyChange(() => LteModeSimPin);
            }
        }

        public string LteModeSimPin
        {
            get { return _lteModeSimPin; }
            set
            {
                _lteModeSimPin = value;
                NotifyOfPropertyChange(() => LteModeSimPin);
            }
        }

        public string LteModeApn
        {
            get { return _lteModeApn; }
            set
            {
                _lteModeApn = value;
                NotifyOfPropertyChange(() => LteModeApn);
            }
        }

        public bool LteModeRoamingEnabled
        {
            get { return _lteModeRoamingEnabled; }
            set
            {
                _lteModeRoamingEnabled = value;
                NotifyOfPropertyChange(() => LteModeRoamingEnabled);
            }
        }

        public string LteModeApnUser
        {
            get { return _lteModeApnUser; }
            set
            {
                _lteModeApnUser = value;
                NotifyOfPropertyChange(() => LteModeApnUser);
            }
        }

        public string LteModeApnPassword
        {
            // Blank or whitespace-only passwords read as null. ConfigToProto reads the field, not
            // this getter.
            get { return string.IsNullOrWhiteSpace(_lteModeApnPassword) ? null : _lteModeApnPassword; }
            set
            {
                _lteModeApnPassword = value;
                NotifyOfPropertyChange(() => LteModeApnPassword);
            }
        }

        /// <summary>
        /// Builds the model from freshly constructed default messages.
        /// </summary>
        public HubConfigurationModel(bool ignoreLteSettings = false)
            : this(new HubConfigurationInfo(), new HubConfiguration(), new HubConfigurationDate(), ignoreLteSettings)
        {
        }

        public HubConfigurationModel(HubConfigurationInfo info, HubConfiguration config, HubConfigurationDate date, bool ignoreLteSettings = false)
        {
            // Stored before the validators are built and the data is loaded; the LTE validators
            // read it on every check.
            _ignoreLteSettings = ignoreLteSettings;
            // Validators are registered before loading because LoadFromProto ends by notifying
            // every property.
            SetValiation();

            LoadFromProto(info, config, date);
        }

        private void SetValiation()
        {
            _computerNameValidationCheck = new MatchRegularExpression(RegexComputerName);

            // Each property gets a callback that returns string.Empty when valid. The secondary
            // DNS fields use optional variants that accept an empty value.
            Validation = this.WithValidations()
                .ValidateWithCallback(() => ClientModeIpAddress, ValidateClientModeIpAddressInput)
                .ValidateWithCallback(() => ClientModeSubnet, ValidateClientModeIpAddressInput)
                .ValidateWithCallback(() => ClientModeGateway, ValidateClientModeIpAddressInput)
                .ValidateWithCallback(() => ClientModePrimaryDns, ValidateClientModeIpAddressInput)
                .ValidateWithCallback(() => ClientModeSecondaryDns, ValidateClientModeOptionalIpAddressInput)
                .ValidateWithCallback(() => EthernetSettingsIpAddress, ValidateEthernetSettingsIpAddressInput)
                .ValidateWithCallback(() => EthernetSettingsSubnet, ValidateEthernetSettingsIpAddressInput)
                .ValidateWithCallback(() => EthernetSettingsGateway, ValidateEthernetSettingsIpAddressInput)
                .ValidateWithCallback(() => EthernetSettingsPrimaryDns, ValidateEthernetSettingsIpAddressInput)
                .ValidateWithCallback(() => EthernetSettingsSecondaryDns, ValidateEthernetSettingsOptionalIpAddressInput)
                .ValidateWithCallback(() => LteModeSimPin, ValidateLteModeSimPin)
                .ValidateWithCallback(() => LteModeApn, ValidateLteModeApn)
                .ValidateWithCallback(() => ComputerName, ValidateComputerName)
                .ValidateWithCallback(() => AccessPointSsid, ValidateAccessPointSsid)
                .ValidateWithCallback(() => ClientModeSsid, ValidateClientModeSsid)
                .ValidateWithCallback(() => AccessPointWifiKey, ValidateAccessPointWifiKey)
                .ValidateWithCallback(() => ClientModeWifiKey, ValidateClientModeWifiKey);
        }

        /// <summary>
        /// Returns the SpecialChars characters that are not in EscapeChars as they are, then the
        /// rest, each with a backslash in front. The outer join adds the backslash before the first
        /// escaped character and the inner join adds one between the others. For example '~' stays
        /// '~' while '$' becomes '\$' and '-' becomes '\-'. Inside the class brackets, a hyphen
        /// then cannot form a range and ']' cannot close the class.
        /// </summary>
        private static string EscapedSpecialChars()
        {
            var specialChars = SpecialChars.ToArray();
            var output = string.Join(string.Empty, specialChars.Where(c => !EscapeChars.Contains(c)));
            var escaped = string.Join("\\", specialChars.Where(c => EscapeChars.Contains(c)));
            return string.Join("\\", output, escaped);
        }

        private string ValidateComputerName(string value)
        {
            // Fails on blank input, a regex mismatch, two hyphens in a row or more than 63
            // characters. For example "hub-01" passes, while "hub--01" and "ab" (below the
            // three-character minimum) fail.
            return string.IsNullOrWhiteSpace(value) || !_computerNameValidationCheck.Validate(value) || value.Contains("--") || value.Length > 63
                ? Properties.Resources.HubConfigMessageInvalidHostName
                : string.Empty;
        }

        private string ValidateEthernetSettingsIpAddressInput(string value)
        {
            // Ethernet addresses are not checked at all while Ethernet DHCP is on.
            return ValidateIpAddressInput(value, EthernetSettingsDhcpEnabled);
        }

        private string ValidateEthernetSettingsOptionalIpAddressInput(string value)
        {
            // An empty secondary DNS is accepted; any other value must pass the same check as the
            // primary fields.
            return string.IsNullOrEmpty(value) ? string.Empty : ValidateEthernetSettingsIpAddressInput(value);
        }

        private string ValidateClientModeIpAddressInput(string value)
        {
            // Client addresses are skipped while client DHCP is on or while the access point is
            // enabled, which includes the Both mode.
            return ValidateIpAddressInput(value, AccessPointEnabled || ClientModeDhcpEnabled);
        }

        private string ValidateClientModeOptionalIpAddressInput(string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : ValidateClientModeIpAddressInput(value);
        }

        private string ValidateLteModeApn(string value)
        {
            // Only checked when LTE is enabled and the model was not built to ignore LTE settings.
            if (!_ignoreLteSettings && LteModeEnabled)
            {
                // Needs 1 to 255 characters that match the host name pattern. "internet" passes,
                // while "-internet" and "" fail.
                if (value.Length < 1 || value.Length > 255 || !IsRegexMatch(value, RegexHostName))
                {
                    return Properties.Resources.HubConfigMessageInvalidHostName;
                }
            }

            return string.Empty;
        }

        private string ValidateLteModeSimPin(string value)
        {
            // The 4 to 12 digit rule applies only with LTE enabled, the PIN switch on and LTE not
            // ignored. "1234" passes, while "123" and "12a4" fail.
            if (!_ignoreLteSettings && LteModeEnabled && LteModeSimPinEnabled && !IsRegexMatch(value, RegexSimPin))
            {
                return Properties.Resources.HubConfigMessageInvalidSimPin;
            }

            return string.Empty;
        }

        private string ValidateClientModeSsid(string value)
        {
            // The client SSID is checked only while the mode is neither Hotspot nor Both.
            if (!AccessPointEnabled)
            {
                // The explicit 32 limit and the regex both cap the length, and the regex also
                // requires at least two characters.
                if (string.IsNullOrWhiteSpace(value) || value.Length > 32 || !IsRegexMatch(value, RegexClientModeSsid))
                {
                    return Properties.Resources.HubConfigMessageInvalidSsid;
                }
            }

            return string.Empty;
        }

        private string ValidateAccessPointSsid(string value)
        {
            if (AccessPointEnabled)
            {
                // An empty value fails. IsAsciiInRange checks the weighted length against 1 and
                // 32, and the characters must fit the access point SSID pattern.
                if (string.IsNullOrEmpty(value) || !IsAsciiInRange(value, 1, 32) || !IsRegexMatch(value, RegexAccessPointSsid))
                {
                    return Properties.Resources.HubConfigMessageInvalidSsid;
                }
            }

            return string.Empty;
        }

        private string ValidateClientModeWifiKey(string value)
        {
            if (!AccessPointEnabled)
            {
                // An empty key is accepted while the client SSID is unedited. Once the SSID
                // changes, an empty key fails the pattern below, which needs at least one
                // character.
                if (ValidateEmptyWifiKey(_clientModeSsidChanged, value))
                {
                    return string.Empty;
                }

                // Client keys may be up to 32 characters from the key pattern.
                if (value.Length > 32 || !IsRegexMatch(value, RegexWifiKey))
                {
                    return Properties.Resources.HubConfigMessageInvalidWifiKey;
                }
            }

            return string.Empty;
        }

        private string ValidateAccessPointWifiKey(string value)
        {
            if (AccessPointEnabled)
            {
                // An empty key is accepted while the access point SSID is unedited. After an edit,
                // the length rule below applies.
                if (ValidateEmptyWifiKey(_accessPointSsidChanged, value))
                {
                    return string.Empty;
                }

                // Access point keys need 8 to 63 characters from the key pattern. "secret12"
                // passes and "secret1" fails.
                if (value.Length < 8 || value.Length > 63 || !IsRegexMatch(value, RegexWifiKey))
                {
                    return Properties.Resources.HubConfigMessageInvalidWifiKey;
                }
            }

            return string.Empty;
        }

        private bool ValidateEmptyWifiKey(bool ssidChanged, string value)
        {
            // True means an empty key is acceptable: the SSID is unedited and no key was typed.
            return !ssidChanged && string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Reads one mode's stored SSID flag and key, for the watermark.
        /// </summary>
        private bool ValidateEmptyWifiKey(bool forClientMode)
        {
            return forClientMode
                ? ValidateEmptyWifiKey(_clientModeSsidChanged, _clientModeWifiKey)
                : ValidateEmptyWifiKey(_accessPointSsidChanged, _accessPointWifiKey);
        }

        private string ValidateIpAddressInput(string value, bool isIgnored)
        {
            return isIgnored || IPAddress.TryParse(value, out IPAddress address) && address.AddressFamily == AddressFamily.InterNetwork && value.Split('.').Length == 4
                ? string.Empty
                : Properties.Resources.HubConfigMessageInvalidIpAddress;
        }

        private bool IsRegexMatch(string value, string regex)
        {
            // All patterns in this class are matched case-insensitively.
            return Regex.IsMatch(value, regex, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Writes the fields directly, so the SSID changed flags stay false and no per-property
        /// notifications fire during loading.
        /// </summary>
        private void LoadFromProto(HubConfigurationInfo info, HubConfiguration configurationMessage, HubConfigurationDate date)
        {
            _macAddressEthernet = info.mac_ethernet;
            _macAddressWifi = info.mac_wlan;
            // The hub's UTC time is converted to the PC's local time zone for display.
            _systemDateTime = date.utc_date_time.ToDateTime().ToLocalTime();
            _computerName = configurationMessage.generalConfig != null ? configurationMessage.generalConfig.hostname : string.Empty;
            // The loaded name becomes the baseline for IsComputerNameChanged and Rollback.
            _computerNameBackUp = _computerName;
            _wifiMode = configurationMessage.wifiMode;
            _accessPointSsid = configurationMessage.accessPointSettings != null ? configurationMessage.accessPointSettings.ssid : string.Empty;
            _accessPointWifiKey = configurationMessage.accessPointSettings != null ? configurationMessage.accessPointSettings.wifiKey : string.Empty;

            LoadFromProtoClientMode(configurationMessage);
            LoadFromProtoEthernet(configurationMessage);
            LoadFromProtoLte(configurationMessage);

            // An empty property name tells listeners that all properties changed, so one
            // notification covers everything loaded above.
            NotifyOfPropertyChange(string.Empty);
        }

        private void LoadFromProtoClientMode(HubConfiguration configurationMessage)
        {
            // A missing client section yields empty strings and DHCP on.
            _clientModeSsid = configurationMessage.clientModeSettings != null ? configurationMessage.clientModeSettings.ssid : string.Empty;
            _clientModeWifiKey = configurationMessage.clientModeSettings != null ? configurationMessage.clientModeSettings.wifiKey : string.Empty;
            _clientModeDhcpEnabled = configurationMessage.clientModeSettings == null || configurationMessage.clientModeSettings.dhcpEnabled;
            _clientModeIpAddress = configurationMessage.clientModeSettings != null ? configurationMessage.clientModeSettings.ipAddress : string.Empty;
            _clientModeSubnet = configurationMessage.clientModeSettings != null ? configurationMessage.clientModeSettings.subnet : string.Empty;
            _clientModeGateway = configurationMessage.clientModeSettings != null ? configurationMessage.clientModeSettings.gateway : string.Empty;
            _clientModePrimaryDns = configurationMessage.clientModeSettings != null ? configurationMessage.clientModeSettings.preferredDns : string.Empty;
            _clientModeSecondaryDns = configurationMessage.clientModeSettings != null ? configurationMessage.clientModeSettings.alternativeDns : string.Empty;
        }

        private void LoadFromProtoEthernet(HubConfiguration configurationMessage)
        {
            // A missing Ethernet section means DHCP on and empty addresses.
            _ethernetSettingsDhcpEnabled = configurationMessage.ethernetSettings == null || configurationMessage.ethernetSettings.dhcpEnabled;
            _ethernetSettingsIpAddress = configurationMessage.ethernetSettings != null ? configurationMessage.ethernetSettings.ipAddress : string.Empty;
            _ethernetSettingsSubnet = configurationMessage.ethernetSettings != null ? configurationMessage.ethernetSettings.subnet : string.Empty;
            _ethernetSettingsGateway = configurationMessage.ethernetSettings != null ? configurationMessage.ethernetSettings.gateway : string.Empty;
            _ethernetSettingsPrimaryDns = configurationMessage.ethernetSettings != null ? configurationMessage.ethernetSettings.preferredDns : string.Empty;
            _ethernetSettingsSecondaryDns = configurationMessage.ethernetSettings != null ? configurationMessage.ethernetSettings.alternativeDns : string.Empty;
        }

        private void LoadFromProtoLte(HubConfiguration configurationMessage)
        {
            // A missing LTE section means LTE and roaming off and empty strings.
            _lteModeEnabled = configurationMessage.lteSettings != null && configurationMessage.lteSettings.enabled;
            _lteModeSimPin = configurationMessage.lteSettings != null ? configurationMessage.lteSettings.simPin : string.Empty;
            // Derived from the PIN just loaded, so it must stay after the PIN assignment. A blank
            // PIN means the PIN switch starts off.
            _lteModeSimPinEnabled = !string.IsNullOrWhiteSpace(LteModeSimPin);
            _lteModeApn = configurationMessage.lteSettings != null ? configurationMessage.lteSettings.apn : string.Empty;
            _lteModeApnUser = configurationMessage.lteSettings != null ? configurationMessage.lteSettings.apnUser : string.Empty;
            _lteModeApnPassword = configurationMessage.lteSettings != null ? configurationMessage.lteSettings.apnPassword : string.Empty;
            _lteModeRoamingEnabled = configurationMessage.lteSettings != null && configurationMessage.lteSettings.roamingEnabled;
        }

        /// <summary>
        /// Returns null unless SetTimeFromPC is set. The time sent is the PC clock at the moment of
        /// the call, in UTC, not SystemDate.
        /// </summary>
        public HubConfigurationDate DateToProto()
        {
            return !_setTimeFromPC ? null : new HubConfigurationDate { utc_date_time = DateTime.Now.ToUniversalTime().ToProtoBuf() };
        }

        public HubConfiguration ConfigToProto()
        {
            // The general, Ethernet and LTE sections are always written; the access point and
            // client sections only when the mode enables them.
            var proto = new HubConfiguration { wifiMode = _wifiMode };

            proto.generalConfig = new HubConfigurationGeneralConfig { hostname = _computerName };

            if (AccessPointEnabled)
            {
                proto.accessPointSettings = new HubConfigurationAccesPointMode();
                proto.accessPointSettings.ssid = _accessPointSsid;
                proto.accessPointSettings.wifiKey = _accessPointWifiKey;
            }

            if (ClientModeEnabled)
            {
                proto.clientModeSettings = new HubConfigurationWifiClientMode();
                proto.clientModeSettings.ssid = _clientModeSsid;
                proto.clientModeSettings.wifiKey = _clientModeWifiKey;
                proto.clientModeSettings.dhcpEnabled = _clientModeDhcpEnabled;

                // Static addresses are sent only with DHCP off; with DHCP on they stay unset in
                // the message.
                if (!_clientModeDhcpEnabled)
                {
                    proto.clientModeSettings.ipAddress = _clientModeIpAddress;
                    proto.clientModeSettings.subnet = _clientModeSubnet;
                    proto.clientModeSettings.gateway = _clientModeGateway;
                    proto.clientModeSettings.preferredDns = _clientModePrimaryDns;
                    proto.clientModeSettings.alternativeDns = _clientModeSecondaryDns;
                }
            }

            proto.ethernetSettings = new HubConfigurationEthernetSettings();
            proto.ethernetSettings.dhcpEnabled = _ethernetSettingsDhcpEnabled;
            // As for the client, Ethernet static addresses are sent only with Ethernet DHCP off.
            if (!_ethernetSettingsDhcpEnabled)
            {
                proto.ethernetSettings.ipAddress = _ethernetSettingsIpAddress;
                proto.ethernetSettings.subnet = _ethernetSettingsSubnet;
                proto.ethernetSettings.gateway = _ethernetSettingsGateway;
                proto.ethernetSettings.preferredDns = _ethernetSettingsPrimaryDns;
                proto.ethernetSettings.alternativeDns = _ethernetSettingsSecondaryDns;
            }

            proto.lteSettings = new HubConfigurationLteMode();
            proto.lteSettings.enabled = _lteModeEnabled;
            // LTE details go out only when LTE is on, and the PIN is sent as null when the PIN
            // switch is off.
            if (_lteModeEnabled)
            {
                proto.lteSettings.simPin = _lteModeSimPinEnabled ? _lteModeSimPin : null;
                proto.lteSettings.apn = _lteModeApn;
                proto.lteSettings.apnUser = _lteModeApnUser;
                proto.lteSettings.apnPassword = _lteModeApnPassword;
                proto.lteSettings.roamingEnabled = _lteModeRoamingEnabled;
            }


            return proto;
        }

        /// <summary>
        /// Makes the current computer name the new baseline, so IsComputerNameChanged becomes
        /// false.
        /// </summary>
        public void Commit()
        {
            _computerNameBackUp = _computerName;
        }

        /// <summary>
        /// Restores only the computer name. It writes the field directly, so no change notification
        /// is raised.
        /// </summary>
        public void Rollback()
        {
            _computerName = _computerNameBackUp;
        }

        /// <summary>
        /// Yields the enum names as strings, here only "Both".
        /// </summary>
        private static IEnumerable<object> GetFilterOutWifiModes()
        {
            return new List<HubConfiguration.WifiMode> { HubConfiguration.WifiMode.Both }
                .Select(t => Enum.GetName(t.GetType(), t)).ToArray();
        }

        private string HubConfigWifiKeyWatermark(bool forClientMode)
        {
            // Chooses the resource key by name with nameof, then looks up its text through a
            // ResourceManager for the current UI culture.
            string key = ValidateEmptyWifiKey(forClientMode)
                ? nameof(Properties.Resources.HubConfigWifiKeyWatermarkUnchanged)
                : nameof(Properties.Resources.HubConfigWifiKeyWatermark);
            return new ResourceManager(typeof(Properties.Resources)).GetString(key);
        }

        /// <summary>
        /// Weighs the text with CountEncodedNonAsciiCharacters and passes the weight and both
        /// bounds to IsInRange.
        /// </summary>
        private bool IsAsciiInRange(string text, int minLength, int maxLength)
        {
            int nonAscii = CountEncodedNonAsciiCharacters(text);
            return nonAscii.IsInRange(minLength, maxLength);
        }

        /// <summary>
        /// Counts every character, ASCII as 1 and anything above U+007F as 2. For example "Café"
        /// gives 3 + 2 = 5.
        /// </summary>
        private int CountEncodedNonAsciiCharacters(string text)
        {
            var charSum = 0;
            foreach (var c in text)
            {
                charSum += c > 0x7f ? 2 : 1;
            }

            return charSum;
        }
    }
}

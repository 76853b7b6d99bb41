/*
 * Models one AlphaBase base station: its serial and USB serial numbers, firmware version, device
 * type id, power level, power-loss flag and logon state. Every getter except PowerSupply reads
 * under the inherited ReadLock. Writes go through SetPropertyIfChanged or explicit WriteLock
 * blocks. DeviceType and PowerSupply have no fields of their own; they are computed from the type
 * id and power byte, so the setters of those two raise the extra notifications for them.
 * ToProtoBuf and FromProtoBuf copy the state to and from the telemetry message, nesting the base
 * station message inside it.
 */
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
	public class AlphaBase : BaseStation, IAlphaBase
	{
		#region Logging
		private static readonly Logger Logger = NLogManager.GetLogger(typeof(AlphaBase));
		#endregion
		#region Properties
		private string _usbSerial;
		public string SerialNumber
		{
			get { using (ReadLock.Acquire()) { return _serialNumber; } }
			set { SetPropertyIfChanged(() => SerialNumber, ref _serialNumber, value); }
		}
		private string _serialNumber;

		public string UsbSerialNumber
		{
			get { using (ReadLock.Acquire()) { return _usbSerial; } }
			set { SetPropertyIfChanged(() => UsbSerialNumber, ref _usbSerial, value); }
		}

		public Version FirmwareVersion
		{
			get { using (ReadLock.Acquire()) { return _firmwareVersion; } }
			set { SetPropertyIfChanged(() => FirmwareVersion, ref _firmwareVersion, value); }
		}

		private byte _deviceTypeId;
		public byte DeviceTypeId
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _deviceTypeId;
				}
			}
			set
			{
				using (WriteLock.Acquire())
				{
					if (!Equals(_deviceTypeId, value))
					{
						OnPropertyChanging(() => DeviceTypeId, _deviceTypeId, value);
						// DeviceType is derived from the id, so it gets its own changing and
						// changed events. The old and new values are both mapped through
						// GetDeviceType, which means an id with no matching enum value is reported
						// as Unknown on either side.
						OnPropertyChanging(() => DeviceType, GetDeviceType(_deviceTypeId), GetDeviceType(value));
						_deviceTypeId = value;
						OnPropertyChanged(() => DeviceTypeId, value);
						OnPropertyChanged(() => DeviceType, GetDeviceType(value));
					}
				}
			}
		}

		public AlphaBaseDeviceType DeviceType
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return GetDeviceType(_deviceTypeId);
				}
			}
		}

		/// <summary>
		/// Starts at 0xFF, which PowerSupply reads as external power, so a fresh instance reports
		/// ExternalPowerSource until a lower value arrives.
		/// </summary>
		private byte _power = 0xFF;
		public byte Power
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _power;
				}
			}
			set
			{
				using (WriteLock.Acquire())
				{
					if (_power != value)
					{
						// Captured before the write so that PowerSupply is announced only when the
						// value crosses the 0xFF mark. For example, 0xFF to 0x50 raises it, but
						// 0x50 to 0x40 does not.
						var oldPowerSupply = PowerSupply;

						OnPropertyChanging(() => Power, _power, value);
						_power = value;
						OnPropertyChanged(() => Power, value);

						if (oldPowerSupply != PowerSupply)
						{
							OnPropertyChanged(() => PowerSupply);
						}
					}
				}
			}
		}
		
		public AlphaBasePowerSupply PowerSupply
		{
			get
			{
				// Only the exact value 0xFF means external power; every other byte, including
				// 0xFE, maps to Battery.
				if (_power == 0xFF)
				{
					return AlphaBasePowerSupply.ExternalPowerSource;
				}
				else
				{
					return AlphaBasePowerSupply.Battery;
				}
			}
		}

		private bool _isPowerLost;
		public bool IsPowerLost
		{
			get { using (ReadLock.Acquire()) { return _isPowerLost; } }
			set { SetPropertyIfChanged(() => IsPowerLost, ref _isPowerLost, value); }
		}
		private Version _firmwareVersion = new Version();
		private AlphaBaseLogonState _logonState;
		public AlphaBaseLogonState LogonState
		{
			get { using (ReadLock.Acquire()) { return _logonState; } }
			set { SetPropertyIfChanged(() => LogonState, ref _logonState, value); }
		}
		public override string Name
		{
			get
			{
				using (ReadLock.Acquire())
				{
					int serialInt;
					// Numeric serials are zero-padded to at least four digits: "42" becomes "0042"
					// and "12345" stays as is. A non-numeric or null serial passes through
					// unchanged.
					string serialFormatted = int.TryParse(_serialNumber, NumberStyles.Integer, CultureInfo.InvariantCulture, out serialInt)
						? serialInt.ToString("D4")
						: _serialNumber;

					// Returns the first non-blank of base name, formatted serial and USB serial,
					// or null when all three are blank.
					return
						new[]
						{
							base.Name,
							serialFormatted,
							_usbSerial
						}.FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));
				}
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// Raises a LogonState changed notification without touching _logonState, and only while
		/// logon is not completed. Any actual logon work falls to whatever reacts to that
		/// notification.
		/// </summary>
		public void Logon()
		{
			if (LogonState != AlphaBaseLogonState.LogonCompleted)
			{
				// Logon anforden
				OnPropertyChanged(() => LogonState);
			}
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.AppendLine($"id={Id}");
			if (!string.IsNullOrWhiteSpace(SerialNumber))
			{
				sb.AppendLine($"serial={SerialNumber}");
			}
			if (!string.IsNullOrWhiteSpace(Name))
			{
				sb.AppendLine($"name={Name}");
			}

			// Joins the collected lines with " / ". For example, with a blank base name and serial
			// "42" this gives "id=… / serial=42 / name=0042": the serial line is raw, while Name
			// is formatted.
			return (sb.Length != 0) ? sb.ToString().Trim().Replace(Environment.NewLine, " / ") : base.ToString();
		}
		#endregion

		#region ProtoBuf
		/// <summary>
		/// Declared with new rather than override, so a caller holding a BaseStation reference gets
		/// only the base message.
		/// </summary>
		public new TelemetryStateBaseStationAlphaBase ToProtoBuf()
		{
			using (ReadLock.Acquire())
			{
				// Only the major and minor parts of the firmware version are sent, so build and
				// revision do not survive a round trip.
				var protoBuf = new TelemetryStateBaseStationAlphaBase
				{
					base_station = base.ToProtoBuf(),
					firmware_version_major = _firmwareVersion.Major,
					firmware_version_minor = _firmwareVersion.Minor,
					serial_number = _serialNumber,
					usb_serial_number = _usbSerial,
					is_power_lost = _isPowerLost,
					power = _power,
					type_id = _deviceTypeId
				};
				return protoBuf;
			}
		}
		/// <summary>
		/// Holds the write lock for the whole restore and assigns through the public setters, so
		/// each changed value raises its notifications, including those for DeviceType and
		/// PowerSupply.
		/// </summary>
		public new void FromProtoBuf(TelemetryStateBaseStationAlphaBase protoBuf)
		{
			using (WriteLock.Acquire())
			{
				base.FromProtoBuf(protoBuf.base_station);
				// new Version(int, int) throws on negative parts, so a message with a negative
				// version number makes the restore fail partway through.
				FirmwareVersion = new Version(protoBuf.firmware_version_major, protoBuf.firmware_version_minor);
				SerialNumber = protoBuf.serial_number;
				UsbSerialNumber = protoBuf.usb_serial_number;
				IsPowerLost = protoBuf.is_power_lost;
				Power = (byte)protoBuf.power;
				DeviceTypeId = (byte)protoBuf.type_id;
			}
		}

		/// <summary>
		/// Maps a raw byte to the enum member whose integer value equals it, falling back to
		/// Unknown when none does.
		/// </summary>
		private AlphaBaseDeviceType GetDeviceType(byte deviceTypeId)
		{
			var values = EnumExtensions.Values<AlphaBaseDeviceType>().ToList();
			if (!values.Any(t => (int)t == deviceTypeId))
			{
				return AlphaBaseDeviceType.Unknown;
			}
			return values.First(t => (int)t == deviceTypeId);
		}
		#endregion
	}
}

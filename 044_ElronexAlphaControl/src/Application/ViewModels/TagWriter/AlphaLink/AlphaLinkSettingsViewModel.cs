/*
 * Backs an editing screen for a tag-writer device's settings. It holds the alarm pressure levels,
 * the temperature alarm, the pressure calculation point, lasting time, display, pairing, sleep,
 * cylinder type and clock values, and converts them between the user's chosen units and the
 * device's bar and AD representations. SetData fills the fields from a device response or a stored
 * settings object, and GetData turns them back into a set-settings request that Write sends;
 * Reset, SaveDefault and LoadDefault go through the ISettings store. The three pressure levels are
 * stored as Pressure values but shown as whole numbers in the global pressure scale, and their
 * setters push each other to keep bottom below middle below top. For non-M7 devices a validation
 * helper re-checks that order through IDataErrorInfo, and printing or exporting fills a report
 * from the current values plus the latest self-test record.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraReports.UI;
using Elronex.AlphaControl.Application.ViewModels.Reporting;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaControl.Reports;
using Elronex.AlphaControl.Reports.Domain.Enums;
using Elronex.AlphaControl.Reports.Models;
using Elronex.AlphaControl.Services.Validation;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
	/// <summary>
	/// MEF creates a new instance for each import (NonShared) and exports it under
	/// IAlphaLinkSubViewModel.
	/// </summary>
	[PartCreationPolicy(CreationPolicy.NonShared)]
	[Export(typeof(IAlphaLinkSubViewModel))]
	public class AlphaLinkSettingsViewModel : AlphaLinkSubViewModel, IDataErrorInfo, IEditShell
	{
		/// <summary>
		/// Upper limit for the alarm sliders: 255 bar expressed in the current pressure scale and
		/// rounded to a whole number, e.g. about 3698 in psi; an unrecognised scale yields 255
		/// unchanged.
		/// </summary>
		public long AlarmPressureMax
		{
			get
			{
				switch (AlarmPressureScale)
				{
					case PressureScale.Bar:
						return (long)Math.Round(Pressure.FromBar(255).Bar);
					case PressureScale.MPa:
						return (long)Math.Round(Pressure.FromBar(255).MPa);
					case PressureScale.Psi:
						return (long)Math.Round(Pressure.FromBar(255).Psi);
					default:
						return 255;
				}
			}
		}

		/// <summary>
		/// One value shared by SystemDate and SystemTime; each of those setters replaces only its
		/// own half and always zeroes the seconds.
		/// </summary>
		private DateTime _systemDateTime;
		private bool _setTimeFromPC;

		/// <summary>
		/// Alarm levels kept as unit-independent Pressure values; the long AlarmTop, AlarmMiddle
		/// and AlarmBottom properties convert them to and from AlarmPressureScale on every access.
		/// </summary>
		private Pressure _alarmTop;
		private Pressure _alarmMiddle;
		private Pressure _alarmBottom;

		/// <summary>
		/// Read through AlarmTemperature in _temperatureScale units and sent to the device as its
		/// AD value, where 0 means the alarm is off.
		/// </summary>
		private Temperature _alarmTemperature;
		private TemperatureScale _temperatureScale;
		private bool _useAlarmTemperature;

		private AlphaScoutGetSettingsResponse.CalcPressurePoint _calcPressurePoint;
		private AlphaScoutGetSettingsResponse.LastingTime _lastingTime;


		private bool _isAutoSleepEnabled;
		private bool _isDefaultDisplay;
		private bool _isPairingTagRequired;


		/// <summary>
		/// Assigned once in the constructor from global settings and exposed only read-only through
		/// AlarmPressureScale.
		/// </summary>
		private PressureScale _alarmPressureScale;


		/// <summary>
		/// Stays null for the FireHawkM7Writer device type, because InitializeValidation only
		/// creates it for other devices; Error and the indexer treat null as no errors.
		/// </summary>
		private IValidationHelper _validation;
		private TagWriterDevice _deviceType;
		private AlphaScoutGetSettingsResponse.CylinderType _cylinderType;

		/// <summary>
		/// Both CanChange flags start true in the constructor; nothing in this class sets them to
		/// false.
		/// </summary>
		private bool _canChangeDefaultDisplay;
		public bool CanChangeDefaultDisplay
		{
			get
			{
				return _canChangeDefaultDisplay;
			}
			set
			{
				_canChangeDefaultDisplay = value;
				NotifyOfPropertyChange(() => CanChangeDefaultDisplay);

			}
		}

		private bool _canChangePairingMode;
		public bool CanChangePairingMode
		{
			get
			{
				return _canChangePairingMode;
			}
			set
			{
				_canChangePairingMode = value;
				NotifyOfPropertyChange(() => CanChangePairingMode);
			}
		}


		private SelectReportDialogViewModel _editViewModel;

		/// <summary>
		/// Any value that is not a SelectReportDialogViewModel is stored as null. The setter
		/// unhooks BeforeReportAction from the previous dialog before hooking the new one, so only
		/// the current dialog calls back into this view model.
		/// </summary>
		public object EditViewModel
		{
			get
			{
				return _editViewModel;
			}

			protected set
			{
				if (_editViewModel != null)
				{
					_editViewModel.BeforeReportAction -= EditViewModelOnBeforeReportAction;
				}

				_editViewModel = null;
				_editViewModel = value as SelectReportDialogViewModel;

				if (_editViewModel != null)
				{
					_editViewModel.BeforeReportAction += EditViewModelOnBeforeReportAction;
				}

				NotifyOfPropertyChange(() => EditViewModel);
			}
		}

		/// <summary>
		/// Runs just before the report dialog acts on a report and sets the report's data source to
		/// a one-record list built from DeviceData and the current unsaved edits. DeviceData must
		/// have been assigned beforehand, because it is read here without a null check.
		/// </summary>
		private void EditViewModelOnBeforeReportAction(object sender, ElronexBaseReport report)
		{
			List<AlphaScoutDeviceSettingsReportModel> tempData = new List<AlphaScoutDeviceSettingsReportModel>();
			AlphaScoutDeviceSettingsReportModel record = new AlphaScoutDeviceSettingsReportModel();
			record.AlphaScoutSerialNumber = DeviceData.serial_id;
			record.FirmwareMajor = DeviceData.firmware_release;
			record.FirmwareMinor = DeviceData.firmware_build;
			record.BaseStation = DeviceData.preferred_basestation_id;
			record.RadioModuleSerialNumber = DeviceData.radiomodule_serial_id;
			// Joins release and build as "release.build", e.g. 3 and 12 give "3.12".
			record.FirmwareRadioModule = $"{DeviceData.radiomodule_firmware_release}.{DeviceData.radiomodule_firmware_build}";
			record.SystemDateTime = DeviceData.RealTimeClock;

			record.IsSetTimeFromPc = SetTimeFromPC;
			record.UpperWarningLevel = AlarmTop;
			record.MiddleWarningLevel = AlarmMiddle;
			record.LowWarningLevel = AlarmBottom;
			record.TemperaturAlarmEnabled = UseAlarmTemperature;
			record.TemperatureUnit = _temperatureScale;
			record.TemperatureWarningTopLevel = AlarmTemperature;
			record.TemperatureWarningBottomLevel = AlarmTemperatureMin;
			// Both flags come from enum comparisons: any calc point other than CalcToZeroPSI gives
			// false, and any lasting time other than Forever gives false.
			record.IsCalculateToZero = PressurePoint == AlphaScoutGetSettingsResponse.CalcPressurePoint.CalcToZeroPSI;
			record.IsLastingTime24Hours = LastingTime == AlphaScoutGetSettingsResponse.LastingTime.Forever;
			record.IsAutoSleepEnabled = IsAutoSleepEnabled;
			record.IsDefaultDisplayRemainingTime = IsDefaultDisplay;
			record.IsPairingTagRequired = IsPairingTagRequired;

			//Search for self test data
			using (var repository = new AlphaService.Database.DatabaseRepository<AlphaService.Database.AlphaScoutSelfTestHistory>(true, true, true))
			{
				// Self-test rows are matched on a string serial number, so the record's serial is
				// converted before comparing.
				var serialNumber = record.AlphaScoutSerialNumber.ToString();

				// Picks the newest matching row by PerformedAt; FirstOrDefault gives null when the
				// device has no self-test history.
				AlphaService.Database.AlphaScoutSelfTestHistory last = repository.Select(entry => serialNumber == entry.ScoutSerialNumber).OrderByDescending(entry => entry.PerformedAt).FirstOrDefault();

				// With no history the date stays null and SelfTestSuccessful keeps the record's
				// default value.
				record.SelfTestDateTime = null;
				if (last != null)
				{
					record.SelfTestDateTime = last.PerformedAt;
					record.SelfTestSuccessful = last.TestSuccessful;
				}
			}

			tempData.Add(record);
			report.DataSource = tempData;

		}

		/// <summary>
		/// Clearing EditViewModel also unhooks the report callback from the dialog being closed.
		/// </summary>
		public void Cancel()
		{
			EditViewModel = null;
		}

		/// <summary>
		/// Does nothing; the report dialog works directly on this view model's current values.
		/// </summary>
		public void Accept()
		{
		}


		/// <summary>
		/// Setting the date keeps the stored hour and minute and drops the seconds, so a stored
		/// 14:35:50 becomes 14:35:00 on the new day. Both SystemDate and SystemTime are raised
		/// because they read the same field.
		/// </summary>
		public DateTime SystemDate
		{
			get
			{
				return _systemDateTime;
			}
			set
			{
				_systemDateTime = new DateTime(value.Year, value.Month, value.Day, _systemDateTime.Hour, _systemDateTime.Minute, 0);
				NotifyOfPropertyChange(() => SystemDate);
				NotifyOfPropertyChange(() => SystemTime);
			}
		}

		/// <summary>
		/// Mirror of SystemDate: keeps the stored year, month and day and takes only the hour and
		/// minute from the value.
		/// </summary>
		public DateTime SystemTime
		{
			get
			{
				return _systemDateTime;
			}
			set
			{
				_systemDateTime = new DateTime(_systemDateTime.Year, _systemDateTime.Month, _systemDateTime.Day, value.Hour, value.Minute, 0);
				NotifyOfPropertyChange(() => SystemDate);
				NotifyOfPropertyChange(() => SystemTime);
			}
		}

		/// <summary>
		/// Every assignment, whether true or false, also resets the shared clock value to the PC's
		/// current local time.
		/// </summary>
		public bool SetTimeFromPC
		{
			get
			{
				return _setTimeFromPC;
			}
			set
			{
				_setTimeFromPC = value;
				NotifyOfPropertyChange(() => SetTimeFromPC);

				_systemDateTime = DateTime.Now;
				NotifyOfPropertyChange(() => SystemDate);
				NotifyOfPropertyChange(() => SystemTime);
			}
		}

		/// <summary>
		/// Maps the device's cylinder enum to the view enum in both directions; HP and any unlisted
		/// value read as HighPressure, and any view value other than low or medium writes HP.
		/// </summary>
		public AlphaLinkSettingsCylinderType CylinderType
		{
			get
			{
				switch (_cylinderType)
				{
					case AlphaScoutGetSettingsResponse.CylinderType.LP:
						return AlphaLinkSettingsCylinderType.LowPressure;
					case AlphaScoutGetSettingsResponse.CylinderType.MP:
						return AlphaLinkSettingsCylinderType.MediumPressure;
					case AlphaScoutGetSettingsResponse.CylinderType.HP:
					default:
						return AlphaLinkSettingsCylinderType.HighPressure;
				}
			}
			set
			{
				switch (value)
				{
					case AlphaLinkSettingsCylinderType.LowPressure:
						_cylinderType = AlphaScoutGetSettingsResponse.CylinderType.LP;
						break;
					case AlphaLinkSettingsCylinderType.MediumPressure:
						_cylinderType = AlphaScoutGetSettingsResponse.CylinderType.MP;
						break;
					default:
						_cylinderType = AlphaScoutGetSettingsResponse.CylinderType.HP;
						break;
				}

				NotifyOfPropertyChange(() => CylinderType);
			}
		}

		/// <summary>
		/// Reads the stored pressure in the current scale, rounded to a whole number; with an
		/// unrecognised scale it reads 0 and a set leaves the stored value untouched.
		/// </summary>
		public long AlarmBottom
		{
			get
			{
				switch (AlarmPressureScale)
				{
					case PressureScale.Bar:
						return (long)Math.Round(_alarmBottom.Bar);
					case PressureScale.MPa:
						return (long)Math.Round(_alarmBottom.MPa);
					case PressureScale.Psi:
						return (long)Math.Round(_alarmBottom.Psi);
					default:
						return 0;
				}
			}

			set
			{
				switch (AlarmPressureScale)
				{
					case PressureScale.Bar:
						_alarmBottom = Pressure.FromBar(value);
						break;
					case PressureScale.MPa:
						_alarmBottom = Pressure.FromMPa(value);
						break;
					case PressureScale.Psi:
						_alarmBottom = Pressure.FromPsi(value);
						break;
				}

				// Pushes the middle level up to one above the new bottom instead of rejecting the
				// value, e.g. in bar with middle at 150, setting bottom to 160 makes middle 161;
				// the middle setter then cascades to top.
				if (AlarmBottom >= AlarmMiddle)
				{
					AlarmMiddle = AlarmBottom + 1;
				}

				// Keeps room for middle and top below the scale maximum: a bottom at or above
				// AlarmPressureMax is reset through this same setter to two below it, e.g. 253 in
				// bar.
				if (AlarmBottom >= AlarmPressureMax)
				{
					AlarmBottom = AlarmPressureMax - 2;
				}

				// All three levels are raised because any of them may have moved in the cascade.
				NotifyOfPropertyChange(() => AlarmBottom);
				NotifyOfPropertyChange(() => AlarmMiddle);
				NotifyOfPropertyChange(() => AlarmTop);
			}
		}

		public long AlarmMiddle
		{
			get
			{
				switch (AlarmPressureScale)
				{
					case PressureScale.Bar:
						return (long)Math.Round(_alarmMiddle.Bar);
					case PressureScale.MPa:
						return (long)Math.Round(_alarmMiddle.MPa);
					case PressureScale.Psi:
						return (long)Math.Round(_alarmMiddle.Psi);
					default:
						return 0;
				}
			}

			set
			{
				switch (AlarmPressureScale)
				{
					case PressureScale.Bar:
						_alarmMiddle = Pressure.FromBar(value);
						break;
					case PressureScale.MPa:
						_alarmMiddle = Pressure.FromMPa(value);
						break;
					case PressureScale.Psi:
						_alarmMiddle = Pressure.FromPsi(value);
						break;
				}


				// Raises top to one above middle, capped at AlarmPressureMax, e.g. in bar a middle
				// of 255 with top at 250 makes top 255.
				if (AlarmMiddle >= AlarmTop)
				{
					AlarmTop = Math.Min(AlarmMiddle + 1, AlarmPressureMax);
				}

				// Drops bottom to one below middle so that bottom stays strictly under it.
				if (AlarmBottom >= AlarmMiddle)
				{
					AlarmBottom = AlarmMiddle - 1;
				}

				// Clamps middle below the maximum through a recursive set, e.g. 255 becomes 254 in
				// bar; by this point top may already equal the maximum.
				if (AlarmMiddle >= AlarmPressureMax)
				{
					AlarmMiddle = AlarmPressureMax - 1;
				}




				NotifyOfPropertyChange(() => AlarmBottom);
				NotifyOfPropertyChange(() => AlarmMiddle);
				NotifyOfPropertyChange(() => AlarmTop);
			}
		}

		public long AlarmTop
		{
			get
			{
				switch (AlarmPressureScale)
				{
					case PressureScale.Bar:
						return (long)Math.Round(_alarmTop.Bar);
					case PressureScale.MPa:
						return (long)Math.Round(_alarmTop.MPa);
					case PressureScale.Psi:
						return (long)Math.Round(_alarmTop.Psi);
					default:
						return 0;
				}
			}
			set
			{
				switch (AlarmPressureScale)
				{
					case PressureScale.Bar:
						_alarmTop = Pressure.FromBar(value);
						break;
					case PressureScale.MPa:
						_alarmTop = Pressure.FromMPa(value);
						break;
					case PressureScale.Psi:
						_alarmTop = Pressure.FromPsi(value);
						break;
				}

				// Only middle is adjusted here, to one below top; the middle setter then lowers
				// bottom if needed. This setter does not clamp top itself to AlarmPressureMax.
				if (AlarmMiddle >= AlarmTop)
				{
					AlarmMiddle = AlarmTop - 1;
				}

				NotifyOfPropertyChange(() => AlarmBottom);
				NotifyOfPropertyChange(() => AlarmMiddle);
				NotifyOfPropertyChange(() => AlarmTop);
			}
		}

		/// <summary>
		/// Exposed as a decimal in _temperatureScale with no rounding or range check; with an
		/// unrecognised scale it reads zero and a set is ignored.
		/// </summary>
		public decimal AlarmTemperature
		{
			get
			{
				switch (_temperatureScale)
				{
					case TemperatureScale.DegreeCelsius:
						return _alarmTemperature.Celsius;
					case TemperatureScale.DegreeFahrenheit:
						return _alarmTemperature.Fahrenheit;
					case TemperatureScale.Kelvin:
						return _alarmTemperature.Kelvin;
					default:
						return decimal.Zero;
				}
			}

			set
			{
				switch (_temperatureScale)
				{
					case TemperatureScale.DegreeCelsius:
						_alarmTemperature = Temperature.FromCelsius(value);
						break;
					case TemperatureScale.DegreeFahrenheit:
						_alarmTemperature = Temperature.FromFahrenheit(value);
						break;
					case TemperatureScale.Kelvin:
						_alarmTemperature = Temperature.FromKelvin(value);
						break;
				}

				NotifyOfPropertyChange(() => AlarmTemperature);
			}
		}

		/// <summary>
		/// Builds a new collection on every read, holding the display strings of the three
		/// supported scales in Celsius, Fahrenheit, Kelvin order.
		/// </summary>
		public ObservableCollection<string> TemperatureScaleList
		{
			get
			{
				return new ObservableCollection<string>
				{
					TemperatureScale.DegreeCelsius.Scale(),
					TemperatureScale.DegreeFahrenheit.Scale(),
					TemperatureScale.Kelvin.Scale()
				};
			}
		}

		public string AlarmTemperatureScale
		{
			get
			{
				switch (_temperatureScale)
				{
					case TemperatureScale.DegreeCelsius:
						return TemperatureScale.DegreeCelsius.Scale();
					case TemperatureScale.DegreeFahrenheit:
						return TemperatureScale.DegreeFahrenheit.Scale();
					case TemperatureScale.Kelvin:
						return TemperatureScale.Kelvin.Scale();
					default:
						return string.Empty;
				}
			}

			// A string matching none of the three scales leaves _temperatureScale unchanged but
			// still raises the notifications. Min, Max and AlarmTemperature are re-raised because
			// they are shown in the new unit while the stored temperature stays the same.
			set
			{
				if (value == TemperatureScale.DegreeCelsius.Scale())
				{
					_temperatureScale = TemperatureScale.DegreeCelsius;
				}
				else if (value == TemperatureScale.DegreeFahrenheit.Scale())
				{
					_temperatureScale = TemperatureScale.DegreeFahrenheit;
				}
				else if (value == TemperatureScale.Kelvin.Scale())
				{
					_temperatureScale = TemperatureScale.Kelvin;
				}

				NotifyOfPropertyChange(() => AlarmTemperatureScale);
				NotifyOfPropertyChange(() => AlarmTemperatureMin);
				NotifyOfPropertyChange(() => AlarmTemperatureMax);
				NotifyOfPropertyChange(() => AlarmTemperature);
			}
		}

		/// <summary>
		/// Lower bound taken from _minTemperature (40 °C), converted to the current scale and
		/// truncated to int, e.g. 104 in Fahrenheit and 313 in Kelvin (313.15 truncated).
		/// </summary>
		public int AlarmTemperatureMin
		{
			get
			{
				switch (_temperatureScale)
				{
					case TemperatureScale.DegreeCelsius:
						return (int)_minTemperature.Celsius;
					case TemperatureScale.DegreeFahrenheit:
						return (int)_minTemperature.Fahrenheit;
					case TemperatureScale.Kelvin:
						return (int)_minTemperature.Kelvin;
					default:
						return 0;
				}
			}
		}

		#region Validation

		/// <summary>
		/// Upper bound taken from the converter's per-scale maximum constants; 100 when the scale
		/// is none of the three.
		/// </summary>
		public int AlarmTemperatureMax
		{
			get
			{
				switch (_temperatureScale)
				{
					case TemperatureScale.DegreeCelsius:
						return Temperature.Converter.MaxADCelsius;
					case TemperatureScale.DegreeFahrenheit:
						return Temperature.Converter.MaxADFahrenheit;
					case TemperatureScale.Kelvin:
						return Temperature.Converter.MaxADKelvin;
					default:
						return 100;
				}
			}
		}

		/// <summary>
		/// This flag and the simple ones below raise a change notification only when the value
		/// actually differs.
		/// </summary>
		public bool UseAlarmTemperature
		{
			get
			{
				return _useAlarmTemperature;
			}
			set
			{
				if (_useAlarmTemperature != value)
				{
					_useAlarmTemperature = value;
					NotifyOfPropertyChange(() => UseAlarmTemperature);
				}
			}
		}

		/// <summary>
		/// GetData passes this to the device by casting between the get-response and set-request
		/// enum types, so those two enums must share underlying values.
		/// </summary>
		public AlphaScoutGetSettingsResponse.CalcPressurePoint PressurePoint
		{
			get
			{
				return _calcPressurePoint;
			}
			set
			{
				if (_calcPressurePoint != value)
				{
					_calcPressurePoint = value;
					NotifyOfPropertyChange(() => PressurePoint);
				}
			}
		}

		public AlphaScoutGetSettingsResponse.LastingTime LastingTime
		{
			get
			{
				return _lastingTime;
			}
			set
			{
				if (_lastingTime != value)
				{
					_lastingTime = value;
					NotifyOfPropertyChange(() => LastingTime);
				}
			}
		}

		public bool IsAutoSleepEnabled
		{
			get
			{
				return _isAutoSleepEnabled;
			}
			set
			{
				if (_isAutoSleepEnabled != value)
				{
					_isAutoSleepEnabled = value;
					NotifyOfPropertyChange(() => IsAutoSleepEnabled);
				}
			}
		}

		public bool IsDefaultDisplay
		{
			get
			{
				return _isDefaultDisplay;
			}
			set
			{
				if (_isDefaultDisplay != value)
				{
					_isDefaultDisplay = value;
					NotifyOfPropertyChange(() => IsDefaultDisplay);
				}
			}
		}

		public bool IsPairingTagRequired
		{
			get
			{
				return _isPairingTagRequired;
			}
			set
			{
				if(_isPairingTagRequired != value)
				{
					_isPairingTagRequired = value;
					NotifyOfPropertyChange(()=>IsPairingTagRequired);
				}
			}
		}

		#endregion



		private readonly Temperature _minTemperature = Temperature.FromCelsius(40);
		/// <summary>
		/// Lets the indexer return null for its first call ever; nothing sets it back to true.
		/// </summary>
		private bool _isFirstValidation = true;

		/// <summary>
		/// The order of steps matters. Reset loads factory settings while both scale fields still
		/// hold their default enum values; only afterwards are the scales replaced from global
		/// settings, with no change notifications. InitializeValidation runs last, once the device
		/// type is known.
		/// </summary>
		public AlphaLinkSettingsViewModel(TagWriterDevice deviceType)
		{
			_deviceType = deviceType;
			Reset();


			_temperatureScale =IoC.Get<IGlobalSettingMapper>().TemperatureScale;
			_alarmPressureScale= IoC.Get<IGlobalSettingMapper>().PressureScale;

			_canChangeDefaultDisplay = true;
			_canChangePairingMode = true;
			

			InitializeValidation();
		}



		/// <summary>
		/// Print and export open the same report dialog and differ only in its third argument; the
		/// dialog's BeforeReportAction then calls back into EditViewModelOnBeforeReportAction.
		/// </summary>
		public void PrintSettings()
		{
			EditViewModel = new SelectReportDialogViewModel(this, ReportType.AlphaLink, false);
		}

		public void ExportSettings()
		{
			EditViewModel = new SelectReportDialogViewModel(this, ReportType.AlphaLink, true);
		}

		/// <summary>
		/// Disposes the validation helper, if there is one, before the base class cleanup.
		/// </summary>
		public override void Dispose(bool disposing, bool disposed)
		{
			TypeExtensions.SafeDispose(ref _validation);
			base.Dispose(disposing, disposed);
		}

		/// <summary>
		/// Sends a new get-settings request, with no fields set, through the base class.
		/// </summary>
		public void Read()
		{
			SendData(new AlphaScoutGetSettingsRequest());
		}

		/// <summary>
		/// Takes a snapshot of the current values via GetData, which may first overwrite the clock
		/// with the PC time.
		/// </summary>
		public void Write()
		{
			var request = GetData();
			SendData(request);
		}

		/// <summary>
		/// Chooses M7 factory settings for the FireHawkM7Writer and scout factory settings
		/// otherwise, and lets the ISettings store fill that object. It is then applied through the
		/// private SetData overload, which C# picks over SetData(object) because the static type is
		/// AlphaScoutSettings.
		/// </summary>
		public void Reset()
		{
			AlphaScoutSettings settings = _deviceType != TagWriterDevice.FireHawkM7Writer ? (AlphaScoutSettings)new ScoutFactorySettings() : new M7FactorySettings();

			IoC.Get<ISettings>().Read(settings);
			SetData(settings);
		}

		/// <summary>
		/// For the FireHawkM7Writer only five fields are filled, and an enabled temperature alarm
		/// is stored as the AD value of a fixed 71 °C rather than the edited temperature.
		/// </summary>
		public void SaveDefault()
		{
			AlphaScoutSettings settings = _deviceType != TagWriterDevice.FireHawkM7Writer ? (AlphaScoutSettings)new M7DefaultSettings() : new ScoutDefaultSettings();

			if (_deviceType == TagWriterDevice.FireHawkM7Writer)
			{
				// Calc-to-zero is stored as 0 and any other point as 170; SetData later reads any
				// nonzero value back as CalcToLowPressureSetPoint.
				settings.CalculatePressure = PressurePoint == AlphaScoutGetSettingsResponse.CalcPressurePoint.CalcToZeroPSI ? 0 : 170;
				settings.LastingTime = LastingTime == AlphaScoutGetSettingsResponse.LastingTime.Forever;
				settings.TemperatureAlarm = UseAlarmTemperature ? Temperature.FromCelsius(71).AD : 0;
				settings.SetTimeFromPC = SetTimeFromPC;
				settings.CylinderType = CylinderType;
			}
			else
			{
				settings.AutoSleep = IsAutoSleepEnabled;
				settings.CalculatePressure = PressurePoint == AlphaScoutGetSettingsResponse.CalcPressurePoint.CalcToZeroPSI ? 0 : 170;
				// Levels are stored as whole bar whatever the display scale, truncated by the int
				// cast, e.g. 150.9 bar is saved as 150.
				settings.HighLevel = (int)_alarmTop.Bar;
				settings.MediumLevel = (int)_alarmMiddle.Bar;
				settings.LowLevel = (int)_alarmBottom.Bar;
				settings.LastingTime = LastingTime == AlphaScoutGetSettingsResponse.LastingTime.Forever;
				settings.Pairing = IsPairingTagRequired;
				settings.DefaultDisplay = IsDefaultDisplay;
				settings.TemperatureAlarm = UseAlarmTemperature ? _alarmTemperature.AD : 0;
				settings.SetTimeFromPC = SetTimeFromPC;
			}

			IoC.Get<ISettings>().Write(settings);
		}

		/// <summary>
		/// Fills a defaults object from the ISettings store and applies it the same way Reset does.
		/// </summary>
		public void LoadDefault()
		{
			AlphaScoutSettings settings = _deviceType != TagWriterDevice.FireHawkM7Writer ? (AlphaScoutSettings)new M7DefaultSettings() : new ScoutDefaultSettings();

			IoC.Get<ISettings>().Read(settings);
			SetData(settings);
		}


		/// <summary>
		/// Accepts either a device get-settings response or a stored AlphaScoutSettings object.
		/// Pressure and temperature values are assigned to the fields directly, so the level
		/// setters' clamping cascade does not run on loaded values, and their notifications are
		/// raised by hand.
		/// </summary>
		public override void SetData(object messageData)
		{
			var requestMsg = messageData as AlphaScoutGetSettingsResponse;

			if (requestMsg != null)
			{
				IsAutoSleepEnabled = requestMsg.auto_sleep;
				PressurePoint = requestMsg.calc_pressure_point;
				_alarmTop = Pressure.FromBar(requestMsg.high_level);
				_alarmMiddle = Pressure.FromBar(requestMsg.medium_level);
				_alarmBottom = Pressure.FromBar(requestMsg.low_level);
				NotifyOfPropertyChange(() => AlarmTop);
				NotifyOfPropertyChange(() => AlarmMiddle);
				NotifyOfPropertyChange(() => AlarmBottom);
				LastingTime = requestMsg.lasting_time;
				IsPairingTagRequired = requestMsg.pairing;
				IsDefaultDisplay = requestMsg.standard_display;
				_alarmTemperature = Temperature.FromAD(requestMsg.temp_level);
				NotifyOfPropertyChange(() => AlarmTemperature);
				// A zero AD level doubles as the alarm-off marker, so any nonzero level switches
				// the alarm on.
				UseAlarmTemperature = requestMsg.temp_level != 0;
				_cylinderType = requestMsg.cylinder_type;
				NotifyOfPropertyChange(() => CylinderType);
			}
			else
			{

				var requestMessage = messageData as AlphaScoutSettings;

				if (requestMessage is M7FactorySettings || requestMessage is M7DefaultSettings)
				{
					PressurePoint = requestMessage.CalculatePressure == 0 ? AlphaScoutGetSettingsResponse.CalcPressurePoint.CalcToZeroPSI : AlphaScoutGetSettingsResponse.CalcPressurePoint.CalcToLowPressureSetPoint;
					LastingTime = requestMessage.LastingTime ? AlphaScoutGetSettingsResponse.LastingTime.Forever : AlphaScoutGetSettingsResponse.LastingTime.Delete;
					_alarmTemperature = Temperature.FromAD(requestMessage.TemperatureAlarm);
					NotifyOfPropertyChange(() => AlarmTemperature);
					UseAlarmTemperature = requestMessage.TemperatureAlarm != 0;
					requestMessage.SetTimeFromPC = SetTimeFromPC;
					requestMessage.CylinderType = CylinderType;
				}
				else
				{
					IsAutoSleepEnabled = requestMessage.AutoSleep;
					PressurePoint = requestMessage.CalculatePressure == 0 ? AlphaScoutGetSettingsResponse.CalcPressurePoint.CalcToZeroPSI : AlphaScoutGetSettingsResponse.CalcPressurePoint.CalcToLowPressureSetPoint;
					_alarmTop = Pressure.FromBar(requestMessage.HighLevel);
					_alarmMiddle = Pressure.FromBar(requestMessage.MediumLevel);
					_alarmBottom = Pressure.FromBar(requestMessage.LowLevel);
					NotifyOfPropertyChange(() => AlarmTop);
					NotifyOfPropertyChange(() => AlarmMiddle);
					NotifyOfPropertyChange(() => AlarmBottom);
					LastingTime = requestMessage.LastingTime ? AlphaScoutGetSettingsResponse.LastingTime.Forever : AlphaScoutGetSettingsResponse.LastingTime.Delete;
					IsPairingTagRequired = requestMessage.Pairing;
					IsDefaultDisplay = requestMessage.DefaultDisplay;
					_alarmTemperature = Temperature.FromAD(requestMessage.TemperatureAlarm);
					NotifyOfPropertyChange(() => AlarmTemperature);
					SetTimeFromPC = requestMessage.SetTimeFromPC;
					UseAlarmTemperature = requestMessage.TemperatureAlarm != 0;
				}
			}


			// An empty property name tells bindings that every property changed, so the whole view
			// refreshes after the individual notifications.
			this.NotifyOfPropertyChange(string.Empty);
		}

		/// <summary>
		/// With SetTimeFromPC on, the chained assignment sets SystemDate and then SystemTime from
		/// the same current time, so the clock becomes the PC's current time with the seconds
		/// dropped.
		/// </summary>
		public override object GetData()
		{
			if (SetTimeFromPC)
			{
				SystemTime = SystemDate = DateTime.Now;
			}

			// The byte casts truncate the levels to whole bar. The calc point, lasting time and
			// cylinder type are converted by enum casts, and a disabled temperature alarm is sent
			// as level 0.
			return new AlphaScoutSetSettingsRequest
			{
				auto_sleep = IsAutoSleepEnabled ? AlphaScoutSetSettingsRequest.AutoSleep.Minutes : AlphaScoutSetSettingsRequest.AutoSleep.Off,
				calc_pressure_point = (AlphaScoutSetSettingsRequest.CalcPressurePoint)PressurePoint,
				high_level = (byte)_alarmTop.Bar,
				medium_level = (byte)_alarmMiddle.Bar,
				low_level = (byte)_alarmBottom.Bar,
				lasting_time = (AlphaScoutSetSettingsRequest.LastingTime)LastingTime,
				pairing = IsPairingTagRequired ? AlphaScoutSetSettingsRequest.Pairing.TagRequired : AlphaScoutSetSettingsRequest.Pairing.OpenParing,
				default_display = IsDefaultDisplay ? AlphaScoutSetSettingsRequest.DefaultDisplay.RemainingTime : AlphaScoutSetSettingsRequest.DefaultDisplay.CurrentPressure,
				temp_level = UseAlarmTemperature ? _alarmTemperature.AD : 0,
				RealTimeClock = _systemDateTime,
				cylinder_type = (AlphaScoutSetSettingsRequest.CylinderType)_cylinderType
			};
		}

		/// <summary>
		/// Applies a stored settings object for any device type. Unlike the override it never
		/// touches the cylinder type, and it assigns SetTimeFromPC, which also resets the clock to
		/// the current time.
		/// </summary>
		private void SetData(AlphaScoutSettings settings)
		{
			IsAutoSleepEnabled = settings.AutoSleep;
			PressurePoint = settings.CalculatePressure == 0 ? AlphaScoutGetSettingsResponse.CalcPressurePoint.CalcToZeroPSI : AlphaScoutGetSettingsResponse.CalcPressurePoint.CalcToLowPressureSetPoint;
			_alarmTop = Pressure.FromBar(settings.HighLevel);
			_alarmMiddle = Pressure.FromBar(settings.MediumLevel);
			_alarmBottom = Pressure.FromBar(settings.LowLevel);
			NotifyOfPropertyChange(() => AlarmTop);
			NotifyOfPropertyChange(() => AlarmMiddle);
			NotifyOfPropertyChange(() => AlarmBottom);
			LastingTime = settings.LastingTime ? AlphaScoutGetSettingsResponse.LastingTime.Forever : AlphaScoutGetSettingsResponse.LastingTime.Delete;
			IsPairingTagRequired = settings.Pairing;
			IsDefaultDisplay = settings.DefaultDisplay;
			_alarmTemperature = Temperature.FromAD(settings.TemperatureAlarm);
			NotifyOfPropertyChange(() => AlarmTemperature);
			SetTimeFromPC = settings.SetTimeFromPC;
			UseAlarmTemperature = settings.TemperatureAlarm != 0;
		}

		#region Validation


		public AlphaScoutDeviceDataResponse DeviceData { get; set; }

		/// <summary>
		/// Registers ordering checks for the three alarm levels only when the device is not the
		/// FireHawkM7Writer; otherwise no validator exists.
		/// </summary>
		private void InitializeValidation()
		{
			if (_deviceType != TagWriterDevice.FireHawkM7Writer)
			{
				_validation = this.WithValidations()
					.ValidateWithCallback(() => AlarmTop, ValidateAlarmSliderTop)
					.ValidateWithCallback(() => AlarmMiddle, ValidateAlarmSliderMiddle)
					.ValidateWithCallback(() => AlarmBottom, ValidateAlarmSliderBottom);
			}
		}

		/// <summary>
		/// Ignores its argument and checks the current stored levels. It returns the resource
		/// message when bottom is not strictly below both middle and top, and an empty string when
		/// the order holds.
		/// </summary>
		public string ValidateAlarmSliderBottom(long value)
		{
			if (AlarmBottom >= AlarmMiddle)
			{
				return Properties.Resources.AlphaLinkSettingsBottomSlider;
			}

			if (AlarmBottom >= AlarmTop)
			{
				return Properties.Resources.AlphaLinkSettingsBottomSlider;
			}

			return string.Empty;
		}

		/// <summary>
		/// Same pattern for the middle level, which must lie strictly between bottom and top.
		/// </summary>
		public string ValidateAlarmSliderMiddle(long value)
		{
			if (AlarmMiddle >= AlarmTop)
			{
				return Properties.Resources.AlphaLinkSettingsMiddleSlider;
			}

			if (AlarmMiddle <= AlarmBottom)
			{
				return Properties.Resources.AlphaLinkSettingsMiddleSlider;
			}

			return string.Empty;
		}

		/// <summary>
		/// Same pattern for the top level, which must lie strictly above both middle and bottom.
		/// </summary>
		public string ValidateAlarmSliderTop(long value)
		{
			if (AlarmTop <= AlarmMiddle)
			{
				return Properties.Resources.AlphaLinkSettingsTopSlider;
			}

			if (AlarmTop <= AlarmBottom)
			{
				return Properties.Resources.AlphaLinkSettingsTopSlider;
			}

			return string.Empty;
		}

		#endregion

		#region IDataErrorInfo Members

		/// <summary>
		///     Gets an error message indicating what is wrong with this object.
		/// </summary>
		/// <returns>
		///     An error message indicating what is wrong with this object. The default is an empty string ("").
		/// </returns>
		public string Error
		{
			// Re-runs every registered check on each read and returns all messages as one string,
			// or null when no validator exists.
			get
			{
				if (_validation == null)
				{
					return null;
				}

				_validation.Validate();
				return _validation.GetErrorsAsString();
			}
		}

		/// <summary>
		/// Has no setter, so the alarm level properties never have to re-notify for a pressure
		/// scale change after construction.
		/// </summary>
		public PressureScale AlarmPressureScale
		{
			get
			{
				return _alarmPressureScale;
			}
		}

		/// <summary>
		///     Gets the error message for the property with the given name.
		/// </summary>
		/// <returns>
		///     The error message for the property. The default is an empty string ("").
		/// </returns>
		/// <param name="columnName">The name of the property whose error message to get. </param>
		public string this[string columnName]
		{
			// An empty or whitespace name validates the whole object through Error; otherwise only
			// the named property is validated. The very first call returns null whatever it found,
			// so the first binding pass shows no error.
			get
			{
				string result = null;

				if (string.IsNullOrWhiteSpace(columnName))
				{
					result = Error;
				}
				else if (_validation != null)
				{
					_validation.Validate(columnName);
					result = _validation.GetErrorsAsString(columnName);
				}

				if (_isFirstValidation)
				{
					_isFirstValidation = false;
					return null;
				}

				return result;
			}
		}

		#endregion
	}
}

using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
  /// <summary>
  /// Ermöglicht die Abfrage eines <see cref="TelemetryCylinderViewModel"/>,
  /// ob die aktuellen Daten eine Warnung oder eine Alarmierung triggern.
  ///
  /// Grundlage hierfür ist die EN-Norm.
  /// </summary>
  internal class PressureAlarmComplianceEn : IPressureAlarmCalculator
  {
    private readonly Pressure _lowPressureThreshold;
    private readonly Pressure _middlePressureThreshold;

    /// <summary>
    /// Standardkonstruktor
    /// </summary>
    public PressureAlarmComplianceEn()
    {
      var globalSettingMapper = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>();
      _lowPressureThreshold = Pressure.FromBar(globalSettingMapper.TelemetryLowPressureThreshold);
      _middlePressureThreshold = Pressure.FromBar(globalSettingMapper.TelemetryMiddlePressureThreshold);
    }

    /// <see cref="IPressureAlarmCalculator.GetPressureAlarm"/>
    public PressureAlarm GetPressureAlarm(IPressure currentPressure, IPressure maxPressure)
    {
      // Thresholds are configured in bar but compared in psi. At or above the middle threshold
      // there is no alert; between low and middle a warning; below low an alarm.
      if (currentPressure.Psi >= _middlePressureThreshold.Psi)
      {
        return PressureAlarm.None;
      }

      if (currentPressure.Psi >= _lowPressureThreshold.Psi)
      {
        return PressureAlarm.Warning;
      }

      return PressureAlarm.Alarm;
    }
  }
}

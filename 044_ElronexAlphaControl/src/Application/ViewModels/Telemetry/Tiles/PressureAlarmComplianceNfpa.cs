/*
 * Sorts a cylinder reading into none, warning or alarm by comparing current psi with limits
 * derived from its maximum pressure. The constructor reads the configured threshold mode once;
 * GetPressureAlarm checks the no-alarm level first, then picks the warning cutoff by mode and by
 * maximum-pressure band.
 */
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
  /// <summary>
  /// Ermöglicht die Abfrage eines <see cref="TelemetryCylinderViewModel"/>,
  /// ob die aktuellen Daten eine Warnung oder eine Alarmierung triggern.
  ///
  /// Grundlage hierfür ist die NFPA-Norm.
  /// </summary>
  internal class PressureAlarmComplianceNfpa : IPressureAlarmCalculator
  {
    /// <summary>
    /// Fraction of maximum pressure at or above which no alarm is raised; with a 4500 psi maximum
    /// that level is 2245.5 psi.
    /// </summary>
    private const double MultiplierPressureThresholdNfpaAlarmNone = 0.499;
    private const double MultiplierPressureThresholdNfpaAlarmHigh = 0.3495;

    /// <summary>
    /// Read only in the constructor, so a changed setting takes effect only in a new instance.
    /// </summary>
    private readonly PressureThresholdNfpaAlarm _pressureThresholdNfpaAlarm;

    /// <summary>
    /// Standardkonstruktor
    /// </summary>
    public PressureAlarmComplianceNfpa()
    {
      var globalSettingMapper = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>();
      _pressureThresholdNfpaAlarm = globalSettingMapper.PressureThresholdNfpaAlarm;
    }

    /// <see cref="IPressureAlarmCalculator.GetPressureAlarm"/>
    public PressureAlarm GetPressureAlarm(IPressure currentPressure, IPressure maxPressure)
    {
      if (currentPressure.Psi >= maxPressure.Psi * MultiplierPressureThresholdNfpaAlarmNone)
      {
        return PressureAlarm.None;
      }

      // In Low mode the warning cutoff scales with the maximum pressure instead of using the fixed
      // band values below.
      if (_pressureThresholdNfpaAlarm == PressureThresholdNfpaAlarm.Low)
      {
        if (currentPressure.Psi >= maxPressure.Psi * Cylinder.AlarmFactorNonCompliant)
        {
          return PressureAlarm.Warning;
        }

        return PressureAlarm.Alarm;
      }

      // Bands run from the highest maximum down and the first match wins; a 4500 psi maximum skips
      // this branch and uses the 4500 cutoff.
      if (maxPressure.Psi > 5400d)
      {
        if (currentPressure.Psi >= Cylinder.PressureThresholdNfpaAlarmPsi5500)
        {
          return PressureAlarm.Warning;
        }

        return PressureAlarm.Alarm;
      }

      if (maxPressure.Psi > 3300d)
      {
        if (currentPressure.Psi >= Cylinder.PressureThresholdNfpaAlarmPsi4500)
        {
          return PressureAlarm.Warning;
        }

        return PressureAlarm.Alarm;
      }

      if (maxPressure.Psi > 2500d)
      {
        if (currentPressure.Psi >= Cylinder.PressureThresholdNfpaAlarmPsi3000)
        {
          return PressureAlarm.Warning;
        }

        return PressureAlarm.Alarm;
      }

      // Maximum pressures of 2500 psi or less fall through to this last band.
      if (currentPressure.Psi >= Cylinder.PressureThresholdNfpaAlarmPsi2216)
      {
        return PressureAlarm.Warning;
      }

      return PressureAlarm.Alarm;
    }
  }
}

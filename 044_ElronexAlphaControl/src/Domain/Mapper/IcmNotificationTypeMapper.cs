/*
 * Maps each handheld notification type to the fixed Guid of its matching database record, as an
 * extension method on IcmNotificationType.
 */
using System;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;

namespace Elronex.AlphaControl.Domain.Mapper
{
  public static class IcmNotificationTypeMapper
  {
    public static Guid GetIdOfDatabaseRecord(this IcmNotificationType notificationType)
    {
      switch (notificationType)
      {
        // The Guids are not in enum order. Each case pairs one type with one fixed Guid, and all
        // seven Guids differ.
        case IcmNotificationType.LowBatteryAlarm:
          return new Guid("00000000-0000-0000-0000-000000000005");
        case IcmNotificationType.TemperatureAlarm:
          return new Guid("00000000-0000-0000-0000-000000000004");
        case IcmNotificationType.RadioLinkLost:
          return new Guid("00000000-0000-0000-0000-000000000006");
        case IcmNotificationType.LackOfMotionAlarm:
          return new Guid("00000000-0000-0000-0000-000000000001");
        case IcmNotificationType.ManualAlarm:
          return new Guid("00000000-0000-0000-0000-000000000002");
        case IcmNotificationType.PressureAlarm:
          return new Guid("00000000-0000-0000-0000-000000000003");
        case IcmNotificationType.RemainingTimeAlarm:
          return new Guid("00000000-0000-0000-0000-000000000007");
        // A type that is not listed, including any new enum member, throws
        // ArgumentOutOfRangeException instead of returning an empty Guid.
        default:
          throw new ArgumentOutOfRangeException(nameof(notificationType));
      }
    }
  }
}

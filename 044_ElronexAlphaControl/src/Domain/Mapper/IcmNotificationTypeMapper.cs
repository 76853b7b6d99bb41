using System;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;

namespace Elronex.AlphaControl.Domain.Mapper
{
  /// <summary>
  /// Maps each notification type to the fixed ID of its database record. These IDs must match the
  /// rows already stored, so an existing mapping must never be renumbered.
  /// </summary>
  public static class IcmNotificationTypeMapper
  {
    public static Guid GetIdOfDatabaseRecord(this IcmNotificationType notificationType)
    {
      switch (notificationType)
      {
        case IcmNotificationType.DisableSensor:
          return new Guid("00000000-0000-0000-0000-000000000005");
        case IcmNotificationType.EnableSensor:
          return new Guid("00000000-0000-0000-0000-000000000004");
        case IcmNotificationType.EventRequested:
          return new Guid("00000000-0000-0000-0000-000000000006");
        case IcmNotificationType.RecordedEvent:
          return new Guid("00000000-0000-0000-0000-000000000001");
        case IcmNotificationType.Status:
          return new Guid("00000000-0000-0000-0000-000000000002");
        case IcmNotificationType.Telemetry:
          return new Guid("00000000-0000-0000-0000-000000000003");
        case IcmNotificationType.SupportDetectionSoftware:
          return new Guid("00000000-0000-0000-0000-000000000007");
        default:
          // A new enum member with no row here throws instead of mapping to a wrong record.
          throw new ArgumentOutOfRangeException(nameof(notificationType));
      }
    }
  }
}

/*
 * Base-station notification that adds a notification type to the shared notification fields and
 * converts the whole record to and from TelemetryStateBaseNotification.
 */
using Elronex.AlphaService.Messages.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using System;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
	public class BaseStationNotification : NotificationBase, IBaseStationNotification
	{
		#region Properties
		public BaseStationNotificationType NotificationType { get; set; }
		#endregion

		#region ProtoBuf
		public TelemetryStateBaseNotification ToProtoBuf()
		{
			var protoBuf = new TelemetryStateBaseNotification
			{
				guid = Id.ToByteArray(),
				created_at = CreatedAt.ToProtoBuf(),
				severity = (TelemetryNotificationSeverity)Severity,
				confirmed_at = ConfirmedAt.ToProtoBuf(),
				confirmed_by = ConfirmedBy == null ? null : ConfirmedBy.ToProtoBuf(),
				notification_type = (TelemetryStateBaseNotificationType)NotificationType,
			};
			return protoBuf;
		}
		public void FromProtoBuf(TelemetryStateBaseNotification protoBuf)
		{
			// new Guid(byte[]) requires exactly 16 bytes, so any other length throws before the
			// remaining fields are read.
			_id = new Guid(protoBuf.guid);
			CreatedAt = protoBuf.created_at.ToDateTime();
			// Enums are converted by numeric value, so the local and message enums must keep
			// matching numbering.
			Severity = (Devices.Severity)protoBuf.severity;
			NotificationType = (BaseStationNotificationType)protoBuf.notification_type;
			ConfirmedAt = protoBuf.confirmed_at.ToNullableDateTime();
			NotificationConfirmer confirmer = null;
			if (protoBuf.confirmed_by != null)
			{
				confirmer = new NotificationConfirmer();
				confirmer.FromProtoBuf(protoBuf.confirmed_by);
			}
			ConfirmedBy = confirmer;
		}
		#endregion
	}
}

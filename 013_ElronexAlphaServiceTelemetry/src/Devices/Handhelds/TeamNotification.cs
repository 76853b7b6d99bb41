/*
 * Converts a team notification to and from its TelemetryStateTeamNotification protobuf message,
 * carrying the notification's own data and an optional team. It uses the same loading rules as
 * IcmNotification: nested objects are reused when present, created when missing and cleared when
 * absent.
 */
namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
    using System;
    using Messages;
    using Helper;

    using Elronex.AlphaService.Messages.Helper;

    /// <summary>
    /// Represents a team notification.
    /// </summary>
    public class TeamNotification : NotificationBase, ITeamNotification
    {
        public TeamNotificationType NotificationType { get; set; }

        public ITeam Team { get; set; }

        #region proto buf

        public TelemetryStateTeamNotification ToProtoBuf()
        {
            return new TelemetryStateTeamNotification
            {
                guid = Id.ToByteArray(),
                created_at = CreatedAt.ToProtoBuf(),
                severity = (TelemetryNotificationSeverity)Severity,
                confirmed_at = ConfirmedAt.ToProtoBuf(),
                confirmed_by = ConfirmedBy == null ? null : ConfirmedBy.ToProtoBuf(),
                notification_type = (TelemetryStateTeamNotificationType)NotificationType,
                team = Team == null ? null : Team.ToProtoBuf()
            };
        }

        public void FromProtoBuf(TelemetryStateTeamNotification protoBuf)
        {
            // Guid(byte[]) needs a 16-byte array, matching what Guid.ToByteArray writes in
            // ToProtoBuf.
            _id = new Guid(protoBuf.guid);
            CreatedAt = protoBuf.created_at.ToDateTime();
            Severity = (Severity)protoBuf.severity;
            NotificationType = (TeamNotificationType)protoBuf.notification_type;
            ConfirmedAt = protoBuf.confirmed_at.ToNullableDateTime();
            // A missing confirmed_by clears ConfirmedBy. A present one updates the current
            // confirmer, or a new NotificationConfirmer if there is none. Team is handled the same
            // way just below.
            var confirmedBy = (protoBuf.confirmed_by == null) ? null : ConfirmedBy ?? new NotificationConfirmer();
            if (confirmedBy != null)
            {
                confirmedBy.FromProtoBuf(protoBuf.confirmed_by);
            }

            ConfirmedBy = confirmedBy;
            ITeam team = (protoBuf.team == null) ? null : Team ?? new Team();
            if (team != null)
            {
                team.FromProtoBuf(protoBuf.team);
            }

            Team = team;
        }

        #endregion
    }
}

/*
 * Converts an ICM notification to and from its TelemetryStateIcmNotification protobuf message. The
 * message carries the notification's own data, an optional team and the affected ICM, which is
 * either a virtual ICM or an AlphaScout. When loading, nested objects that already exist are
 * reused and overwritten where the message has them. They are created when missing and set to null
 * when the message leaves them out.
 */
namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
    using System;

    using Messages;
    using Helper;

    using Elronex.AlphaService.Messages.Helper;

    /// <summary>
    /// Represents an ICM notification.
    /// </summary>
    public class IcmNotification : NotificationBase, IIcmNotification
    {
        /// <summary>
        /// The notification type is a plain field, with no lock and no change notification.
        /// </summary>
        private IcmNotificationType notificationType;

        public IcmNotificationType NotificationType
        {
            get
            {
                return notificationType;
            }
            set
            {
                notificationType = value;
            }
        }

        public ITeam Team { get; set; }

        public IIcm Icm { get; set; }

        #region proto buf

        public TelemetryStateIcmNotification ToProtoBuf()
        {
            // The ICM goes into virtual_icm if it implements IVirtualIcm, or into alpha_scout if
            // it implements IAlphaScout. Any other ICM type leaves both fields null.
            return new TelemetryStateIcmNotification
            {
                guid = Id.ToByteArray(),
                created_at = CreatedAt.ToProtoBuf(),
                severity = (TelemetryNotificationSeverity)Severity,
                confirmed_at = ConfirmedAt.ToProtoBuf(),
                confirmed_by = ConfirmedBy == null ? null : ConfirmedBy.ToProtoBuf(),
                notification_type = (TelemetryStateIcmNotificationType)NotificationType,
                team = Team == null ? null : Team.ToProtoBuf(),
                virtual_icm = Icm is IVirtualIcm ? (Icm as IVirtualIcm).ToProtoBuf() : null,
                alpha_scout = Icm is IAlphaScout ? (Icm as IAlphaScout).ToProtoBuf() : null
            };
        }

        public void FromProtoBuf(TelemetryStateIcmNotification protoBuf)
        {
            // The id is written to the inherited field directly. new Guid(byte[]) needs exactly 16
            // bytes, which Guid.ToByteArray produces in ToProtoBuf.
            _id = new Guid(protoBuf.guid);
            CreatedAt = protoBuf.created_at.ToDateTime();
            Severity = (Severity)protoBuf.severity;
            NotificationType = (IcmNotificationType)protoBuf.notification_type;
            ConfirmedAt = protoBuf.confirmed_at.ToNullableDateTime();
            // If confirmed_by is missing, the result is null. If it is present, the current
            // ConfirmedBy object is reused when there is one, otherwise a new
            // NotificationConfirmer is created and then loaded. The Team step below follows the
            // same pattern.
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

            IVirtualIcm virtualIcm = (protoBuf.virtual_icm == null) ? null : (Icm as IVirtualIcm ?? new VirtualIcm());
            if (virtualIcm != null)
            {
                virtualIcm.FromProtoBuf(protoBuf.virtual_icm);
            }

            // The current Icm is reused only if it already has the matching type. For example, if
            // an alpha_scout arrives while Icm holds a VirtualIcm, a new AlphaScout is built.
            IAlphaScout alphaScout = (protoBuf.alpha_scout == null) ? null : (Icm as IAlphaScout ?? new AlphaScout());
            if (alphaScout != null)
            {
                alphaScout.FromProtoBuf(protoBuf.alpha_scout);
            }

            // If both ICM fields are present, the virtual ICM wins. If neither is present, Icm
            // becomes null.
            Icm = (virtualIcm as IIcm ?? alphaScout);
        }

        #endregion
    }
}

using Elronex.AlphaService.Telemetry.Enums;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Helper;
using ProtoBuf;
using Elronex.AlphaService.Messages.Helper;
using System;
namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
    /// <summary>
    /// Generic interface for an altair notification container. Contains data which is necessary to create 
    /// an notification in App.
    /// </summary>
    public class AltairNotification : NotificationBase, IAltairNotification, IProtoBuf<TelemetryStateAltairNotification>
    {
        #region Constructors and Properties

        /// <summary>
        /// Gets or sets the type of the notification.
        /// </summary>
        /// <value>
        /// The type of the notification.
        /// </value>
        public AltairNotificationType NotificationType { get; set; }

        /// <summary>
        /// Gets or sets the team where this notification is created (if any).
        /// </summary>
        /// <value>The team.</value>
        public ITeam Team { get; set; }

        /// <summary>
        /// Gets or sets the ICM where this notification is created.
        /// </summary>
        /// <value>The ICM.</value>
        public IIcm Icm { get; set; }

        /// <summary>
        /// Get or sets the sensor where this notification is created.
        /// </summary>
        /// <value>The sensor.</value>
        public IAltairSensor Sensor { get; set; }

        #region Public methods

        public TelemetryStateAltairNotification ToProtoBuf()
        {
            return new TelemetryStateAltairNotification()
                   {
                       guid = this.Id.ToByteArray(),
                       created_at = this.CreatedAt.ToProtoBuf(),
                       severity = (TelemetryNotificationSeverity)this.Severity, 
                       confirmed_at = this.ConfirmedAt.ToProtoBuf(),
                       confirmed_by = this.ConfirmedBy == null ? null : this.ConfirmedBy.ToProtoBuf(),
                       notification_type = (TelemetryStateAltairNotificationType)this.NotificationType,
                       team = this.Team == null ? null : this.Team.ToProtoBuf(),
                       alpha_scout = this.Icm is Devices.Handhelds.IAlphaScout ? (this.Icm as Devices.Handhelds.IAlphaScout).ToProtoBuf() : null,
                       sensor = Sensor == null ? null : (TelemetryStateAltair.TelemetryStateAltairSensor)Sensor.ToProtoBuf()
                   };
        }

        public void FromProtoBuf(TelemetryStateAltairNotification protoBuf)
        {
            // The Guid constructor throws if the message's guid is not exactly 16 bytes.
            _id = new Guid(protoBuf.guid);
            this.CreatedAt = protoBuf.created_at.ToDateTime();
            this.Severity = (Severity)protoBuf.severity;
            // A notification type that cannot be converted falls back to Unknown instead of
            // aborting the whole update.
            try
            {
                this.NotificationType = (AltairNotificationType)protoBuf.notification_type;
            }
            catch (Exception)
            {
                this.NotificationType = AltairNotificationType.Unknown;
            }
            this.ConfirmedAt = protoBuf.confirmed_at.ToNullableDateTime();
            // An existing confirmer, team, ICM and sensor are reused and refilled when present,
            // and set to null when the message leaves them out. This keeps references held
            // elsewhere valid.
            var confirmer = protoBuf.confirmed_by != null ? this.ConfirmedBy ?? new NotificationConfirmer() : null;
            if (confirmer != null)
                confirmer.FromProtoBuf(protoBuf.confirmed_by);
            this.ConfirmedBy = confirmer;
            var team = protoBuf.team != null ? this.Team ?? new Team() : null;
            if (team != null)
                team.FromProtoBuf(protoBuf.team);
            this.Team = team;
            // Only an ICM that is an IAlphaScout is reused; any other ICM type is replaced with a
            // new AlphaScout.
            var icm = protoBuf.alpha_scout != null ? this.Icm as Devices.Handhelds.IAlphaScout ?? new Devices.Handhelds.AlphaScout() : null;
            if (icm != null)
                icm.FromProtoBuf(protoBuf.alpha_scout);
            this.Icm = icm;
            var sensor = protoBuf.sensor != null ? this.Sensor ?? new AltairSensor() : null;
            if (sensor != null)
                sensor.FromProtoBuf(protoBuf.sensor);
            this.Sensor= sensor;
        }
        #endregion
        #endregion
    }
}

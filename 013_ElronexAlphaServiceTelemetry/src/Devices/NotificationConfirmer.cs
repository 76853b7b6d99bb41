/*
 * Holds a Guid and two name strings behind the base class read lock and copies them to and from
 * the TelemetryNotificationConfirmer protobuf message. Getters read each field under ReadLock, and
 * setters go through SetPropertyIfChanged. ToProtoBuf reads through the public properties, and
 * FromProtoBuf writes back through them except for the id.
 */
namespace Elronex.AlphaService.Telemetry.Devices
{
    using System;
    using ProtoBuf;
    using Elronex.AlphaService.Telemetry.Helper;
    using Elronex.AlphaService.Telemetry.Messages;

    public class NotificationConfirmer : SynchonizedNotifyPropertyChangedBase, INotificationConfirmer, IProtoBuf<TelemetryNotificationConfirmer>
    {
        private Guid _id;
        private string _userName;
        private string _fullName;

        public Guid Id
        {
            get
            {
                // The using block releases the read lock as the return leaves it, even if
                // something throws.
                using (ReadLock.Acquire())
                {
                    return _id;
                }
            }

            set => SetPropertyIfChanged(() => Id, ref _id, value);
        }

        public string UserName
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _userName;
                }
            }

            set => SetPropertyIfChanged(() => UserName, ref _userName, value);
        }

        public string FullName
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _fullName;
                }
            }

            set => SetPropertyIfChanged(() => FullName, ref _fullName, value);
        }

        /// <summary>
        /// Notification Confirmer to Protobuf
        /// </summary>
        /// <returns>Protobuf telemetry notification confirmer object</returns>
        public TelemetryNotificationConfirmer ToProtoBuf()
        {
            // Id travels as the 16 bytes from Guid.ToByteArray, and FromProtoBuf rebuilds it with
            // new Guid(byte[]), which throws unless given exactly 16 bytes.
            return new TelemetryNotificationConfirmer
            {
                guid = Id.ToByteArray(),
                full_name = FullName,
                user_name = UserName
            };
        }

        /// <summary>
        /// Populates a Notification Confirmer from a ProtoBuff object
        /// </summary>
        /// <param name="protoBuf"></param>
        public void FromProtoBuf(TelemetryNotificationConfirmer protoBuf)
        {
            // Id is written straight to its field, bypassing SetPropertyIfChanged, while the two
            // names below go through their setters.
            _id = new Guid(protoBuf.guid);
            FullName = protoBuf.full_name;
            UserName = protoBuf.user_name;
        }
    }
}

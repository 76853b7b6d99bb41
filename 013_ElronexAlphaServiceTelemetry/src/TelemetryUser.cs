/*
 * Holds a telemetry user's id and names and converts them to and from the TelemetryStateNodeUser
 * protobuf message. Each getter reads its field under the base class's ReadLock, and each setter
 * goes through SetPropertyIfChanged with the field passed by reference.
 */
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using System;

namespace Elronex.AlphaService.Telemetry
{
    public class TelemetryUser : SynchonizedNotifyPropertyChangedBase, ITelemetryUser
    {
        // ---------------------
        // Properties
        // ---------------------

        #region Properties

        private string _userName;
        private string _firstName;
        private string _lastName;
        private Guid _id;

        public Guid Id
        {
            get { using (ReadLock.Acquire()) return _id; }
            set { SetPropertyIfChanged(() => Id, ref _id, value); }
        }

        public string UserName
        {
            get { using (ReadLock.Acquire()) return _userName; }
            set { SetPropertyIfChanged(() => UserName, ref _userName, value); }
        }

        public string FirstName
        {
            get { using (ReadLock.Acquire()) return _firstName; }
            set { SetPropertyIfChanged(() => FirstName, ref _firstName, value); }
        }

        public string LastName
        {
            get { using (ReadLock.Acquire()) return _lastName; }
            set { SetPropertyIfChanged(() => LastName, ref _lastName, value); }
        }

        #endregion

        // ---------------------
        // Class constructor
        // ---------------------
        #region Class constructor

        public TelemetryUser()
        {
            // A new user starts with Guid.Empty as its id until a setter or FromProtoBuf assigns
            // one.
            Id = Guid.Empty;
        }

        #endregion

        // ---------------------
        // ProtoBuf serialization
        // ---------------------

        #region ProtoBuf serialization

        public TelemetryStateNodeUser ToProtoBuf()
        {
            // Guid.ToByteArray yields 16 bytes, and FromProtoBuf rebuilds the same Guid from them
            // with new Guid(byte[]).
            return new TelemetryStateNodeUser()
            {
                guid = this.Id.ToByteArray(),
                first_name = this.FirstName,
                last_name = this.LastName,
                user_name = this.UserName
            };
        }

        public void FromProtoBuf(TelemetryStateNodeUser protoBuf)
        {
            // new Guid(byte[]) needs exactly 16 bytes and throws on null or any other length;
            // because Id is set first, such a failure leaves all four properties unchanged. The
            // properties are assigned one at a time, so observers can see a partly updated user
            // between setters.
            this.Id = new Guid(protoBuf.guid);
            this.UserName = protoBuf.user_name;
            this.FirstName = protoBuf.first_name;
            this.LastName = protoBuf.last_name;
        }

        #endregion
    }
}

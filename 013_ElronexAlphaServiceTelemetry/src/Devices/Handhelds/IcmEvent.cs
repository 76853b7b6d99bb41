/*
 * Holds a single ICM event as a type and a timestamp. Each is read under the inherited read lock
 * and written through SetPropertyIfChanged, so reads and writes are synchronized.
 */
namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
    using System;
    using Messages;

    using Helper;

    public class IcmEvent : SynchonizedNotifyPropertyChangedBase, IIcmEvent
    {
        private IcmEventType _eventType;
        private DateTime _eventTime;

        #region properties

        public IcmEventType EventType
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _eventType;
                }
            }

            set
            {
                SetPropertyIfChanged(() => EventType, ref _eventType, value);
            }
        }

        /// <summary>
        /// The DateTime is stored exactly as supplied, and nothing here converts its Kind or time
        /// zone.
        /// </summary>
        public DateTime EventTime
        {
            get
            {
                using (ReadLock.Acquire())
                {
                    return _eventTime;
                }
            }

            set
            {
                SetPropertyIfChanged(() => EventTime, ref _eventTime, value);
            }
        }

        #endregion
    }
}

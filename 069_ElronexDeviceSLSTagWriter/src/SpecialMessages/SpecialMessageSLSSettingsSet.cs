/*
 * Writes a batch of SLS settings. InitializeMessageItems queues an optional clock write followed
 * by one set request for each setting the request supplies. SetResponse tracks progress after each
 * answer, and GetResponse reports Success or Failed once every step has finished. Progress reaches
 * GetProgressState through _progressState under _syncObj, using the same snapshot type and
 * read-and-clear pattern as the settings read handler.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(SLSSettingsSetRequest), Response = typeof(SLSSettingsSetResponse))]
    internal class SpecialMessageSLSSettingsSet : SpecialMessageSLSBase
    {
        /// <summary>
        /// This lock guards _progressState, which SetResponse writes and GetProgressState takes.
        /// </summary>
        object _syncObj;
        SLSSettingsGetProgress _progressState;
        public SpecialMessageSLSSettingsSet(ITWN4Message message) : base(message)
        {
            _syncObj = new object();
        }
        /// <summary>
        /// OriginMessage must be an SLSSettingsSetRequest; the as-cast yields null for any other
        /// type. No clock read is queued here, and the list covers 17 settings, each written only
        /// when its value is supplied.
        /// </summary>
        protected override void InitializeMessageItems()
        {
            SpecialMessages.Clear();

            var reqMsg = OriginMessage as SLSSettingsSetRequest;
            if (reqMsg.real_time_clock != null)
            {
                // The ticks in time are rebuilt into a DateTime, converted to seconds and cast to
                // int for seconds_since_1970.
                InitializeMessageItems(new SLSRTCWriteRequest() { seconds_since_1970 = (int)TimeStampHelper.ConvertToUnixTimestamp(new DateTime(reqMsg.real_time_clock.time)) });
            }
            AddMessage(SLSSettingsType.min_required_supply_voltage_in_mv, reqMsg.min_required_supply_voltage_in_mv);
            AddMessage(SLSSettingsType.supply_voltage_threshold_in_mv, reqMsg.supply_voltage_threshold_in_mv);
            AddMessage(SLSSettingsType.temperature_warning_threshold_in_celsius, reqMsg.temperature_warning_threshold_in_celsius);
            AddMessage(SLSSettingsType.motion_detection_pre_alarm_in_msec, reqMsg.motion_detection_pre_alarm_in_msec);
            AddMessage(SLSSettingsType.motion_detection_full_alarm_in_msec, reqMsg.motion_detection_full_alarm_in_msec);
            AddMessage(SLSSettingsType.min_required_pressure_to_start_in_bar, reqMsg.min_required_pressure_to_start_in_bar);
            AddMessage(SLSSettingsType.max_allowed_pressure_for_standby_in_bar, reqMsg.max_allowed_pressure_for_standby_in_bar);
            AddMessage(SLSSettingsType.pressure_alarm_threshold_in_bar, reqMsg.pressure_alarm_threshold_in_bar);
            AddMessage(SLSSettingsType.pressure_low_threshold_in_bar, reqMsg.pressure_low_threshold_in_bar);
            AddMessage(SLSSettingsType.pressure_medium_threshold_in_bar, reqMsg.pressure_medium_threshold_in_bar);
            AddMessage(SLSSettingsType.backlight_low_threshold_in_bar, reqMsg.backlight_low_threshold_in_bar);
            AddMessage(SLSSettingsType.backlight_medium_threshold_in_bar, reqMsg.backlight_medium_threshold_in_bar);
            AddMessage(SLSSettingsType.scba_check_threshold_in_bar, reqMsg.scba_check_threshold_in_bar);
            AddMessage(SLSSettingsType.scba_check_time_window_to_start_in_sec, reqMsg.scba_check_time_window_to_start_in_sec);
            AddMessage(SLSSettingsType.scba_check_duration_in_msec, reqMsg.scba_check_duration_in_msec);
            AddMessage(SLSSettingsType.scba_check_allow_pressure_drop_in_bar, reqMsg.scba_check_allow_pressure_drop_in_bar);
            AddMessage(SLSSettingsType.backlight_max_timeout_in_msec, reqMsg.backlight_max_timeout_in_msec);
        }
        /// <summary>
        /// A null value queues nothing for that setting, so a request with every value null and no
        /// clock queues no messages at all.
        /// </summary>
        private void AddMessage(SLSSettingsType messageType, SLSSettingsValueInt message)
        {
            if (message != null)
            {
                // set = true marks the request as a write, and AsInt carries the value.
                InitializeMessageItems(new SLSSettingsRequest()
                {
                    set = true,
                    settings_id = messageType,
                    AsInt = message.value,
                });
            }
        }
        /// <summary>
        /// Progress is the index of the first item not yet completed, or the item count once all
        /// are done; for example, 3 completed items out of 6 give current 3 and total 6.
        /// </summary>
        public override void SetResponse(object message)
        {
            base.SetResponse(message);
            var index = SpecialMessages.FindIndex(item =>
            {
                return !(item.State == SpecialMessageItemState.Completed);
            });
            lock (_syncObj)
            {
                _progressState = new SLSSettingsGetProgress()
                {
                    total = SpecialMessages.Count,
                    current = index == -1 ? SpecialMessages.Count : index
                };
            }
        }
        /// <summary>
        /// Returns the latest snapshot once and clears it, so a poller sees null until the next
        /// answer arrives.
        /// </summary>
        public override object GetProgressState()
        {
            object result;
            lock (_syncObj)
            {
                result = _progressState;
                _progressState = null;
            }
            return result;
        }
        /// <summary>
        /// Returns null until all steps finish; then Failed if any step reported an error,
        /// otherwise Success. No setting values are returned to the caller.
        /// </summary>
        public override object GetResponse()
        {
            if (!IsCompleted())
            {
                return null;
            }

            if (ErrorOccurred)
            {
                return new SLSSettingsSetResponse()
                {
                    state = SLSSettingsState.Failed,
                };
            }

            var fastReadResponseList = SpecialMessages
                .Where(msg => msg.ResponseMessage is NTAGFastReadResponse)
                .Select(msg => msg.ResponseMessage as NTAGFastReadResponse);

            var responseList = new List<object>();
            foreach (var fastReadResponse in fastReadResponseList)
            {
                var message = _deserializer.FromArray(fastReadResponse.data) as TagWriterMessage;
                responseList.Add(message.Object);
            }

            return new SLSSettingsSetResponse()
            {
                state = SLSSettingsState.Success
            };
        }
    }
}
